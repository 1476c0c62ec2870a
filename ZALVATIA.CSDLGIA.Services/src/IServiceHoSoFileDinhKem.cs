using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for HOSO_FILE_DINHKEM rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceHoSoFileDinhKem : IGenericService<HOSO_FILE_DINHKEM, int>
    {
    }
}
