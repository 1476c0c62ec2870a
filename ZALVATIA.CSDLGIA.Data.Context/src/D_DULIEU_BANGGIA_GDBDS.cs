/*
 * Plain data row: DULIEU_BANGGIA_ID is its only non-nullable scalar, so every other value may be
 * null and readers must allow for that.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_GDBDS
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public Nullable<int> DOANH_NGHIEP_ID { get; set; }
        public string NOI_DUNG { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        /// <summary>
        /// The three C_DIA_BAN navigations differ only by suffix, and nothing in this class ties
        /// each one to MA_TINH, MA_HUYEN or MA_XA.
        /// </summary>
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN1 { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN2 { get; set; }
        public virtual C_DOANH_NGHIEP C_DOANH_NGHIEP { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
