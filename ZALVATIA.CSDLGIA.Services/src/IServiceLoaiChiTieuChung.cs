using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_LOAI_CHITIEU rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLoaiChiTieuChung : IGenericService<C_LOAI_CHITIEU, int>
    {
    }
}
