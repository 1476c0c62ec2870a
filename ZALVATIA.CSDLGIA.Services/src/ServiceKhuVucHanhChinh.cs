/*
 * Binds the inherited generic CRUD operations to KHUVUC_DD_HC entities with int keys, adding no
 * members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceKhuVucHanhChinh : GenericService<KHUVUC_DD_HC, int>, IServiceKhuVucHanhChinh
    {
        public ServiceKhuVucHanhChinh(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
