/*
 * Declares VungDatDTO, a [Serializable] data contract whose DataAnnotations mark ID as the key and
 * bound MA_VUNG, TEN_VUNG and GHICHU. It also declares VungDatDTOSelect, an empty Select2Item<int>
 * subclass.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class VungDatDTOSelect : Select2Item<int>
    {

    }
    [Serializable]
    [DataContract]
    public class VungDatDTO
    {
        [DataMember]
        [Key]
        [Required]
        public int ID { get; set; }

        /// <summary>
        /// NHOM_ID and RefTitleOfNHOM_ID are paired by name only; the class fills neither from the
        /// other.
        /// </summary>
        [DataMember]
        public int? NHOM_ID { get; set; }
        [DataMember]
        public string RefTitleOfNHOM_ID { get; set; }

        [DataMember]
        [Required]
        [MaxLength(50)]
        public string MA_VUNG { get; set; }

        [DataMember]
        [Required]
        [MaxLength(200)]
        public string TEN_VUNG { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string GHICHU { get; set; }
        
        [DataMember]
        public int? STT { get; set; }
        
        /// <summary>
        /// As a bool?, TRANGTHAI has three states: true, false, and null when unset.
        /// </summary>
        [DataMember]
        public bool? TRANGTHAI { get; set; }
        
        [DataMember]
        public int? NGUOITAO_ID { get; set; }
        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }
        [DataMember]
        public DateTime? NGAYTAO { get; set; }
    }
}
