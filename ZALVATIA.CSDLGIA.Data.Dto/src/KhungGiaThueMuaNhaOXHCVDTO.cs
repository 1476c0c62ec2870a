/*
 * Declares KhungGiaThueMuaNhaOXHCVDTO, a property bag with four pairs of lower and upper nullable
 * decimal bounds (the _TU and _DEN pairs), along with ids, display names, area codes and an error
 * flag with a message. It has no methods, and each pair is stored as two independent values.
 * Either bound may therefore be null on its own, and nothing enforces an order between them. Each
 * property is tagged [DataMember], though the class has no [DataContract].
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class KhungGiaThueMuaNhaOXHCVDTO
    {
        [DataMember]
        public Nullable<int> Id { get; set; }
        [DataMember]
        public Nullable<int> DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public Nullable<int> DULIEU_KHUNGGIA_ID { get; set; }
        [DataMember]
        public Nullable<int> LOAI_KHUNG_GIA { get; set; }
        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        [DataMember]
        public string TEN_DONVI_HANHCHINH { get; set; }
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }
        /// <summary>
        /// GIA_BAN, GIA_CHOTHUE, SOTIEN_TRATRUOC and GIA_THUEMUA each appear as a _TU/_DEN pair,
        /// and all eight properties are Nullable&lt;decimal&gt;.
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA_BAN_TU { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_BAN_DEN { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_CHOTHUE_TU { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_CHOTHUE_DEN { get; set; }
        [DataMember]
        public Nullable<decimal> SOTIEN_TRATRUOC_TU { get; set; }
        [DataMember]
        public Nullable<decimal> SOTIEN_TRATRUOC_DEN { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_THUEMUA_TU { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_THUEMUA_DEN { get; set; }
        /// <summary>
        /// SOTHANG_TOITHIEU is a decimal, not an int, so it can hold a fractional value.
        /// </summary>
        [DataMember]
        public Nullable<decimal> SOTHANG_TOITHIEU { get; set; }
        [DataMember]
        public string TEN_DON_VI_TINH { get; set; }
        [DataMember]
        public Nullable<int> TRANG_THAI_QD { get; set; }
        [DataMember]
        public Nullable<int> DON_VI_ID { get; set; }
        /// <summary>
        /// IdU4 is a non-nullable Guid, so it always has a value even on an unset instance, unlike
        /// the nullable int Id above.
        /// </summary>
        [DataMember]
        public Guid IdU4 { set; get; }
        /// <summary>
        /// TrangThai is a nullable int kept apart from TRANG_THAI_QD; the class links neither one
        /// to the other.
        /// </summary>
        [DataMember]
        public Nullable<int> TrangThai { get; set; }

        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }
        [DataMember]
        public bool isError { set; get; }
        [DataMember]
        public string message { set; get; }
    }
}
