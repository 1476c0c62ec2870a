/*
 * Binds the inherited generic CRUD operations to C_LOAI_CHITIEU entities with int keys, adding no
 * members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiChiTieuChung : GenericService<C_LOAI_CHITIEU, int>, IServiceLoaiChiTieuChung
    {
        public ServiceLoaiChiTieuChung(IRepository<int> repository)
            : base(repository)
        {

        }

    }
}
