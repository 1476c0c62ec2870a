/*
 * Holds string constants used as keys for system parameters; each constant's value is exactly its
 * own name.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public static class ThamSoHeThong
    {
        // Thiết lập tham số chung
        public const string NHAT_KY_HE_THONG = "NHAT_KY_HE_THONG";
        public const string MAX_SAO_CHEP = "MAX_SAO_CHEP";
        public const string TEMPLATE = "TEMPLATE";
        public const string DUYET_TAI_SAN = "DUYET_TAI_SAN";
        public const string NGUYEN_GIA_TOI_THIEU_TAI_SAN = "NGUYEN_GIA_TOI_THIEU_TAI_SAN";
        public const string NGAY_CHOT_SO_DU = "NGAY_CHOT_SO_DU";
        public const string KIEU_TRIEN_KHAI = "KIEU_TRIEN_KHAI";
        public const string TINH_TRIEN_KHAI = "TINH_TRIEN_KHAI";
        public const string TEN_UNG_DUNG = "TEN_UNG_DUNG";
        public const string SO_DONG_EXCEL_MAU = "SO_DONG_EXCEL_MAU";
        public const string LOAI_DAT = "LOAI_DAT";
        public const string BANG_GIA = "BANG_GIA";
		/// <summary>
		/// Because these are const, every referencing assembly gets its own copy of the value when
		/// it is compiled, so it must be rebuilt after a value here changes.
		/// </summary>
		public const string DU_LIEU_BIEU_DO = "DU_LIEU_BIEU_DO";
    }
}
