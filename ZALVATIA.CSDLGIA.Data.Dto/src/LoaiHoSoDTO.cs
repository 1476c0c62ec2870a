/*
 * Carries one record as settable properties, all serialized via [DataMember]. Only ID and TEN_LOAI
 * carry validation attributes, so the other properties accept any value, null included where the
 * type allows it.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of LoaiHoSoDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class LoaiHoSoDTO
    {
        #region Properties

        [Key, Required, DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only names, and MaxLength(200) rejects
        /// anything longer than 200 characters.
        /// </summary>
        [Required, MaxLength(200), DataMember]
        public string TEN_LOAI { get; set; }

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
