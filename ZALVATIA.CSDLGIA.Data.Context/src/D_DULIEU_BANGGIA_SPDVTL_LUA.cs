/*
 * Data row under a D_BANGGIA_QUYETDINH with a decimal GIA, a text BIENPHAP_CONGTRINH and a
 * C_PHANVUNG_KINHTE navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_SPDVTL_LUA
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public string BIENPHAP_CONGTRINH { get; set; }
        /// <summary>
        /// VUNG_MIEN is a nullable int beside the C_PHANVUNG_KINHTE navigation, while
        /// DON_VI_TINH_ID above has no navigation.
        /// </summary>
        public Nullable<int> VUNG_MIEN { get; set; }
        public Nullable<decimal> GIA { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_PHANVUNG_KINHTE C_PHANVUNG_KINHTE { get; set; }
    }
}
