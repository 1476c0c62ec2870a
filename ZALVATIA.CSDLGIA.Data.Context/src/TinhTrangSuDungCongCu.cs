/*
 * Here DangSuDung is "002", unlike "001" in TinhTrangSuDung.
 */
namespace ZALVATIA.CSDLGIA.Data.Context {
    public static class TinhTrangSuDungCongCu {
        public static string ChuaSuDung = "001";
        public static string DangSuDung = "002";
    }
}
