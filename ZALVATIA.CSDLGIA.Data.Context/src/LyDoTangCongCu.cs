/*
 * Three-digit string codes, 001 to 004, held in writable static fields.
 */
namespace ZALVATIA.CSDLGIA.Data.Context {
    public static class LyDoTangCongCu {
        public static string NhapSoDuBanDau = "001";
        public static string MuaMoi = "002";
        public static string ChuyenNhuong = "003";
        public static string TiepNhan = "004";

    }
}
