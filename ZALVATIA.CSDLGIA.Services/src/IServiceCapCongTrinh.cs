using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_CAP_CONG_TRINH rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceCapCongTrinh : IGenericService<C_CAP_CONG_TRINH, int>
    {
    }
}
