/*
 * Data-contract record with a non-nullable Id; only MO_TA carries a MaxLength, 500, which is
 * enforced only when data-annotation validation runs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class PhuongThucThucHienDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string MA_PHUONG_THUC { get; set; }
        [DataMember]
        public string TEN_PHUONG_THUC { get; set; }
        [MaxLength(500)]
        [DataMember]
        public string MO_TA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        /// <summary>
        /// NGUOI_TAO is a nullable id and TEN_NGUOI_TAO a separate string; nothing here looks one
        /// up from the other.
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
    }
}
