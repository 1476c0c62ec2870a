using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for CSTD_DU_LIEU_BANG_GIA rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceDLCSGTD : IGenericService<CSTD_DU_LIEU_BANG_GIA, int>
    {
    }
}
