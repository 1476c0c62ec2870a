/*
 * Data row under a D_BANGGIA_QUYETDINH with a free-text TEN_HANGHOA_DICHVU, a decimal DON_GIA and
 * a C_DON_VI_TINH navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_HHDVKHAC
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string TEN_HANGHOA_DICHVU { get; set; }
        /// <summary>
        /// DON_VI_TINH is a nullable int here, not a string as in D_DULIEU_BANGGIA_NSSH.
        /// </summary>
        public Nullable<int> DON_VI_TINH { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        /// <summary>
        /// HIEU_LUC_TU and HIEU_LUC_DEN are independent; nothing here orders them.
        /// </summary>
        public Nullable<System.DateTime> HIEU_LUC_TU { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_DEN { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
    }
}
