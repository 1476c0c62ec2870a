/*
 * Declares TuoiCayDTO, a [Serializable] data contract of auto-properties, and TuoiCayDTOSelect, a
 * Select2Item<int> subclass with a nullable TRANG_THAI; both are plain data.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class TuoiCayDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class TuoiCayDTO
    {
        /// <summary>
        /// Id and TUOI_RUNG_ID are independent ints that default to 0; nothing in the class copies
        /// one into the other.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int TUOI_RUNG_ID { get; set; }
        [DataMember]
        public String MA_TUOI_RUNG { get; set; }
        [DataMember]
        public String TEN_TUOI_RUNG { get; set; }
        [DataMember]
        public String GHI_CHU { get; set; }
        /// <summary>
        /// STT is int?, so it stays null instead of 0 when unset.
        /// </summary>
        [DataMember]
        public int? STT { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public String TEN_NGUOI_TAO { get; set; }
    }
}
