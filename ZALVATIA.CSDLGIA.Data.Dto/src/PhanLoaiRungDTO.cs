/*
 * Declares PhanLoaiRungDTO, a [Serializable] data contract without validation attributes, and
 * PhanLoaiRungDTOSelect, a Select2Item<int> subclass that adds a nullable TRANG_THAI; both are
 * plain data.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class PhanLoaiRungDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PhanLoaiRungDTO
    {
        /// <summary>
        /// Id and PHANLOAI_RUNG_ID are independent non-nullable ints that default to 0; setting one
        /// does not set the other.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int PHANLOAI_RUNG_ID { get; set; }
        [DataMember]
        public String MA_PHANLOAI_RUNG { get; set; }
        [DataMember]
        public String TEN_PHANLOAI_RUNG { get; set; }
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
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
    }
}
