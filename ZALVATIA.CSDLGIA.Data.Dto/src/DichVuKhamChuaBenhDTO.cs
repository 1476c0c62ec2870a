/*
 * Data-contract record whose every property is a [DataMember]; ID and Id are distinct properties
 * whose names differ only by case, and nothing here ties their values together.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class DichVuKhamChuaBenhDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public int? Id { get; set; }
        [MaxLength(50)]
        [DataMember]
        public string MA_DVKCB { get; set; }
        [MaxLength(500)]
        [DataMember]
        public string TEN_DVKCB { get; set; }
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
        /// <summary>
        /// LOAI_DVKCB is nullable, so a missing value stays null rather than 0.
        /// </summary>
        [DataMember]
        public int? LOAI_DVKCB { get; set; }
    }
}
