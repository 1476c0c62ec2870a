using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    /// <summary>
    /// Service for PERMISSION rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IPermissionService : IGenericService<PERMISSION, int>
    {
    }
}
