/*
 * Exposes the inherited GenericService operations for C_CAUHINH_LOAIDAT rows through
 * IServiceKhungGiaDatCP and adds nothing of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceKhungGiaDatCP : GenericService<C_CAUHINH_LOAIDAT, int>,IServiceKhungGiaDatCP
    {
        public ServiceKhungGiaDatCP(IRepository<int> repository)
            : base(repository)
        {
        }
    }
}
