using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_NHOM_CHITIEU rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceNhomChiTieuChung : IGenericService<C_NHOM_CHITIEU, int>
    {
    }
}
