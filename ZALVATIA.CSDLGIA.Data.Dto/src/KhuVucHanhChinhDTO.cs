/*
 * Carries one record as settable properties, every one marked [DataMember]. Its Key, Required and
 * MaxLength attributes state the rules that annotation-based validators apply.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of KhuVucHanhChinhDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class KhuVucHanhChinhDTO
    {
        #region Properties

        /// <summary>
        /// ID is a non-nullable int, so [Required] always passes; an unset ID is 0.
        /// </summary>
        [Key, Required, DataMember]
        public int ID { get; set; }

        [MaxLength(10), DataMember]
        public string LOAI_DICHVU_ID { get; set; }

        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; }

        [DataMember]
        public int? KHUVUC_DD_ID_CHA { get; set; }

        /// <summary>
        /// Set beside KHUVUC_DD_ID_CHA; nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public string RefTitleOfKHUVUC_DD_ID_CHA { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text by default, and MaxLength(4000)
        /// rejects 4001 characters or more.
        /// </summary>
        [Required, MaxLength(4000), DataMember]
        public string TEN_KHUVUC_DD { get; set; }

        [DataMember, MaxLength(1000)]
        public string GHICHU { get; set; }

        [DataMember]
        public string MA_KHUVUC_DD { get; set; }

        [DataMember]
        public Nullable<int> STT { get; set; }

        [DataMember]
        public System.Nullable<int> NGUOITAO_ID { get; set; }

        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }

        [DataMember]
        public System.Nullable<System.DateTime> NGAYTAO { get; set; }

        #endregion Properties
    }
}
