using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_DANHMUC rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceDanhMuc : IGenericService<C_DANHMUC, int>
    {
    }
}
