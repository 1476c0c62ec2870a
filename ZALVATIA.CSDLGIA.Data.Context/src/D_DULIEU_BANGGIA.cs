/*
 * Wide price-table record with no navigations. Every column is nullable, so any field may be left
 * empty, and nothing here checks ranges, pairs or totals. Under CodeFirstModel its first declared
 * column, BANGGIA_ID, would become the key.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA
    {
        public Nullable<int> BANGGIA_ID { get; set; }
        public Nullable<int> ID_QD_MUC_DO { get; set; }
        public Nullable<int> SO_TINH_TRANG { get; set; }
        public Nullable<int> SO_PHONG { get; set; }
        /// <summary>
        /// NGAY_BATDAU and NGAY_KETTHUC are not checked against each other, so an end before the
        /// start is stored as given.
        /// </summary>
        public Nullable<System.DateTime> NGAY_BATDAU { get; set; }
        public Nullable<System.DateTime> NGAY_KETTHUC { get; set; }
        public Nullable<int> DANGCU_ID { get; set; }
        public Nullable<int> BIENPHAP_ID { get; set; }
        public Nullable<int> PP_TINH_GIA { get; set; }
        public Nullable<int> NGUYEN_NHAN_ID { get; set; }
        /// <summary>
        /// Nullable&lt;bool&gt; flags such as IS_LYDO and IS_NHA_CN have three states: true, false
        /// and unset. A null must not be read as false.
        /// </summary>
        public Nullable<bool> IS_LYDO { get; set; }
        public Nullable<bool> IS_NHA_CN { get; set; }
        public Nullable<decimal> GIA_MOI { get; set; }
        public Nullable<int> SO_TAI_SAN { get; set; }
        public Nullable<decimal> GIA_TRI_CON_LAI { get; set; }
        public Nullable<int> NAM_SU_DUNG { get; set; }
        /// <summary>
        /// These year bounds are plain ints beside the DateTime pair above, so the two can
        /// disagree.
        /// </summary>
        public Nullable<int> NAM_BAT_DAU { get; set; }
        public Nullable<int> NAM_KET_THUC { get; set; }
        public Nullable<int> ID_QSD_DAT_NHA { get; set; }
        public Nullable<int> NGUON_GIA { get; set; }
        public Nullable<System.DateTime> NGAY_CHUNG_TU { get; set; }
        public Nullable<System.DateTime> NGAY_BAN_GIAO { get; set; }
        public Nullable<System.DateTime> NGAY_QUYET_TOAN { get; set; }
        public Nullable<System.DateTime> NGAY_NHAP_LIEU { get; set; }
        public Nullable<System.DateTime> NGAY_TINH_GIA { get; set; }
        public Nullable<int> NGUON_GOC { get; set; }
        public Nullable<int> ID_CSHN { get; set; }
        /// <summary>
        /// ID_* columns are bare ints with no navigation, so no relationship or existence check
        /// comes from them.
        /// </summary>
        public Nullable<int> ID_DVHC { get; set; }
        public Nullable<int> ID_NGHI_DINH { get; set; }
        public Nullable<int> ID_QD_PHE_DUYET { get; set; }
        public Nullable<int> ID_QLCL { get; set; }
        public Nullable<int> HINH_THUC_ID { get; set; }
        public Nullable<int> MUCDICH_ID { get; set; }
        public Nullable<int> HANG_MUC { get; set; }
        public Nullable<decimal> DIEN_TICH { get; set; }
        public Nullable<decimal> DIEN_TICH_QSD { get; set; }
        public Nullable<decimal> DIEN_TICH_XDCT { get; set; }
        /// <summary>
        /// GIA_DAT, GIA_CHIET_KHAU and THANH_TIEN_CHIET_KHAU each have a _QSD twin stored
        /// separately, and nothing here keeps each pair consistent.
        /// </summary>
        public Nullable<decimal> GIA_DAT { get; set; }
        public Nullable<decimal> GIA_CHIET_KHAU { get; set; }
        public Nullable<decimal> GIA_DAT_QSD { get; set; }
        public Nullable<decimal> GIA_CHIET_KHAU_QSD { get; set; }
        /// <summary>
        /// THANH_TIEN is stored, not derived from DIEN_TICH and a price, so changing either leaves
        /// it as it was.
        /// </summary>
        public Nullable<decimal> THANH_TIEN { get; set; }
        public Nullable<System.DateTime> NGAY_HIEU_LUC { get; set; }
        public Nullable<System.DateTime> NGAY_KY { get; set; }
        public Nullable<int> MOCTIEU_ID { get; set; }
        public Nullable<int> MUC_DO { get; set; }
        public Nullable<bool> IS_QSDDAT { get; set; }
        /// <summary>
        /// DVHC_QUADOI is the only text column.
        /// </summary>
        public string DVHC_QUADOI { get; set; }
        public Nullable<decimal> THANH_TIEN_CHIET_KHAU { get; set; }
        public Nullable<decimal> THANH_TIEN_CHIET_KHAU_QSD { get; set; }
        public Nullable<int> ID_QUYHOACH_TAMNGHI { get; set; }
        public Nullable<int> ID_PHANLOAI_HUYEN { get; set; }
        public Nullable<int> ID_PHANLOAI_XA { get; set; }
        public Nullable<int> ID_PHANLOAI_DB_TT { get; set; }
        public Nullable<int> ID_PHANLOAI_QSD { get; set; }
        /// <summary>
        /// NGUYEN_GIA and NGUYEN_GIA_DIEUCHINH are separate decimals; the second doesn't replace
        /// the first.
        /// </summary>
        public Nullable<decimal> NGUYEN_GIA { get; set; }
        public Nullable<bool> IS_TANGDAN { get; set; }
        public Nullable<int> SO_TANG { get; set; }
        public Nullable<decimal> NGUYEN_GIA_DIEUCHINH { get; set; }
        public Nullable<int> SO_LUONG { get; set; }
    }
}
