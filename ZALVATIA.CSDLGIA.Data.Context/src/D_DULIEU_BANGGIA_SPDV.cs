/*
 * Data row under a D_BANGGIA_QUYETDINH linking a C_HANG_HOA_DK_KK, a C_PHUONGTHUC_THUCHIEN and a
 * C_DON_VI_TINH, with a decimal DON_GIA and a HIEU_LUC_TU and HIEU_LUC_DEN pair.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_SPDV
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// DICHVU_CONGICH_ID has no navigation here, unlike HANG_HOA_ID and PHUONGTHUC_THUCHIEN_ID,
        /// so nothing on this class loads what it refers to.
        /// </summary>
        public Nullable<int> DICHVU_CONGICH_ID { get; set; }
        public Nullable<int> HANG_HOA_ID { get; set; }
        public Nullable<int> PHUONGTHUC_THUCHIEN_ID { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_TU { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_DEN { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_HANG_HOA_DK_KK C_HANG_HOA_DK_KK { get; set; }
        public virtual C_PHUONGTHUC_THUCHIEN C_PHUONGTHUC_THUCHIEN { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
    }
}
