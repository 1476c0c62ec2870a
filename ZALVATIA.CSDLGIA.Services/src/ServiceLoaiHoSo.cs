/*
 * Exposes the inherited generic CRUD operations for HOSO_C_LOAI entities through the injected
 * int-keyed repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiHoSo : GenericService<HOSO_C_LOAI, int>, IServiceLoaiHoSo
    {
        public ServiceLoaiHoSo(IRepository<int> repository)
            : base(repository)
        {

        }

    }
}
