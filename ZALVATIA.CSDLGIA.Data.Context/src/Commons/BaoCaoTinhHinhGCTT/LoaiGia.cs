/*
 * Maps between an id, the 1-based position in Ten, and its label. Ids outside 1 to 4 give null.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons.BaoCaoTinhHinhGCTT
{
    using System;

    public static class LoaiGia
    {
        private static readonly string[] Ten = { "Giá bán buôn", "Giá bán lẻ", "Giá kê khai", "Giá đăng ký" };

        public static string GetTenLoaiGia(int id)
        {
            return id >= 1 && id <= Ten.Length ? Ten[id - 1] : null;
        }

        public static int GetIdLoaiGia(string ten)
        {
            var key = RemoveUnicode.RemoveUnicodeFun(ten ?? "").Trim().ToLower();
            // Diacritics, case and outer spaces are ignored. No match makes FindIndex return -1,
            // so the result is 0.
            return Array.FindIndex(Ten, x => RemoveUnicode.RemoveUnicodeFun(x).ToLower() == key) + 1;
        }
    }
}
