/*
 * Declares ThueMuaNhaOXHCVDTO, a property bag of single nullable decimal amounts, a coefficient,
 * counts, display text, area codes and an error flag with a message. In KhungGiaThueMuaNhaOXHCVDTO
 * the amounts come in _TU/_DEN pairs, but here each amount is one value. Every property is tagged
 * [DataMember], though the class has no [DataContract]. It has no methods, so nothing is derived
 * inside it.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class ThueMuaNhaOXHCVDTO
    {
        [DataMember]
        public Nullable<int> Id { set; get; }
        [DataMember]
        public Nullable<int> DULIEU_BANGGIA_ID { set; get; }
        [DataMember]
        public Nullable<int> LOAI_GIA { set; get; }
        /// <summary>
        /// HE_SO_TANG is only stored; no amount in this class is scaled by it.
        /// </summary>
        [DataMember]
        public Nullable<decimal> HE_SO_TANG { set; get; }
        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { set; get; }
        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }
        [DataMember]
        public string TEN_DONVI_HANHCHINH { set; get; }
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { set; get; }
        [DataMember]
        public Nullable<DateTime> NGAY_TAO { set; get; }
        [DataMember]
        public Nullable<int> NGUOI_TAO { set; get; }
        [DataMember]
        public Nullable<decimal> GIA_BAN { set; get; }
        [DataMember]
        public Nullable<decimal> DON_GIA_THUE { set; get; }
        [DataMember]
        public Nullable<decimal> SOTIEN_TRATRUOC { set; get; }
        [DataMember]
        public Nullable<decimal> GIA_THUEMUA { set; get; }
        [DataMember]
        public Nullable<decimal> SO_THANG { set; get; }
        [DataMember]
        public string TEN_DON_VI_TINH { set; get; }
        [DataMember]
        public Nullable<int> TRANG_THAI_QD { set; get; }
        [DataMember]
        public Nullable<int> DON_VI_ID { set; get; }
        [DataMember]
        public Guid IdU4 { set; get; }
        [DataMember]
        public Nullable<int> TrangThai { set; get; }
        [DataMember]
        public bool isError { set; get; }
        [DataMember]
        public string message { set; get; }
        /// <summary>
        /// GIA_THUE and GIA are further independent nullable decimals, alongside DON_GIA_THUE,
        /// GIA_BAN and GIA_THUEMUA; nothing here fills one from another.
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA_THUE { set; get; }

        [DataMember]
        public Nullable<int> HINH_THUC { set; get; }
        /// <summary>
        /// DIEN_TICH is a Nullable&lt;int&gt; here, so it holds whole numbers only, while
        /// ThueDatMatNuocDTO declares a property of the same name as Nullable&lt;decimal&gt;.
        /// </summary>
        [DataMember]
        public Nullable<int> DIEN_TICH { set; get; }

        /// <summary>
        /// LOAI_GIA_TEXT is a plain settable string. It is not computed from LOAI_GIA, unlike
        /// HINH_THUC_TRA_TIEN_TEXT in ThueDatMatNuocDTO.
        /// </summary>
        [DataMember]
        public string LOAI_GIA_TEXT { set; get; }
        [DataMember]
        public Nullable<decimal> GIA { set; get; }

        /// <summary>
        /// Unlike in ThueDatMatNuocDTO, TrangThaiCongKhai here is tagged [DataMember].
        /// </summary>
        [DataMember]
        public Nullable<bool> TrangThaiCongKhai { set; get; }
    }
}
