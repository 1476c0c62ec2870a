using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_CAUHINH_LOAIDAT rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceKhungGiaDatCP : IGenericService<C_CAUHINH_LOAIDAT, int>
    {
    }
}
