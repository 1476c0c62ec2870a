/*
 * Byte codes one to six, held in writable static fields rather than const.
 */
namespace ZALVATIA.CSDLGIA.Data.Context {
    public static class NhomBienDong {
        public static byte Tang = 1;
        public static byte TangGiaTri = 2;
        public static byte GiamGiaTri = 3;
        public static byte ThayDoiThongTin = 4;
        public static byte GiamSoLuong = 5;
        public static byte ThayDoiLoaiTaiSan = 6;
    }
}
