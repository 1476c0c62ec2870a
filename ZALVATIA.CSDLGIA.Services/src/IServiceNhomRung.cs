using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_TUOI_RUNG rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceNhomRung : IGenericService<C_TUOI_RUNG, int>
    {
    }
}
