/*
 * Carries one record as settable properties, each marked [DataMember]. Key, Required and MaxLength
 * attributes set validation rules on the id, code, name and note.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #region Using directives used by this template

    #endregion Using directives used by this template

    /// <summary>
    /// Description of VungKinhTeDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class VungKinhTeDTO
    {
        #region Properties

        /// <summary>
        /// A non-nullable int always passes [Required], so when unset it is 0.
        /// </summary>
        [Key, Required, DataMember]
        public int ID { get; set; }

        [DataMember]
        public int? NHOM_ID { get; set; }

        [DataMember]
        public string RefTitleOfNHOM_ID { get; set; }

        /// <summary>
        /// A null, blank or 51-character code fails validation. TEN_VUNG allows up to 200
        /// characters and GHICHU up to 500, with null accepted for GHICHU.
        /// </summary>
        [Required, MaxLength(50), DataMember]
        public string MA_VUNG { get; set; }

        [Required, MaxLength(200), DataMember]
        public string TEN_VUNG { get; set; }

        [MaxLength(500), DataMember]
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
