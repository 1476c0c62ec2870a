/*
 * Exposes the inherited generic CRUD operations for C_KIEULOAIXE_PHI entities through the injected
 * int-keyed repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceKieuLoaiXe : GenericService<C_KIEULOAIXE_PHI, int>, IServiceKieuLoaiXe
    {
        public ServiceKieuLoaiXe(IRepository<int> repository)
            : base(repository)
        {

        }

    }
}
