/*
 * Carries one record as settable properties, each marked [DataMember] for DataContract
 * serialization. Key, Required and MaxLength attributes set the rules that annotation-based
 * validation applies.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of LoaiGiaChungDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class LoaiGiaChungDTO
    {
        #region Properties

        /// <summary>
        /// A non-nullable int always satisfies [Required], so an unset ID of 0 passes.
        /// </summary>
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
        public int? LOAIGIA_ID_CHA { get; set; }

        [DataMember]
        public string RefTitleOfLOAIGIA_ID_CHA { get; set; }

        [Required, MaxLength(50), DataMember]
        public string MA_LOAIGIA { get; set; }

        [Required, MaxLength(200), DataMember]
        public string TEN_LOAIGIA { get; set; }

        [MaxLength(50), DataMember]
        public string GHICHU { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember]
        public bool? TRANGTHAI { get; set; }

        [DataMember]
        public bool? DULIEU_SO { get; set; }

        /// <summary>
        /// DULIEU_REF_ID is int? marked [Required], so null fails validation while any number, 0
        /// included, passes.
        /// </summary>
        [Required, DataMember]
        public int? DULIEU_REF_ID { get; set; }

        /// <summary>
        /// Set beside DULIEU_REF_ID; this class does not fill it from the id.
        /// </summary>
        [DataMember]
        public string RefTitleOfDULIEU_REF_ID { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        #endregion Properties
    }
}
