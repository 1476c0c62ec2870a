using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for DAT_C_NHOM rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceNhomDat : IGenericService<DAT_C_NHOM, int>
    {
    }
}
