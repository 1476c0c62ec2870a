/*
 * Carries one record as settable properties, all marked [DataMember]. Required and MaxLength
 * attributes on MA_LOAI, TEN_LOAI and GHICHU are its only validation rules.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of LoaiDatDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class LoaiDatDTO
    {
        #region Properties

        /// <summary>
        /// Id is int?, so an unset Id is null rather than 0.
        /// </summary>
        [DataMember]
        public int? Id { get; set; } // ID (Primary key)

        /// <summary>
        /// A nullable Guid that is null when unset; RefTitleOfNHOM_ID and TEN_NHOMDAT are separate
        /// strings that this class does not derive from it.
        /// </summary>
        [DataMember]
        public Guid? NHOM_ID { get; set; }

        [DataMember]
        public string RefTitleOfNHOM_ID { get; set; }

        /// <summary>
        /// Required with MaxLength(50), so a null, blank or 51-character code fails validation.
        /// </summary>
        [Required, MaxLength(50), DataMember]
        public string MA_LOAI { get; set; }

        [Required, MaxLength(500), DataMember]
        public string TEN_LOAI { get; set; }

        [MaxLength(500), DataMember]
        public string GHICHU { get; set; }

        [DataMember]
        public int? STT { get; set; } // STT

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

        [DataMember]
        public int? VI_TRI { get; set; }

        #endregion Properties
    }
}
