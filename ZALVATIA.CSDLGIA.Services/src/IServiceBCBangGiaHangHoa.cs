using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for BC_BANG_GIA_HANG_HOA rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceBCBangGiaHangHoa : IGenericService<BC_BANG_GIA_HANG_HOA, int>
    {
    }
}
