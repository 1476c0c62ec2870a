/*
 * Declares PhuongPhapTDGDTO, a [Serializable] data contract of unvalidated auto-properties, and
 * PhuongPhapTDGDTOSelect, a Select2Item<int> subclass that adds a nullable TRANG_THAI; neither has
 * logic.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class PhuongPhapTDGDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PhuongPhapTDGDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String TEN_PHUONG_PHAP { get; set; }
        /// <summary>
        /// TRANG_THAI is int? here, so an unset status serializes as null rather than 0.
        /// </summary>
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public String TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public String MA_PHUONG_PHAP { get; set; }
        [DataMember]
        public String MO_TA { get; set; }
    }
}
