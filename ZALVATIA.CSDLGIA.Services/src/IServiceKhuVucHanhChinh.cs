using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for KHUVUC_DD_HC rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceKhuVucHanhChinh : IGenericService<KHUVUC_DD_HC, int>
    {
    }
}
