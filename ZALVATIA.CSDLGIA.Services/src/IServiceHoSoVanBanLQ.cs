using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for HOSO_VANBAN_LIENQUAN rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceHoSoVanBanLQ : IGenericService<HOSO_VANBAN_LIENQUAN, int>
    {
    }
}
