using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_DOITUONG_SUDUNG rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceDoiTuongSuDung : IGenericService<C_DOITUONG_SUDUNG, int>
    {
    }
}
