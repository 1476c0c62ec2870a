/*
 * Data-contract record with a non-nullable Id and otherwise nullable or string members;
 * TEN_NGUOI_TAO is held beside NGUOI_TAO rather than looked up from it.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class LoaiCongTrinhDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string MA_CONG_TRINH { get; set; }
        [DataMember]
        public string TEN_CONG_TRINH { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public string MOTA { get; set; }
    }
}
