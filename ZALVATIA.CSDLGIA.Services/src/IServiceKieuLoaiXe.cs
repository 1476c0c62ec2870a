using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_KIEULOAIXE_PHI rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceKieuLoaiXe : IGenericService<C_KIEULOAIXE_PHI, int>
    {
    }
}
