using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_CAP_HOC rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceCapHoc : IGenericService<C_CAP_HOC, int>
    {
    }
}
