/*
 * Declares DonViYeuCauTDGDTO as a [Serializable] data contract of auto-properties and
 * DonViYeuCauTDGDTOSelect as a Select2Item<int> subclass carrying a nullable TRANGTHAI; neither
 * has behaviour.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DonViYeuCauTDGDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class DonViYeuCauTDGDTO
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Required rejects null, empty or whitespace-only strings and MaxLength(200) rejects
        /// longer ones, but only when DataAnnotations validation runs; assigning the property
        /// directly bypasses both.
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(200)]      
        public String TEN_DONVI_YEUCAU { get; set; }
        [DataMember]
        public String MA_DONVI_YEUCAU { get; set; }
        [DataMember]
        public String GHICHU { get; set; }
        [DataMember]
        public int? TRANGTHAI { get; set; }
        [DataMember]
        public Nullable<int> NGUOITAO_ID { get; set; }
        [DataMember]
        public string TEN_NGUOITAO { get; set; }
        [DataMember]
        public Nullable<DateTime> NGAYTAO { get; set; }
    }
}
