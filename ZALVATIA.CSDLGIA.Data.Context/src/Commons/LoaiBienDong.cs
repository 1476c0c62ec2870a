/*
 * Names the codes 1 to 11 as decimal constants. Being const, each value is copied into calling
 * code at compile time, so renumbering needs the callers rebuilt.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons
{
    public static class LoaiBienDong
    {
        public const decimal TangMoi = 1;
        public const decimal NhapSoDu = 2;
        public const decimal TangNguyenGia = 3;
        public const decimal GiamNguyenGia = 4;
        public const decimal ThayDoiThongTin = 5;
        public const decimal DieuChuyen = 6;
        public const decimal BienDongChoThue = 7;
        public const decimal GiamDoBan = 8;
        public const decimal ThanhLy = 9;
        public const decimal ThuHoi = 10;
        public const decimal GiamKhac = 11;
    }
}
