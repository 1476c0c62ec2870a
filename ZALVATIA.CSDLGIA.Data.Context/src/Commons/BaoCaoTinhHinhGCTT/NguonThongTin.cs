/*
 * Maps between an id, the 1-based position in Ten, and its label. Label matching ignores
 * diacritics, case and outer spaces, and an unknown label gives 0.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons.BaoCaoTinhHinhGCTT
{
    using System;

    public static class NguonThongTin
    {
        private static readonly string[] Ten =
        {
            "Tự điều tra",
            "Hợp đồng mua tin",
            "Do cơ quan, đơn vị quản lý nhà nước có liên quan cung cấp/báo cáo theo quy định",
            "Từ thống kê đăng ký giá, kê khai giá, thông báo giá của doanh nghiệp",
            "Các nguồn thông tin khác",
            "Công bố giá liên Sở TC - XD",
            "Quyết định phê duyệt phương án giá của UBND tỉnh",
            "Bảng giá thuốc của Bảo hiểm XH tỉnh",
            "Niêm yết giá tại Bệnh viện",
            "Nghị quyết 12/2016/NQ-HĐND của HĐND tỉnh",
            "Thống kê giá kê khai của các doanh nghiệp"
        };

        public static string GetTenNguonThongTin(int id)
        {
            return id >= 1 && id <= Ten.Length ? Ten[id - 1] : null;
        }

        public static int GetIdNguonThongTin(string ten)
        {
            // A null label is treated as empty, which matches no entry.
            var key = RemoveUnicode.RemoveUnicodeFun(ten ?? "").Trim().ToLower();
            return Array.FindIndex(Ten, x => RemoveUnicode.RemoveUnicodeFun(x).ToLower() == key) + 1;
        }

        /// <summary>
        /// Keeps ids 1 to 5 and folds every later id, 6 to 11, into 5. Ids outside the list give
        /// null. Example: 8 gives 5, 12 gives null.
        /// </summary>
        public static int? DongBoNguonThongTin(int id)
        {
            if (id < 1 || id > Ten.Length) return null;
            return id <= 5 ? id : 5;
        }
    }
}
