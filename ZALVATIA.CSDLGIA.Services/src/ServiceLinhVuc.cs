/*
 * Generic int-keyed service for C_LINH_VUC records. It adds a check that reports whether a
 * MA_LINH_VUC code is already used by any stored record.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLinhVuc : GenericService<C_LINH_VUC, int>, IServiceLinhVuc
    {
        public ServiceLinhVuc(IRepository<int> repository)
           : base(repository)
        {
        }
        /// <summary>
        /// Returns true when Find yields any C_LINH_VUC whose MA_LINH_VUC equals ma.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_LINH_VUC>(x => x.MA_LINH_VUC == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
