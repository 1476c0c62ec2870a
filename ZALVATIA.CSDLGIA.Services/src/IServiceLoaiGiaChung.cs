using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_LOAI_GIA rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLoaiGiaChung : IGenericService<C_LOAI_GIA, int>
    {
    }
}
