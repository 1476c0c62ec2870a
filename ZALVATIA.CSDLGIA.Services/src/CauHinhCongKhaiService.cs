/*
 * Exposes the generic int-keyed service operations for C_PHAN_LOAI_GIA records over the injected
 * repository, adding no members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class CauHinhCongKhaiService : GenericService<C_PHAN_LOAI_GIA, int>, ICauHinhCongKhaiService
    {
        public CauHinhCongKhaiService(IRepository<int> repository)
           : base(repository)
        {
        }
    }
}
