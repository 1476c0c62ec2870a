/*
 * Carries one record as settable properties, all serialized through [DataMember]. Key, Required
 * and MaxLength attributes on the ID and the name feed annotation-based validation.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Description of LinhVucCongTrinhCKHTDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class LinhVucCongTrinhCKHTDTO
    {
        #region Properties

        [Key, Required, DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Rejects null, empty or whitespace-only names, and any name over 200 characters.
        /// </summary>
        [Required, MaxLength(200), DataMember]
        public string TEN_LINHVUC { get; set; }

        [DataMember]
        public System.Nullable<bool> TRANGTHAI { get; set; }

        [DataMember]
        public System.Nullable<int> NGUOITAO_ID { get; set; }

        [DataMember]
        public string NGUOI_TAO { get; set; }

        [DataMember]
        public System.Nullable<System.DateTime> NGAYTAO { get; set; }

        #endregion Properties
    }
}
