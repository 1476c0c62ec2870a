using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service for C_LINHVUC_CTKC rows; all behaviour comes from the generic service.
    /// </summary>
    public interface IServiceLinhVucCongTrinhCKHT : IGenericService<C_LINHVUC_CTKC, int>
    {
    }
}
