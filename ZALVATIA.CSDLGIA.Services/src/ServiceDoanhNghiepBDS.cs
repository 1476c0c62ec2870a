/*
 * Binds the inherited generic CRUD operations to C_DOANHNGHIEP_BDS entities with int keys, adding
 * no members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDoanhNghiepBDS : GenericService<C_DOANHNGHIEP_BDS, int>, IServiceDoanhNghiepBDS
    {
        public ServiceDoanhNghiepBDS(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
