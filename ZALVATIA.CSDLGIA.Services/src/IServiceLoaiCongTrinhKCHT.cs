using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for CTKC_C_LOAI_CONGTRINH rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLoaiCongTrinhKCHT : IGenericService<CTKC_C_LOAI_CONGTRINH, int>
    {
    }
}
