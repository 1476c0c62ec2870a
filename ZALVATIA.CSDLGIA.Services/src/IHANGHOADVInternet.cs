using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for INTE_HANG_HOA_DICH_VU rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IHANGHOADVInternet : IGenericService<INTE_HANG_HOA_DICH_VU, int>
    {
    }
}
