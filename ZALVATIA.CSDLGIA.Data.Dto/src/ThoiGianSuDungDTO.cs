/*
 * Data-contract record with a non-nullable THOIGIAN_SUDUNG_ID and a separate nullable Id, with all
 * properties marked [DataMember].
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class ThoiGianSuDungDTO
    {
        [DataMember]
        public int THOIGIAN_SUDUNG_ID { get; set; }
        [DataMember]
        public int? Id { get; set; }
        [MaxLength(50)]
        [DataMember]
        public string MA_THOIGIAN_SUDUNG { get; set; }
        /// <summary>
        /// Unlike the TEN_ name properties of the other records, this string has no TEN_ prefix;
        /// its MaxLength of 500 applies only under data-annotation validation.
        /// </summary>
        [MaxLength(500)]
        [DataMember]
        public string THOIGIAN_SUDUNG{ get; set; }
        [DataMember]
        public string MO_TA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
    }
}
