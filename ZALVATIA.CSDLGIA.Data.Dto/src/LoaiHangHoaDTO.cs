/*
 * Declares LoaiHangHoaDTO, a [Serializable] data contract with a key ID and a required,
 * length-bounded TEN_LOAI_HANGHOA. It also declares LoaiHangHoaDTOSelect, a Select2Item<int>
 * subclass that adds a nullable bool TRANGTHAI.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class LoaiHangHoaDTOSelect : Select2Item<int>
    {
        public bool? TRANGTHAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class LoaiHangHoaDTO
    {
        [DataMember]
        [Key]
        [Required]
        public int ID { get; set; }

        [DataMember]
        [Required]
        [MaxLength(200)]
        public string TEN_LOAI_HANGHOA { get; set; }
        
        /// <summary>
        /// As a bool?, TRANGTHAI has three states: true, false, and null when unset.
        /// </summary>
        [DataMember]
        public bool? TRANGTHAI { get; set; }
        [DataMember]
        public int? NGUOITAO_ID { get; set; }
        [DataMember]
        public string NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAYTAO { get; set; }
    }
}
