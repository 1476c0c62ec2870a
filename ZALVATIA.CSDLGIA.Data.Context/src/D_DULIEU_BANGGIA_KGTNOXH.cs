/*
 * Data row under a D_BANGGIA_QUYETDINH holding four _TU and _DEN decimal pairs plus
 * SOTHANG_TOITHIEU, with a C_DON_VI_TINH navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_KGTNOXH
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// DULIEU_KHUNGGIA_ID and LOAI_KHUNG_GIA have no navigation in this class; they are plain
        /// nullable ints.
        /// </summary>
        public Nullable<int> DULIEU_KHUNGGIA_ID { get; set; }
        public Nullable<int> LOAI_KHUNG_GIA { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public string TEN_DONVI_HANHCHINH { get; set; }
        /// <summary>
        /// Each pair is two independent properties, so a row may hold only one bound, or a _TU
        /// above its _DEN, without error.
        /// </summary>
        public Nullable<decimal> GIA_BAN_TU { get; set; }
        public Nullable<decimal> GIA_BAN_DEN { get; set; }
        public Nullable<decimal> GIA_CHOTHUE_TU { get; set; }
        public Nullable<decimal> GIA_CHOTHUE_DEN { get; set; }
        public Nullable<decimal> SOTIEN_TRATRUOC_TU { get; set; }
        public Nullable<decimal> SOTIEN_TRATRUOC_DEN { get; set; }
        public Nullable<decimal> GIA_THUEMUA_TU { get; set; }
        public Nullable<decimal> GIA_THUEMUA_DEN { get; set; }
        /// <summary>
        /// SOTHANG_TOITHIEU is decimal, not int, so a fractional value such as 1.5 is accepted.
        /// </summary>
        public Nullable<decimal> SOTHANG_TOITHIEU { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
    }
}
