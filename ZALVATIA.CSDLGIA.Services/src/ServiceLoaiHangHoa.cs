/*
 * Binds the inherited generic CRUD operations to THAU_C_LOAI_HANGHOA entities with int keys,
 * adding nothing of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiHangHoa : GenericService<THAU_C_LOAI_HANGHOA, int>, IServiceLoaiHangHoa
    {
        public ServiceLoaiHangHoa(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
