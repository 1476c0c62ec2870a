/*
 * GetTenFile appends .xlsx to the given name. GetLoaiHangHoa treats a trimmed, lower-cased x, 1,
 * có, co or true as yes, and null as no.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons
{
    public static class LoaiDanhMuc
    {
        public static string GetTenFile(string loaiDanhMuc)
        {
            return loaiDanhMuc + ".xlsx";
        }

        public static bool GetLoaiHangHoa(string giaTri)
        {
            var s = (giaTri ?? "").Trim().ToLower();
            return s == "x" || s == "1" || s == "có" || s == "co" || s == "true";
        }
    }
}
