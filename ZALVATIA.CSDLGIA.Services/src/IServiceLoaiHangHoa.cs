using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for THAU_C_LOAI_HANGHOA rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLoaiHangHoa : IGenericService<THAU_C_LOAI_HANGHOA, int>
    {
    }
}
