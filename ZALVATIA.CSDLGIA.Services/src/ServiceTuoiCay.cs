/*
 * Extends the generic service for C_TUOI_RUNG rows, the entity type ServiceNhomRung also uses,
 * with a duplicate-code check.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceTuoiCay : GenericService<C_TUOI_RUNG, int>, IServiceTuoiCay
    {
        public ServiceTuoiCay(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// True when the repository's Find returns a C_TUOI_RUNG whose MA_TUOI_RUNG equals ma, and
        /// false when Find returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_TUOI_RUNG>(x => x.MA_TUOI_RUNG == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
