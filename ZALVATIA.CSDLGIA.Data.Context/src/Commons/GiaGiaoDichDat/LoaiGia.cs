/*
 * Turns code 1 or 2 into its label; any other value, null included, gives null.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons.GiaGiaoDichDat
{
    public static class LoaiGia
    {
        public static string GetLoaiGia(int? loaiGia)
        {
            return loaiGia == 1 ? "Giá chuyển nhượng" : loaiGia == 2 ? "Giá cho thuê" : null;
        }
    }
}
