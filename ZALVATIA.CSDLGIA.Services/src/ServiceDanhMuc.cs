/*
 * Exposes the inherited generic CRUD operations for C_DANHMUC entities through the injected
 * int-keyed repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDanhMuc : GenericService<C_DANHMUC, int>, IServiceDanhMuc
    {
        public ServiceDanhMuc(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
