/*
 * Carries one record as settable properties, each marked [DataMember] for DataContract
 * serialization. Required and MaxLength attributes mark which codes and names validation demands
 * and how long they may be.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of LoaiChiTieuChungDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class LoaiChiTieuChungDTO
    {
        #region Properties

        [Key, Required, DataMember]
        public int ID { get; set; }

        /// <summary>
        /// With Required plus MaxLength(10), a null, blank or 11-character value fails validation.
        /// </summary>
        [Required, MaxLength(10), DataMember]
        public string LOAI_DICHVU_ID { get; set; }

        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; }

        [DataMember]
        public int? NHOM_CHITIEU_ID { get; set; }

        /// <summary>
        /// Like each RefTitleOf property here, this is a separate string beside its id property,
        /// and nothing in the class keeps the two in step.
        /// </summary>
        [DataMember]
        public string RefTitleOfNHOM_CHITIEU_ID { get; set; }

        [DataMember]
        public int? LOAI_CHITIEU_ID_CHA { get; set; }

        [DataMember]
        public string RefTitleOfLOAI_CHITIEU_ID_CHA { get; set; }

        [Required, MaxLength(50), DataMember]
        public string MA_LOAI_CHITIEU { get; set; }

        [Required, MaxLength(200), DataMember]
        public string TEN_LOAI_CHITIEU { get; set; }

        /// <summary>
        /// GHICHU may be null; only a length over 50 fails validation.
        /// </summary>
        [MaxLength(50), DataMember]
        public string GHICHU { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember]
        public bool? TRANGTHAI { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        #endregion Properties
    }
}
