using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for D_DULIEU_BANGGIA_GDTTTT rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceGiaDatGDTT : IGenericService<D_DULIEU_BANGGIA_GDTTTT, int>
    {
    }
}
