using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_KIEU_LOAI rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceKieuLoai : IGenericService<C_KIEU_LOAI, int>
    {
    }
}
