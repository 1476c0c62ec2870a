/*
 * Fixed short codes for the root asset categories, numbered 1 to 14 with no gaps. Because they are
 * short constants and not an enum, they compare with short-typed values without a cast.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public static class DanhSachLoaiTaiSanGoc
    {
        public const short Dat = 1;
        public const short Nha = 2;
        public const short VatKienTruc = 3;
        public const short PhuongTienVanTai = 4;
        public const short MayMocThietBiVanPhong = 5;
        public const short ThietBiTruyenDan = 6;
        public const short MayMocThietBiDongLuc = 7;
        public const short MayMocThietBiChuyenDung = 8;
        public const short MayMocThietBiDoLuongThiNghiem = 9;
        public const short CayLaNamSucVat = 10;
        public const short TaiSanCoDinhHuHinhKhac = 11;
        public const short TaiSanCoDinhVoHinh = 12;
        public const short TaiSanDacBiet = 13;
        public const short TaiSanDacThu = 14;
    }
}
