/*
 * Wide data row under both a D_BANGGIA_QUYETDINH and a D_BANGGIA_QUYETDINH_TDG, with nullable
 * counts, prices, dates, flags and ids; those two are its only navigations. Nothing is computed:
 * THANH_TIEN and THANH_TIEN_TD keep whatever was assigned even when SO_LUONG or DON_GIA change.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TDG_TAISAN
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_TDG_ID { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public string DACDIEM_KTKT { get; set; }
        public string XUAT_XU { get; set; }
        public string DON_VI_TINH { get; set; }
        /// <summary>
        /// SO_LUONG and DON_GIA have _TD and _TT variants, but THANH_TIEN has only a _TD one, so no
        /// total is stored for the _TT pair.
        /// </summary>
        public Nullable<int> SO_LUONG { get; set; }
        public Nullable<int> SO_LUONG_TD { get; set; }
        public Nullable<int> SO_LUONG_TT { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        public Nullable<decimal> DON_GIA_TD { get; set; }
        public Nullable<decimal> DON_GIA_TT { get; set; }
        public Nullable<decimal> THANH_TIEN { get; set; }
        public Nullable<decimal> THANH_TIEN_TD { get; set; }
        /// <summary>
        /// DULIEU_TAISAN_ID, DANGCU_ID, BIENPHAP_ID and the other int ids below are plain numbers
        /// with no navigation on this class.
        /// </summary>
        public Nullable<int> DULIEU_TAISAN_ID { get; set; }
        public Nullable<int> SO_TINH_TRANG { get; set; }
        public Nullable<int> SO_PHONG { get; set; }
        public Nullable<System.DateTime> NGAY_BATDAU { get; set; }
        public Nullable<System.DateTime> NGAY_KETTHUC { get; set; }
        public Nullable<int> DANGCU_ID { get; set; }
        public Nullable<int> BIENPHAP_ID { get; set; }
        public Nullable<int> PP_TINH_GIA { get; set; }
        public Nullable<int> NGUYEN_NHAN_ID { get; set; }
        /// <summary>
        /// IS_LYDO and IS_NHA_CN are nullable bools: null, false and true are three distinct
        /// values.
        /// </summary>
        public Nullable<bool> IS_LYDO { get; set; }
        public Nullable<bool> IS_NHA_CN { get; set; }
        public Nullable<int> MUC_DO { get; set; }
        public Nullable<decimal> GIA_MOI { get; set; }
        public Nullable<int> SO_TAI_SAN { get; set; }
        public Nullable<decimal> GIA_TRI_CON_LAI { get; set; }
        /// <summary>
        /// NAM_SU_DUNG, NAM_BAT_DAU and NAM_KET_THUC are nullable ints rather than dates, unlike
        /// NGAY_BATDAU and NGAY_KETTHUC.
        /// </summary>
        public Nullable<int> NAM_SU_DUNG { get; set; }
        public Nullable<int> NAM_BAT_DAU { get; set; }
        public Nullable<int> NAM_KET_THUC { get; set; }
        public Nullable<int> ID_QSD_DAT_NHA { get; set; }
        public Nullable<int> NGUON_GIA { get; set; }
        /// <summary>
        /// Five DateTime? values follow; each is independent and none is checked against the
        /// others.
        /// </summary>
        public Nullable<System.DateTime> NGAY_CHUNG_TU { get; set; }
        public Nullable<System.DateTime> NGAY_BAN_GIAO { get; set; }
        public Nullable<System.DateTime> NGAY_QUYET_TOAN { get; set; }
        public Nullable<System.DateTime> NGAY_NHAP_LIEU { get; set; }
        public Nullable<System.DateTime> NGAY_TINH_GIA { get; set; }
        public Nullable<int> NGUON_GOC { get; set; }
        public Nullable<int> ID_CSHN { get; set; }
        public Nullable<int> ID_DVHC { get; set; }
        public Nullable<int> ID_NGHI_DINH { get; set; }
        public Nullable<int> ID_QD_MUC_DO { get; set; }
        public Nullable<int> ID_QD_PHE_DUYET { get; set; }
        public Nullable<int> ID_QLCL { get; set; }
        public Nullable<decimal> NGUYEN_GIA { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual D_BANGGIA_QUYETDINH_TDG D_BANGGIA_QUYETDINH_TDG { get; set; }
    }
}
