/*
 * Status codes; only DaGui, with value 1, is defined here.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons.QuyetDinh
{
    public enum TrangThai
    {
        DaGui = 1
    }
}
