/*
 * Data row under a D_BANGGIA_QUYETDINH with several nullable decimal amounts, a HINH_THUC code and
 * a C_DON_VI_TINH navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TNOXH
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string TEN_DV_CHO_BAN_THUEMUA { get; set; }
        public Nullable<int> HINH_THUC { get; set; }
        public Nullable<decimal> GIA_THUE { get; set; }
        public Nullable<decimal> GIA_THUE_MUA { get; set; }
        public Nullable<decimal> GIA_BAN { get; set; }
        public Nullable<decimal> DON_GIA_THUE { get; set; }
        public Nullable<decimal> SOTIEN_TRATRUOC { get; set; }
        public Nullable<decimal> SO_THANG { get; set; }
        /// <summary>
        /// HE_SO_TANG is stored on its own; GIA is not recomputed from it or from any other amount
        /// here.
        /// </summary>
        public Nullable<decimal> HE_SO_TANG { get; set; }
        public Nullable<decimal> GIA { get; set; }
        /// <summary>
        /// DIEN_TICH is Nullable&lt;int&gt;, so it holds whole numbers only, unlike the decimal
        /// DIEN_TICH of D_DULIEU_BANGGIA_TSVH and D_DULIEU_BANGGIA_TDMN.
        /// </summary>
        public Nullable<int> DIEN_TICH { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
    }
}
