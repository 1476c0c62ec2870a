/*
 * Extends the generic service for C_TRANGTHAI_RUNG rows with a check for codes already in use,
 * made through the injected repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceTrangThaiRung : GenericService<C_TRANGTHAI_RUNG, int>, IServiceTrangThaiRung
    {
        public ServiceTrangThaiRung(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns true when Find yields a row whose MA_TRANGTHAI_RUNG equals ma, and false when it
        /// returns null. An exact string comparison decides the match.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_TRANGTHAI_RUNG>(x => x.MA_TRANGTHAI_RUNG == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
