/*
 * Declares LoaiRungDTO, a [Serializable] data contract of unvalidated auto-properties, and
 * LoaiRungDTOSelect, a Select2Item<int> subclass with a nullable TRANG_THAI. No value in either
 * class is derived from another.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class LoaiRungDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class LoaiRungDTO
    {
        /// <summary>
        /// Id and LOAI_RUNG_ID are two independent ints. Nothing here keeps them equal, and both
        /// default to 0 when not set.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int LOAI_RUNG_ID { get; set; }
        [DataMember]
        public int? PHANLOAI_RUNG_ID { get; set; }
        [DataMember]
        public int? LOAI_RUNG_CHA_ID { get; set; }
        [DataMember]
        public String MA_LOAI_RUNG { get; set; }
        [DataMember]
        public String TEN_LOAI_RUNG { get; set; }
        [DataMember]
        public String GHI_CHU { get; set; }
        [DataMember]
        public int? STT { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        /// <summary>
        /// NHOM_RUNG_ID is a Guid?, unlike the int ids around it, so it stays null rather than
        /// Guid.Empty when unset.
        /// </summary>
        [DataMember]
        public Guid? NHOM_RUNG_ID { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NHOM_RUNG { get; set; }
        [DataMember]
        public string TEN_PHANLOAI_RUNG { get; set; }
    }
}
