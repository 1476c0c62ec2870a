/*
 * Data row tied to a D_BANGGIA_QUYETDINH, a C_HANG_HOA_DK_KK, a C_LOAI_HANG_HOA_DK_KK and a
 * C_DON_VI_TINH, each through its own navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_HHDV
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> HANG_HOA_ID { get; set; }
        /// <summary>
        /// MA_LOAI_HANG_HOA is a string code, unlike the int HANG_HOA_ID beside it.
        /// </summary>
        public string MA_LOAI_HANG_HOA { get; set; }
        public string QUYCACH_CHATLUONG { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<decimal> GIA_HIEN_HANH { get; set; }
        public Nullable<decimal> GIA_MOI { get; set; }
        /// <summary>
        /// GIA_TANG_GIAM and TY_LE_TANG_GIAM are stored as given: setting GIA_HIEN_HANH or GIA_MOI
        /// does not recompute them, so they stay whatever was last assigned.
        /// </summary>
        public Nullable<decimal> GIA_TANG_GIAM { get; set; }
        public Nullable<decimal> TY_LE_TANG_GIAM { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_HANG_HOA_DK_KK C_HANG_HOA_DK_KK { get; set; }
        public virtual C_LOAI_HANG_HOA_DK_KK C_LOAI_HANG_HOA_DK_KK { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
    }
}
