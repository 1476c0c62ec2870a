/*
 * Adds a duplicate-code check to the GenericService operations for C_LOAI_DOTHI rows. A code
 * counts as taken when any row, whatever its CAP or LOAI, has that MA_LOAI_DOTHI.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiDoThi : GenericService<C_LOAI_DOTHI, int>, IServiceLoaiDoThi
    {
        public ServiceLoaiDoThi(IRepository<int> repository)
            : base(repository)
        {
        }
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_LOAI_DOTHI>(x => x.MA_LOAI_DOTHI == ma) != null)
            {
                return true;
            }
            return false;
        }


    }
}
