/*
 * Turns a status code into its Vietnamese display label. Seven lists each hold two codes that
 * share one label. GetHienTrangSuDung checks the lists in the order they are declared and returns
 * the label of the first list that contains the code.
 */
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context {

    public static class HienTrangSuDung {
        /// <summary>
        /// These are writable static fields holding mutable lists. Adding to or replacing one
        /// changes every later lookup in the process.
        /// </summary>
        public static List<string> BiLanChiem = new List<string>() { "013", "006" };
        public static List<string> TruSoLamViec = new List<string>() { "001", "008" };
        public static List<string> BoTrong = new List<string>() { "012", "005" };
        public static List<string> ChoThue = new List<string>() { "011", "004" };
        public static List<string> DeO = new List<string>() { "010", "003" };
        public static List<string> HoatDongSuNghiep = new List<string>() { "002", "009" };
        public static List<string> SuDungKhac = new List<string>() { "007", "014" };

        /// <summary>
        /// Matching is exact and case-sensitive. For example, "008" is found in TruSoLamViec and
        /// yields "Trụ sở làm việc".
        /// </summary>
        public static string GetHienTrangSuDung(string ma) {
            if (BiLanChiem.Contains(ma)) {
                return "Bị lấn chiếm";
            }
            else if (TruSoLamViec.Contains(ma)) {
                return "Trụ sở làm việc";
            }
            else if (BoTrong.Contains(ma)) {
                return "Bỏ trống";
            }
            else if (ChoThue.Contains(ma)) {
                return "Cho thuê";
            }
            else if (DeO.Contains(ma)) {
                return "Để ở";
            }
            else if (HoatDongSuNghiep.Contains(ma)) {
                return "Hoạt động sự nghiệp";
            }
            else if (SuDungKhac.Contains(ma)) {
                return "Sử dụng khác";
            }
            else {
                // Null or unknown codes pass every Contains check and get an empty string, never
                // null.
                return string.Empty;
            }
        }
    }
}
