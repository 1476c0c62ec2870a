using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for HOSO_C_LOAI rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLoaiHoSo : IGenericService<HOSO_C_LOAI, int>
    {
    }
}
