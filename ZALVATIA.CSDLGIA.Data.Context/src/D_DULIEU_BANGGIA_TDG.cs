/*
 * Link row holding only nullable ids and four navigations: D_BANGGIA_QUYETDINH,
 * D_BANGGIA_QUYETDINH_TDG, TDG_C_PHUONGPHAP and TDG_C_DONVI_YEUCAU.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TDG
    {
        /// <summary>
        /// Unlike most sibling rows, it has no NGUOI_TAO or NGAY_TAO.
        /// </summary>
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_TDG_ID { get; set; }
        public Nullable<int> PHUONGPHAP_THAMDINH_ID { get; set; }
        public Nullable<int> DONVI_YEUCAU { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual D_BANGGIA_QUYETDINH_TDG D_BANGGIA_QUYETDINH_TDG { get; set; }
        public virtual TDG_C_PHUONGPHAP TDG_C_PHUONGPHAP { get; set; }
        public virtual TDG_C_DONVI_YEUCAU TDG_C_DONVI_YEUCAU { get; set; }
    }
}
