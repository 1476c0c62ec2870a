/*
 * Holds a single code: DangSuDung is "001".
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public static class TinhTrangSuDung
    {
        public static string DangSuDung = "001";
    }
}
