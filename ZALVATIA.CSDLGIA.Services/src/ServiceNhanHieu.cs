/*
 * Extends the generic service for C_NHAN_HIEU rows with a duplicate check that runs through the
 * repository handed to the base class.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceNhanHieu : GenericService<C_NHAN_HIEU, int>, IServiceNhanHieu
    {
        public ServiceNhanHieu(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// True when the repository's Find returns a row whose MA_NHAN_HIEU equals ma, and false
        /// when it returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_NHAN_HIEU>(x => x.MA_NHAN_HIEU == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
