/*
 * Exposes the inherited generic CRUD operations for C_LOAI_GIA entities through the injected
 * int-keyed repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiGiaChung : GenericService<C_LOAI_GIA,int>, IServiceLoaiGiaChung
    {
        public ServiceLoaiGiaChung(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
