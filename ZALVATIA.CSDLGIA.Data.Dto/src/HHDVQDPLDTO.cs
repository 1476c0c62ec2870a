/*
 * Holds one HHDVQDPL price row with the same fields as HHDVCTQLGDTO, plus the empty
 * HHDVQDPLDTOSelect list item. The unit is an int? id with separate display text. The row carries
 * decision id and status, validity window, owning unit, area codes at several levels, a
 * LOAI_DICH_VU string, and import error fields.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class HHDVQDPLDTOSelect : Select2Item<int>
    {
    }

    [Serializable]
    [DataContract(IsReference = true)]
    public class HHDVQDPLDTO
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Non-nullable int, so an absent value reads 0.
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public string TEN_HANGHOA_DICHVU { get; set; }
        [DataMember]
        public int? DON_VI_TINH { get; set; }
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public string LOAI_DICH_VU { set; get; }
        [DataMember]
        public string MA_TINH { get; set; }
        [DataMember]
        public string MA_HUYEN { get; set; }
        [DataMember]
        public string MA_XA { get; set; }
        [DataMember]
        public string TEN_DON_VI_TINH { get; set; }
        // lỗi import
        [DataMember]
        public bool isError { get; set; }
        /// <summary>
        /// Null and false respectively until a row is flagged.
        /// </summary>
        [DataMember]
        public string message { get; set; }
    }
}
