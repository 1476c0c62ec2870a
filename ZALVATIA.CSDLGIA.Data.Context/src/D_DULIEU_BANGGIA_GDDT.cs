/*
 * Data row whose nullable BANGGIA_QUYETDINH_ID and CAP_HOC_ID sit beside navigations of the
 * matching types; HOC_PHI is decimal, so amounts keep exact base-ten digits.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_GDDT
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> CAP_HOC_ID { get; set; }
        public string DIA_BAN { get; set; }
        public Nullable<decimal> HOC_PHI { get; set; }
        public string MA_DIA_BAN { get; set; }
        /// <summary>
        /// HIEU_LUC_TU and HIEU_LUC_DEN are set separately, and no check here keeps one before the
        /// other.
        /// </summary>
        public Nullable<System.DateTime> HIEU_LUC_TU { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_DEN { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_CAP_HOC C_CAP_HOC { get; set; }
    }
}
