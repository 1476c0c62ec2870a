/*
 * Carries one record as settable properties, all serialized through [DataMember]. Only ID and
 * TEN_HS_TRANGTHAI carry validation attributes, so the other properties pass validation with any
 * value.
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
    /// Description of TrangThaiHoSoDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class TrangThaiHoSoDTO
    {
        #region Properties

        [Key, Required, DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text, and MaxLength(200) rejects 201
        /// characters or more.
        /// </summary>
        [Required, MaxLength(200), DataMember]
        public string TEN_HS_TRANGTHAI { get; set; }

        [DataMember]
        public System.Nullable<bool> TRANGTHAI { get; set; }

        [DataMember]
        public System.Nullable<int> NGUOITAO_ID { get; set; }

        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }

        [DataMember]
        public System.Nullable<System.DateTime> NGAYTAO { get; set; }

        #endregion Properties
    }
}
