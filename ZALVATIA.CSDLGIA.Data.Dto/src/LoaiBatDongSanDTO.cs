/*
 * Data-contract record keyed by the non-nullable LOAI_BAT_DONG_SAN_ID; it keeps the nullable
 * TRANG_THAI next to a TenTrangThai string and NguoiTaoId next to NguoiTao, with nothing linking
 * each pair.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class LoaiBatDongSanDTO
    {
        [DataMember]
        public int LOAI_BAT_DONG_SAN_ID { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public string NguoiTao { get; set; }
        [DataMember]
        public string MaLoai { get; set; }
        [DataMember]
        public string TenLoai { get; set; }
        [DataMember]
        public DateTime? NgayTao { get; set; }
        [DataMember]
        public int? NguoiTaoId { get; set; }
        [DataMember]
        public string MoTa { get; set; }
        [DataMember]
        public string TenTrangThai { get; set; }
    }
}
