using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_LOAI_BAT_DONG_SAN rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLoaiBatDongSan : IGenericService<C_LOAI_BAT_DONG_SAN, int>
    {
    }
}
