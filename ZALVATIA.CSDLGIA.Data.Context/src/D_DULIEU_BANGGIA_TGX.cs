/*
 * Data row under a D_BANGGIA_QUYETDINH with a decimal GIA, a text KHU_VUC_TGX and a C_LOAI_XE
 * navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TGX
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public string KHU_VUC_TGX { get; set; }
        /// <summary>
        /// MA_LOAI_XE is a string code beside the C_LOAI_XE navigation; DON_VI_TINH_ID has no
        /// navigation here.
        /// </summary>
        public string MA_LOAI_XE { get; set; }
        public Nullable<decimal> GIA { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_LOAI_XE C_LOAI_XE { get; set; }
    }
}
