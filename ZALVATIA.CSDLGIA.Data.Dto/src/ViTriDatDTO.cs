/*
 * Carries one record as settable properties, every one marked [DataMember] for DataContract
 * serialization. There are no validation attributes, so annotation-based validation accepts every
 * value.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of ViTriDatDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ViTriDatDTO
    {
        #region Properties

        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// VI_TRI_ID is a non-nullable int beside the nullable VI_TRI, so an unset VI_TRI_ID reads
        /// 0 while an unset VI_TRI reads null.
        /// </summary>
        [DataMember]
        public int VI_TRI_ID { get; set; }

        [DataMember]
        public int? NGUOI_TAO { get; set; }

        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public string TEN_VI_TRI { get; set; }

        [DataMember]
        public string MA_VI_TRI { get; set; }

        [DataMember]
        public int? TRANG_THAI { get; set; }

        [DataMember]
        public DateTime? NGAY_TAO { get; set; }

        [DataMember]
        public int? VI_TRI { get; set; }

        #endregion Properties
    }
}
