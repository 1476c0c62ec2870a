/*
 * Carries one record as settable properties, all serialized via [DataMember]. Only ID and
 * TEN_LOAI_CONGTRINH carry validation attributes, so the other properties accept any value.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Description of LoaiCongTrinhKCHTDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class LoaiCongTrinhKCHTDTO
    {
        #region Properties

        [Key, Required, DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Rejects null, empty or whitespace-only text, and anything longer than 200 characters.
        /// </summary>
        [Required, MaxLength(200), DataMember]
        public string TEN_LOAI_CONGTRINH { get; set; }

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
