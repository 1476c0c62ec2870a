/*
 * Binds the inherited generic CRUD operations to CTKC_C_LOAI_CONGTRINH entities with int keys,
 * adding no members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiCongTrinhKCHT : GenericService<CTKC_C_LOAI_CONGTRINH, int>, IServiceLoaiCongTrinhKCHT
    {
        public ServiceLoaiCongTrinhKCHT(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
