/*
 * Exposes the inherited GenericService operations for C_LOAI_BAT_DONG_SAN rows through
 * IServiceLoaiBatDongSan and defines nothing beyond the constructor.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiBatDongSan : GenericService<C_LOAI_BAT_DONG_SAN, int>, IServiceLoaiBatDongSan
    {
        public ServiceLoaiBatDongSan(IRepository<int> repository)
            : base(repository)
        {
        }
    }
}
