/*
 * Carries one record as settable properties, each marked [DataMember] for DataContract
 * serialization. MO_TA is the only property with a validation attribute, so annotation-based
 * validation checks nothing else.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of GiaDatDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class GiaDatDTO
    {
        #region Properties

        [DataMember]
        public int Id { get; set; } // ID (Primary key)

        [DataMember]
        public int? NHOM_DAT_ID { get; set; } // NHOM_DAT_ID

        /// <summary>
        /// Set beside NHOM_DAT_ID with no link between them in this class, so callers fill both.
        /// </summary>
        [DataMember]
        public string TEN_NHOM_DAT { get; set; }

        [DataMember]
        public string MA_GIA_DAT { get; set; } // MA_GIA_DAT (length: 50)

        [DataMember]
        public string TEN_GIA_DAT { get; set; } // TEN_GIA_DAT (length: 50)

        /// <summary>
        /// MaxLength(500) fails validation at 501 or more characters, while null passes because
        /// MaxLength skips null values.
        /// </summary>
        [MaxLength(500), DataMember]
        public string MO_TA { get; set; } // MO_TA (length: 500)

        [DataMember]
        public int? STT { get; set; } // STT

        [DataMember]
        public int? TRANG_THAI { get; set; } // TRANG_THAI

        [DataMember]
        public int? NGUOI_TAO { get; set; } // NGUOI_TAO

        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public DateTime? NGAY_TAO { get; set; } // NGAY_TAO

        #endregion Properties
    }
}
