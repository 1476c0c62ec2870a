/*
 * Extends the generic service for C_PHANLOAI_RUNG rows with a duplicate-code check that runs
 * through the injected repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServicePhanLoaiRung : GenericService<C_PHANLOAI_RUNG, int>, IServicePhanLoaiRung
    {
        public ServicePhanLoaiRung(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// True when the repository's Find returns a row whose MA_PHANLOAI_RUNG equals ma, and
        /// false when Find gives null. An exact string comparison decides the match.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_PHANLOAI_RUNG>(x => x.MA_PHANLOAI_RUNG == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
