/*
 * Holds fixed codes of several kinds: decimals in HinhThucKiemKe, one-character strings in
 * DoiTuongKiemKe, bytes in LoaiBienBan and three-digit strings in QuyTrinhPheDuyet. The only logic
 * is GetQuyTrinhTuongUng. It takes a decimal change type from Commons.LoaiBienDong and returns the
 * matching QuyTrinhPheDuyet string declared beside it.
 */
namespace ZALVATIA.CSDLGIA.Data.Context {
    /// <summary>
    /// These are const, so their values are copied into calling assemblies at compile time.
    /// Changing one means rebuilding every caller.
    /// </summary>
    public class HinhThucKiemKe {
        public const decimal KiemKeThuongNien = 1;
        public const decimal KiemKeDotXuat = 2;
        public const decimal KiemKeKhac = 3;
    }

    /// <summary>
    /// These codes are strings, unlike the decimal codes above, so comparisons must use the string
    /// form, for example "1", not the number 1.
    /// </summary>
    public class DoiTuongKiemKe {
        public const string TaiSan = "1";
        public const string CongCu = "2";
        public const string VatLieu = "3";
    }

    public class LoaiBienBan {
        public const byte BBBG = 1;
        public const byte BBKK = 2;
        public const byte BBDG = 3;
        public const byte BBKN = 4;
    }

    public class QuyTrinhPheDuyet {
        public const string TangMoiTaiSan = "001";
        public const string NhapSoDuBanDau = "002";
        public const string TangNguyenGia = "003";
        public const string GiamNguyenGia = "004";
        public const string ThayDoiThongTin = "005";
        public const string DieuChuyen = "006";
        public const string ChoThue = "007";
        public const string BanChuyenNhuong = "008";
        public const string ThanhLy = "009";
        public const string ThuHoi = "010";
        public const string GiamKhac = "011";

        /// <summary>
        /// Compares loaiBienDong with each Commons.LoaiBienDong value in turn and returns at the
        /// first equal one. Each of the eleven process codes is returned by exactly one branch.
        /// </summary>
        public static string GetQuyTrinhTuongUng (decimal loaiBienDong) {
            if (loaiBienDong == Commons.LoaiBienDong.NhapSoDu) {
                return NhapSoDuBanDau;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.TangMoi) {
                return TangMoiTaiSan;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.TangNguyenGia) {
                return TangNguyenGia;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.GiamNguyenGia) {
                return GiamNguyenGia;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.ThayDoiThongTin) {
                return ThayDoiThongTin;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.DieuChuyen) {
                return DieuChuyen;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.BienDongChoThue) {
                return ChoThue;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.GiamDoBan) {
                return BanChuyenNhuong;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.ThanhLy) {
                return ThanhLy;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.ThuHoi) {
                return ThuHoi;
            }
            else if (loaiBienDong == Commons.LoaiBienDong.GiamKhac) {
                return GiamKhac;
            }
            // A change type matching none of the branches yields null rather than an empty string,
            // so callers must check for null before using the result.
            return null;
        }
    }
}
