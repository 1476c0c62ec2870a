/*
 * Carries one record as settable properties, each marked [DataMember]. Required and MaxLength
 * attributes on its codes, names and notes feed annotation-based validation.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of NhomChiTieuChungDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class NhomChiTieuChungDTO
    {
        #region Properties

        [Key, Required, DataMember]
        public int ID { get; set; }

        /// <summary>
        /// A null or blank value fails validation, as does one longer than 10 characters.
        /// </summary>
        [Required, MaxLength(10), DataMember]
        public string LOAI_DICHVU_ID { get; set; }

        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; }

        [DataMember]
        public int? NHOM_CHITIEU_ID_CHA { get; set; }

        [DataMember]
        public string RefTitleOfNHOM_CHITIEU_ID_CHA { get; set; }

        /// <summary>
        /// Required and MaxLength(50), so a null, blank or 51-character code fails validation.
        /// </summary>
        [Required, MaxLength(50), DataMember]
        public string MA_NHOM_CHITIEU { get; set; }

        [Required, MaxLength(200), DataMember]
        public string TEN_NHOM_CHITIEU { get; set; }

        [MaxLength(50), DataMember]
        public string GHICHU { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember]
        public bool? TRANGTHAI { get; set; }

        [DataMember]
        public int? DONVITINH_ID { get; set; }

        /// <summary>
        /// Like every RefTitleOf property here, this is set separately from the id beside it, and
        /// the class never derives one from the other.
        /// </summary>
        [DataMember]
        public string RefTitleOfDONVITINH_ID { get; set; }

        /// <summary>
        /// Optional, since only MaxLength(200) applies: null passes and 201 characters fail.
        /// </summary>
        [MaxLength(200), DataMember]
        public string TEN_COT_KVHC { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        #endregion Properties
    }
}
