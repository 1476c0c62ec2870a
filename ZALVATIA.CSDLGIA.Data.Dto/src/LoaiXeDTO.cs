/*
 * Holds KieuLoaiXeDTO, a [Serializable] data contract, and two Select2Item subclasses:
 * KieuLoaiXeDTOSelect is keyed by int and adds TRANGTHAI, while LoaiXeDTOSelect is keyed by string
 * and adds TRANG_THAI.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class KieuLoaiXeDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
    /// <summary>
    /// The string type argument makes this a different type from the int-keyed Select classes, so
    /// it cannot be passed where a Select2Item&lt;int&gt; is expected.
    /// </summary>
    public class LoaiXeDTOSelect : Select2Item<string>
    {
        public int? TRANG_THAI { get; set; }
    }

    [Serializable]
    [DataContract]
    public class KieuLoaiXeDTO
    {
        [DataMember]
        [Key]
        [Required]
        public int ID { get; set; }

        [DataMember]
        [Required]
        [MaxLength(200)]
        public string TEN_KIEULOAIXE { get; set; }
        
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
