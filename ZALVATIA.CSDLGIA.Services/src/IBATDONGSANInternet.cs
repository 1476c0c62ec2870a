using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for INTE_BAT_DONG_SAN rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IBATDONGSANInternet : IGenericService<INTE_BAT_DONG_SAN, int>
    {
    }
}
