/*
 * Binds the inherited generic CRUD operations to C_CAP_CONG_TRINH entities with int keys, adding
 * nothing of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceCapCongTrinh : GenericService<C_CAP_CONG_TRINH, int>, IServiceCapCongTrinh
    {
        public ServiceCapCongTrinh(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
