/*
 * Binds the inherited generic CRUD operations to HOSO_C_COQUAN_BANHANH entities and adds no
 * members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceCoQuanBanHanhHoSo : GenericService<HOSO_C_COQUAN_BANHANH, int>, IServiceCoQuanBanHanhHoSo
    {
        public ServiceCoQuanBanHanhHoSo(IRepository<int> repository)
            : base(repository)
        {

        }

    }
}
