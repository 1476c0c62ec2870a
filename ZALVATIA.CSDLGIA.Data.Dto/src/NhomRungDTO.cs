/*
 * Declares NhomRungDTO, a [Serializable] data contract whose DataAnnotations mark ID as the key
 * and bound MA_NHOM, TEN_NHOM and GHICHU. It also declares NhomRungDTOSelect, an empty
 * Select2Item<int> subclass.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class NhomRungDTOSelect : Select2Item<int>
    {

    }
    [Serializable]
    [DataContract]
    public class NhomRungDTO
    {
        [DataMember]
        [Key]
        [Required]
        public int ID { get; set; }

        /// <summary>
        /// A value passes Required only when it is non-null and not blank, and MaxLength(50) then
        /// caps its length; both rules apply only during validation.
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(50)]
        public string MA_NHOM { get; set; }

        [DataMember]
        [Required]
        [MaxLength(200)]
        public string TEN_NHOM { get; set; }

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
