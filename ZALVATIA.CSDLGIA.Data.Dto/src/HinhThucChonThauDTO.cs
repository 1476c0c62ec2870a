/*
 * Defines HinhThucChonThauDTO, a [Serializable] data contract with no validation attributes, and
 * HinhThucChonThauDTOSelect, a Select2Item<int> subclass that adds a nullable TRANG_THAI. Both are
 * plain data with no logic.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class HinhThucChonThauDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class HinhThucChonThauDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String MA_HINH_THUC { get; set; }
        [DataMember]
        public String TEN_HINH_THUC { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        /// <summary>
        /// NGUOI_TAO holds a nullable int while TEN_NGUOI_TAO holds a separate string; nothing in
        /// the class keeps the two consistent.
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public String MO_TA { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public String TEN_NGUOI_TAO { get; set; }

    }
}
