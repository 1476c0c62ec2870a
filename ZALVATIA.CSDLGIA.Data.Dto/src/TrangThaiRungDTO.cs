/*
 * Declares TrangThaiRungDTO, a [Serializable] data contract of auto-properties, and
 * TrangThaiRungDTOSelect, a Select2Item<int> subclass with a nullable TRANG_THAI; no member is
 * computed from another.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class TrangThaiRungDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class TrangThaiRungDTO
    {
        /// <summary>
        /// Id and TRANGTHAI_RUNG_ID are separate ints, each 0 until set.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int TRANGTHAI_RUNG_ID { get; set; }
        [DataMember]
        public String MA_TRANGTHAI_RUNG { get; set; }
        [DataMember]
        public String TEN_TRANGTHAI_RUNG { get; set; }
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
        /// NHOM_RUNG_ID is a Guid? while TEN_NHOM_RUNG is a separate string; the class leaves
        /// filling both to callers.
        /// </summary>
        [DataMember]
        public Guid? NHOM_RUNG_ID { get; set; }
        [DataMember]
        public String TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public String TEN_NHOM_RUNG { get; set; }
    }
}
