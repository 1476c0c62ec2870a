/*
 * Declares two property bags with no logic. CapCongTrinhDTO is a [Serializable] data contract
 * whose every property carries [DataMember]. CapCongTrinhDTOSelect extends Select2Item<int> with
 * one nullable TRANG_THAI. Nothing in either class links them, and callers set and read every
 * value.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class CapCongTrinhDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class CapCongTrinhDTO
    {
        [DataMember]
        public int CAP_CONG_TRINH_ID { get; set; }
        [DataMember]
        public Nullable<int> TrangThai { get; set; }
        [DataMember]
        public string NguoiTao { get; set; }
        [DataMember]
        public string MaCap { get; set; }
        [DataMember]
        public string TenCap { get; set; }
        [DataMember]
        public Nullable<System.DateTime> NgayTao { get; set; }
        [DataMember]
        public Nullable<int> NguoiTaoId { get; set; }
        [DataMember]
        public string MoTa { get; set; }
        [DataMember]
        public string TenTrangThai { get; set; }
    }
}
