/*
 * Exposes the inherited generic CRUD operations for C_CAP_HOC entities through the injected
 * int-keyed repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceCapHoc : GenericService<C_CAP_HOC, int>, IServiceCapHoc
    {
        public ServiceCapHoc(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
