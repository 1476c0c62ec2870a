using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_LOAI_DICHVU rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLoaiDichVu : IGenericService<C_LOAI_DICHVU, int>
    {
    }
}
