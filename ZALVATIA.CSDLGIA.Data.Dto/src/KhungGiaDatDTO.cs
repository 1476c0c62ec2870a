/*
 * Declares KhungGiaDatDTO, a flat property bag of nullable ids, two decimal bounds, display names,
 * effective dates and area codes, with no behaviour of its own. Each property is tagged
 * [DataMember], but unlike KeKhaiGiaHHDVDTO the class itself has neither [DataContract] nor
 * [Serializable].
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class KhungGiaDatDTO
    {
        /// <summary>
        /// Id is nullable here and may be null, while DULIEU_BANG_GIA_ID is a plain int that reads
        /// 0 when unset.
        /// </summary>
        [DataMember]
        public Nullable<int> Id { get; set; }
        [DataMember]
        public int DULIEU_BANG_GIA_ID { get; set; }
        [DataMember]
        public Nullable<int> PHANVUNG_KINHTE_ID { get; set; }
        [DataMember]
        public Nullable<int> LOAI_DOTHI_ID { get; set; }
        /// <summary>
        /// GIA_TOI_DA and GIA_TOI_THIEU are separate nullable decimals. No check in this class
        /// keeps one above the other, so when read, either may be null or they may be out of order.
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA_TOI_DA { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_TOI_THIEU { get; set; }
        [DataMember]
        public Nullable<int> LOAI_DAT_ID { get; set; }
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public string LOAI_DICH_VU { get; set; }
        [DataMember]
        public Nullable<int> KHUVUC_HANHCHINH_ID { get; set; }
        [DataMember]
        public Nullable<int> DONVI_HANHCHINH_ID { get; set; }
        [DataMember]
        public Nullable<int> DON_VI_ID { get; set; }
        [DataMember]
        public Nullable<int> VI_TRI_ID { get; set; }
        [DataMember]
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }
        [DataMember]
        public Nullable<int> TRANG_THAI_QD { get; set; }
        [DataMember]
        public string TEN_LOAI_DAT { get; set; }
        [DataMember]
        public string TEN_PHAN_VUNG { get; set; }
        [DataMember]
        public string TEN_LOAI_DOTHI { get; set; }
        [DataMember]
        public Nullable<int> CAP { get; set; }
        [DataMember]
        public Nullable<int> LOAI { get; set; }
        /// <summary>
        /// HIEU_LUC_TU and HIEU_LUC_DEN are nullable DateTime values, and HIEU_LUC is a separate
        /// string. Nothing here computes HIEU_LUC from the two dates or checks that the dates are
        /// in order.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> HIEU_LUC_TU { set; get; }
        [DataMember]
        public Nullable<System.DateTime> HIEU_LUC_DEN { set; get; }
        [DataMember]
        public string VAN_BAN_QUY_DINH { set; get; }
        /// <summary>
        /// MA_TINH, MA_HUYEN and MA_XA are strings, not ids, and every DTO in this document
        /// declares them with the same names.
        /// </summary>
        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }
        [DataMember]
        public string HIEU_LUC { set; get; }
    }
}
