/*
 * Holds one DichVuCongIch price row: the service and its unit as ids plus display names, unit
 * price, the decision it belongs to with validity window and decision status, the area as
 * MA_DIA_BAN plus MA_TINH, MA_HUYEN and MA_XA, the performing method, owning unit and creation
 * info. ID and DULIEU_BANGGIA_ID are non-nullable ints and read 0 when not supplied; every other
 * numeric and date field is nullable.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class DichVuCongIchDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public int? DICHVU_CONGICH_ID { get; set; }
        [DataMember]
        public string TEN_DICH_VU { get; set; }
        [DataMember]
        public int? DON_VI_TINH_ID { get; set; }
        [DataMember]
        public string TEN_DON_VI_TINH { get; set; }
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public string MA_TINH { get; set; }
        [DataMember]
        public string MA_HUYEN { get; set; }
        [DataMember]
        public string MA_XA { get; set; }
        [DataMember]
        public int? PHUONGTHUC_THUCHIEN_ID { get; set; }
        [DataMember]
        public string TEN_PHUONG_THUC { get; set; }
        /// <summary>
        /// Both bounds are nullable, so an open-ended window can be expressed; this type enforces
        /// no ordering between them.
        /// </summary>
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        // lỗi import
        [DataMember]
        public bool isError { get; set; }
        /// <summary>
        /// message is null until set, and isError, a plain bool, starts as false, so a row counts
        /// as error-free until flagged.
        /// </summary>
        [DataMember]
        public string message { get; set; }

    }
}
