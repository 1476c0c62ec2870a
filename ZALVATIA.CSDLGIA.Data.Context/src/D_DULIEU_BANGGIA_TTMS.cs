/*
 * Data row under a D_BANGGIA_QUYETDINH with free-text names, GIA_GOI_THAU and GIA_TRUNG_THAU
 * decimals, four dates and a C_HINHTHUC_DAUTHAU navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TTMS
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string TEN_DU_AN { get; set; }
        public string TEN_GOI_THAU { get; set; }
        public string TEN_NHA_THAU { get; set; }
        public string DON_VI_MOI_THAU { get; set; }
        public Nullable<decimal> GIA_GOI_THAU { get; set; }
        public Nullable<decimal> GIA_TRUNG_THAU { get; set; }
        /// <summary>
        /// NGAY_DAU_THAU, NGAY_DUYET_KQ and the HIEU_LUC pair are separate dates; none is checked
        /// against another.
        /// </summary>
        public Nullable<System.DateTime> NGAY_DAU_THAU { get; set; }
        public Nullable<System.DateTime> NGAY_DUYET_KQ { get; set; }
        /// <summary>
        /// HINH_THUC_THAU is a nullable int beside the C_HINHTHUC_DAUTHAU navigation.
        /// </summary>
        public Nullable<int> HINH_THUC_THAU { get; set; }
        /// <summary>
        /// LOAI_HANG_HOA_ID is a string despite the _ID suffix, and TEN_LOAI_HANG_HOA is set
        /// separately, never copied from it.
        /// </summary>
        public string LOAI_HANG_HOA_ID { get; set; }
        public string TEN_LOAI_HANG_HOA { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_TU { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_DEN { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_HINHTHUC_DAUTHAU C_HINHTHUC_DAUTHAU { get; set; }
    }
}
