/*
 * Wide data row under both a D_BANGGIA_QUYETDINH and a D_BANGGIA_QUYETDINH_TDG, with three
 * C_DIA_BAN navigations and many nullable quantities, prices, areas, dates and flags. No member
 * computes anything: THANH_TIEN, THANH_TIEN_CHIET_KHAU and THANH_TIEN_CHIET_KHAU_QSD keep whatever
 * was assigned, so they agree with the figures beside them only if the writer keeps them in step.
 * DULIEU_BANGGIA_ID is the only non-nullable value.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TDG_NDBDS
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_TDG_ID { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public string DIA_CHI { get; set; }
        /// <summary>
        /// TINH, QUAN_HUYEN and XA_PHUONG are strings of their own; the class does not link them to
        /// the three C_DIA_BAN navigations.
        /// </summary>
        public string TINH { get; set; }
        public string QUAN_HUYEN { get; set; }
        public string XA_PHUONG { get; set; }
        public string DON_VI_TINH { get; set; }
        /// <summary>
        /// SO_LUONG and DON_GIA each come in three variants, plain, _TD and _TT, held side by side
        /// with no rule between them.
        /// </summary>
        public Nullable<int> SO_LUONG { get; set; }
        public Nullable<int> SO_LUONG_TD { get; set; }
        public Nullable<int> SO_LUONG_TT { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        public Nullable<decimal> DON_GIA_TD { get; set; }
        public Nullable<decimal> DON_GIA_TT { get; set; }
        /// <summary>
        /// DULIEU_DATNHA_ID and the later int ids, such as the ID_PHANLOAI_ set, have no navigation
        /// in this class.
        /// </summary>
        public Nullable<int> DULIEU_DATNHA_ID { get; set; }
        public Nullable<int> HINH_THUC_ID { get; set; }
        public Nullable<int> MUCDICH_SD_ID { get; set; }
        public Nullable<int> LOAI_DAT { get; set; }
        public Nullable<decimal> DIEN_TICH_TT { get; set; }
        public Nullable<decimal> DIEN_TICH_QSD { get; set; }
        public Nullable<decimal> DIEN_TICH_XDCT { get; set; }
        public Nullable<decimal> GIA_DAT { get; set; }
        public Nullable<decimal> GIA_CHIET_KHAU { get; set; }
        public Nullable<decimal> GIA_DAT_QSD { get; set; }
        public Nullable<decimal> GIA_CHIET_KHAU_QSD { get; set; }
        public Nullable<decimal> THANH_TIEN { get; set; }
        public Nullable<System.DateTime> NGAY_HIEU_LUC { get; set; }
        public Nullable<System.DateTime> NGAY_KY { get; set; }
        public Nullable<int> MOCTIEU_ID { get; set; }
        public Nullable<int> MUC_DO { get; set; }
        /// <summary>
        /// IS_QSDDAT, like IS_TANGDAN, is a nullable bool with three states, so a check for == true
        /// treats null like false while a check for == false does not.
        /// </summary>
        public Nullable<bool> IS_QSDDAT { get; set; }
        public string DVHC_QUADOI { get; set; }
        public Nullable<decimal> THANH_TIEN_CHIET_KHAU { get; set; }
        public Nullable<decimal> THANH_TIEN_CHIET_KHAU_QSD { get; set; }
        public Nullable<int> ID_QUYHOACH_TAMNGHI { get; set; }
        public Nullable<int> ID_PHANLOAI_HUYEN { get; set; }
        public Nullable<int> ID_PHANLOAI_XA { get; set; }
        public Nullable<int> ID_PHANLOAI_DB_TT { get; set; }
        public Nullable<int> ID_PHANLOAI_QSD { get; set; }
        public Nullable<decimal> NGUYEN_GIA { get; set; }
        public Nullable<bool> IS_TANGDAN { get; set; }
        public Nullable<int> SO_TANG { get; set; }
        public Nullable<decimal> NGUYEN_GIA_DIEUCHINH { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual D_BANGGIA_QUYETDINH_TDG D_BANGGIA_QUYETDINH_TDG { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN1 { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN2 { get; set; }
    }
}
