using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    /// <summary>
    /// Service for BC_TINHHINH_GIACA_TT rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IDongBoDuLieuService : IGenericService<BC_TINHHINH_GIACA_TT, int>
    {
    }
}
