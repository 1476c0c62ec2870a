/*
 * Holds one record's fields as a plain property bag. Every property is marked [DataMember], so a
 * DataContractSerializer writes all of them, and data-annotation attributes give the validation
 * rules.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Description of DoanhNghiepBDSDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class DoanhNghiepBDSDTO
    {
        #region Properties

        [Key, Required, DataMember]
        public int ID { get; set; }

        [Required, MaxLength(50), DataMember]
        public string MA_DIA_BAN { get; set; }

        [Required, MaxLength(200), DataMember]
        public string TEN_DOANHNGHIEP { get; set; }

        /// <summary>
        /// TRANGTHAI is nullable yet marked [Required], so a null value fails validation while true
        /// and false both pass.
        /// </summary>
        [Required, DataMember]
        public bool? TRANGTHAI { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string NGUOI_TAO { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        #endregion Properties
    }
}
