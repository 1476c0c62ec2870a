/*
 * Data-contract record whose MA_LOAI and TEN_LOAI carry [Required] and length limits, which are
 * checked only when data-annotation validation runs; Id is nullable, so it may be null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class LoaiDatKGDTO
    {
        [DataMember]
        public int? Id { get; set; }
        /// <summary>
        /// NHOM_ID is a nullable Guid, while RefTitleOfNHOM_ID and TEN_NHOMDAT are separate strings
        /// that nothing here fills from it.
        /// </summary>
        [DataMember]
        public Guid? NHOM_ID { get; set; }
        [DataMember]
        public string RefTitleOfNHOM_ID { get; set; }
        [Required]
        [MaxLength(50)]
        [DataMember]
        public string MA_LOAI { get; set; }
        [Required]
        [MaxLength(500)]
        [DataMember]
        public string TEN_LOAI { get; set; }
        [MaxLength(500)]
        [DataMember]
        public string GHICHU { get; set; }
        [DataMember]
        public int? STT { get; set; }
        [DataMember]
        public int? TRANGTHAI { get; set; }
        [DataMember]
        public int? NGUOITAO_ID { get; set; }
        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }
        [DataMember]
        public DateTime? NGAYTAO { get; set; }
        [DataMember]
        public string TEN_NHOMDAT { get; set; }
        [DataMember]
        public string TEN_NGUOITAO { get; set; }
    }
}
