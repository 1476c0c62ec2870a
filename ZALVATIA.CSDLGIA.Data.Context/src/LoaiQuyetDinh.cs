/*
 * Maps decision-type codes 0 and 1 to display names; any other code, such as 2, gets null.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public static class LoaiQuyetDinh
    {
        public const int ThayThe = 0;
        public const int BoSung = 1;

        public static string GetTenLoaiQD(int loaiQuyetDinh)
        {
            return loaiQuyetDinh == ThayThe ? "Thay thế" : loaiQuyetDinh == BoSung ? "Bổ sung" : null;
        }
    }
}
