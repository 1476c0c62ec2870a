/*
 * Defines byte change-type codes, display names under the same field names, and a separate byte
 * code set in HinhThucGiamCongCu.
 */
namespace ZALVATIA.CSDLGIA.Data.Context {
    /// <summary>
    /// The values skip 6, so GiamKhac is 7. All fields are writable statics, not const.
    /// </summary>
    public static class LoaiBienDongCongCu {
        public static byte Tang = 1;
        public static byte PhanBo = 2;
        public static byte DieuChuyenTrongHeThong = 3;
        public static byte DieuChuyenNgoaiHeThong = 4;
        public static byte HongMat = 5;
        public static byte GiamKhac = 7;
        public static byte ChoThue = 8;
        public static byte SuaChua = 9;
    }

    /// <summary>
    /// Pairs with LoaiBienDongCongCu by field name, for example PhanBo 2 with "Phân bổ".
    /// </summary>
    public static class TenLoaiBienDongCongCu {
        public static string Tang = "Nhập lô";
        public static string PhanBo = "Phân bổ";
        public static string DieuChuyenTrongHeThong = "Điều chuyển";
        public static string DieuChuyenNgoaiHeThong = "Điều chuyển ngoài hệ thống";
        public static string HongMat = "Hỏng, mất";
        public static string GiamKhac = "Giảm khác";
        public static string ChoThue = "Cho thuê";
        public static string SuaChua = "Sửa chữa, bảo dưỡng";
    }

    /// <summary>
    /// The transfer codes are swapped relative to LoaiBienDongCongCu: DieuChuyenTrongHeThong is 4
    /// here but 3 there. Don't mix the two sets.
    /// </summary>
    public static class HinhThucGiamCongCu {
        public static byte DieuChuyenNgoaiHeThong = 3;
        public static byte DieuChuyenTrongHeThong = 4;
        public static byte Hong = 5;
        public static byte Mat = 6;
        public static byte GiamKhac = 7;
    }
}
