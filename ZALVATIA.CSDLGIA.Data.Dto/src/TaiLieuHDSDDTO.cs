/*
 * Serializable record with a name, type, order, status, creator and file fields; it can hold a
 * list of records of its own type, so records can nest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class TaiLieuHDSDDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string TEN_TAILIEU { get; set; }

        [DataMember]
        public int? LOAI_TAILIEU { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember]
        public int? TRANGTHAI { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        [DataMember]
        public string FILE_NAME { get; set; }

        /// <summary>
        /// File contents held as a string, next to FILE_NAME and FILE_CHANGED.
        /// </summary>
        [DataMember]
        public string FILE_DATA { get; set; }

        /// <summary>
        /// Nullable bool, so it has three states: null, false and true.
        /// </summary>
        [DataMember]
        public bool? FILE_CHANGED { get; set; }

        /// <summary>
        /// Self-typed list, so a record can hold others of its kind; it has no initializer and is
        /// null until assigned.
        /// </summary>
        [DataMember]
        public List<TaiLieuHDSDDTO> ListTaiLieu { get; set; }
    }
}
