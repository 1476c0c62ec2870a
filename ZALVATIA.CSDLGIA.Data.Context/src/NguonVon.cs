/*
 * Three-digit string codes, 001 to 004, held in writable static fields.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public static class NguonVon
    {
        public static string NguonNganSach = "001";
        public static string NguonHoatDongSuNghiep = "002";
        public static string NguonKhac = "003";
        public static string NguonODA = "004";
    }
}
