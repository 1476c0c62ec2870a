using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_DOANHNGHIEP_BDS rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceDoanhNghiepBDS : IGenericService<C_DOANHNGHIEP_BDS, int>
    {
    }
}
