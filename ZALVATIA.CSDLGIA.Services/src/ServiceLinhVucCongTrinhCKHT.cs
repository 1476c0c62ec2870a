/*
 * Binds the inherited generic CRUD operations to C_LINHVUC_CTKC entities with int keys, adding no
 * members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLinhVucCongTrinhCKHT : GenericService<C_LINHVUC_CTKC, int>, IServiceLinhVucCongTrinhCKHT
    {
        public ServiceLinhVucCongTrinhCKHT(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
