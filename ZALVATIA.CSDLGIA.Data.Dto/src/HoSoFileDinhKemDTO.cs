/*
 * Serializable record describing one file by path, extension, type string, length and name, with
 * DataAnnotations limits on its strings; each Ref title string carries display text for the id
 * beside it, and an empty Select2 type gives options their own name.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class HoSoFileDinhKemDTOSelect : Select2Item<int>
    {
    }
    [Serializable]
    [DataContract]
    public class HoSoFileDinhKemDTO
    {
        /// <summary>
        /// Key for the record; these attributes take effect only when a DataAnnotations validator
        /// runs.
        /// </summary>
        [Key, Required]
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int? HSVB_ID { get; set; }

        [DataMember]
        public string RefTitleOfHSVB_ID { get; set; }

        /// <summary>
        /// Validation rejects null, empty or longer than 2000 characters.
        /// </summary>
        [Required]
        [MaxLength(2000)]
        [DataMember]
        public string FILE_PATH { get; set; }

        /// <summary>
        /// An extension such as ".xlsx" is 5 characters, within the limit of 10.
        /// </summary>
        [MaxLength(10)]
        [DataMember]
        public string FILE_EXT { get; set; }

        [MaxLength(20)]
        [DataMember]
        public string FILE_XTYPE { get; set; }

        /// <summary>
        /// long, so sizes beyond the int range fit; null means unknown.
        /// </summary>
        [DataMember]
        public long? FILE_LENGTH { get; set; }

        /// <summary>
        /// Validation rejects null, empty or longer than 500 characters.
        /// </summary>
        [Required]
        [MaxLength(500)]
        [DataMember]
        public string TEN_FILE_DINHKEM { get; set; }

        [DataMember]
        public string TOMTAT { get; set; }

        [MaxLength(1000)]
        [DataMember]
        public string GHICHU { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }
    }
}
