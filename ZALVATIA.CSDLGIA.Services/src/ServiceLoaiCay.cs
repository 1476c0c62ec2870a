/*
 * Exposes the inherited generic CRUD operations for C_TUOI_RUNG entities through the injected
 * repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiCay : GenericService<C_TUOI_RUNG, int>, IServiceLoaiCay
    {
        public ServiceLoaiCay(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
