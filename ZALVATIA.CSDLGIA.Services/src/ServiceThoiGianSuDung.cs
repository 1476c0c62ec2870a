/*
 * Extends the generic service for C_THOIGIAN_SUDUNG rows with a duplicate-code check that goes
 * through the repository passed to the base class.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceThoiGianSuDung : GenericService<C_THOIGIAN_SUDUNG, int>, IServiceThoiGianSuDung
    {
        public ServiceThoiGianSuDung(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// True when the repository's Find returns a C_THOIGIAN_SUDUNG whose MA_THOIGIAN_SUDUNG
        /// equals ma, and false when Find returns null. An exact string comparison decides the
        /// match.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_THOIGIAN_SUDUNG>(x => x.MA_THOIGIAN_SUDUNG == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
