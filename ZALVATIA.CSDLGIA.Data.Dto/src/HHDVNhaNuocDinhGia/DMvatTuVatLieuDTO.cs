/*
 * Row shape for a hierarchical catalogue entry, with code and parent fields, a unit and decimal
 * amount, links to two other records, creator data, ordering fields, four TEN_PHAN_LOAI strings
 * and a per-row error flag and message; every property is a data member on a DataContract class.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia
{
    [Serializable]
    [DataContract]
    public class DMVatTuVatLieuDTO
    {
        /// <summary>
        /// Non-nullable key: an unset value reads as 0.
        /// </summary>
        [DataMember]
        public int LOAI_VAT_LIEU_XD_ID { get; set; }
        [DataMember]
        public string TEN_VAT_LIEU { get; set; }
        [DataMember]
        public int? LOAI_CHA_ID { get; set; }
        [DataMember]
        public string MA_PHAN_CAP { get; set; }
        [DataMember]
        public string DON_VI_TINH { get; set; }
        /// <summary>
        /// decimal keeps base-10 amounts exact; null leaves the amount unset.
        /// </summary>
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public bool? LA_CAP_NHO_NHAT { get; set; }
        [DataMember]
        public int? DULIEU_BANGGIA_VLXD_ID { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        /// <summary>
        /// The error flag and text travel inside the row itself, so a list of rows can carry a
        /// separate outcome for each item.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public int? STT { get; set; }
        [DataMember]
        public int? CAP { get; set; }
        [DataMember]
        public bool? LA_GIA_CHI_TIET { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_1 { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_2 { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_3 { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_4 { get; set; }
    }
}
