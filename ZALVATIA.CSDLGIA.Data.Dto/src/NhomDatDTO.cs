/*
 * Carries one record as settable properties, all marked [DataMember] for DataContract
 * serialization. Only MA_NHOM and TEN_NHOM carry validation attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Description of NhomDatDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class NhomDatDTO
    {
        #region Properties

        [DataMember]
        public int Id { get; set; } // ID (Primary key)

        /// <summary>
        /// A null or blank code fails validation, as does one over 50 characters; TEN_NHOM below
        /// allows up to 200.
        /// </summary>
        [Required, MaxLength(50), DataMember]
        public string MA_NHOM { get; set; }

        [Required, MaxLength(200), DataMember]
        public string TEN_NHOM { get; set; }

        [DataMember]
        public int? STT { get; set; } // STT

        [DataMember]
        public int? TRANGTHAI { get; set; } // TRANGTHAI

        [DataMember]
        public int? NGUOITAO_ID { get; set; } // NGUOITAO_ID

        /// <summary>
        /// A name string kept apart from NGUOITAO_ID, so callers fill both.
        /// </summary>
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; } // NGAYTAO

        #endregion Properties
    }
}
