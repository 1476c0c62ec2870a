/*
 * Data-contract record whose properties are all [DataMember]; only Id is non-nullable, so it
 * serializes as 0 when unset while the rest may be null.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class LinhVucDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string MA_LINH_VUC { get; set; }
        [DataMember]
        public string TEN_LINH_VUC { get; set; }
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
