using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for DAT_C_VUNG rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceVungDat : IGenericService<DAT_C_VUNG, int>
    {
    }
}
