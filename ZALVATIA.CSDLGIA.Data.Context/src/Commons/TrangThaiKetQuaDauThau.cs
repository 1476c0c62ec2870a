/*
 * Status codes; only DaCapNhat, with value 1, is defined here.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons
{
    public enum TrangThaiKetQuaDauThau
    {
        DaCapNhat = 1
    }
}
