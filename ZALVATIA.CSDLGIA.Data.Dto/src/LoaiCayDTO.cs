/*
 * Declares LoaiCayDTO, a [Serializable] data contract that pairs several nullable id properties
 * with RefTitleOf... strings, and LoaiCayDTOSelect, an empty subclass of Select2Item<int>. The
 * DataAnnotations attributes mark ID as the key and bound the string lengths. They take effect
 * only when validation or a mapper reads them.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class LoaiCayDTOSelect : Select2Item<int>
    {

    }
    [Serializable]
    [DataContract]
    public class LoaiCayDTO
    {
        /// <summary>
        /// ID is a non-nullable int, so [Required] passes for any value, including the default 0.
        /// </summary>
        [DataMember]
        [Key]
        [Required]
        public int ID { get; set; }

        /// <summary>
        /// Each id here is paired by name with a RefTitleOf... string. The class sets neither from
        /// the other, so callers must fill both.
        /// </summary>
        [DataMember]
        public int? NHOM_ID { get; set; }
        [DataMember]
        public string RefTitleOfNHOM_ID { get; set; }
        [DataMember]
        public int? NHOM_ID_2 { get; set; }
        [DataMember]
        public string RefTitleOfNHOM_ID_2 { get; set; }
        [DataMember]
        public int? PHANLOAI_ID { get; set; }
        [DataMember]
        public string RefTitleOfPHANLOAI_ID { get; set; }
        [DataMember]
        public int? LOAICAY_ID_CHA { get; set; }
        [DataMember]
        public string RefTitleOfLOAICAY_ID_CHA { get; set; }
        [DataMember]
        [Required]
        [MaxLength(50)]
        public string MA_LOAICAY { get; set; }

        [DataMember]
        [Required]
        [MaxLength(500)]
        public string TEN_LOAICAY { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string GHICHU { get; set; }
        [DataMember]
        public int? STT { get; set; }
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
