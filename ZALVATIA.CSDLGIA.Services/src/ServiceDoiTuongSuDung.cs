/*
 * Binds the inherited generic CRUD operations to C_DOITUONG_SUDUNG entities with int keys, adding
 * no members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDoiTuongSuDung : GenericService<C_DOITUONG_SUDUNG, int>, IServiceDoiTuongSuDung
    {
        public ServiceDoiTuongSuDung(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
