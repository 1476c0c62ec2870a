/*
 * Adds a code-uniqueness check to the generic service for C_MUCDICH_SUDUNG rows, which receives
 * the injected repository through its base class.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceMucDichSuDung : GenericService<C_MUCDICH_SUDUNG, int>, IServiceMucDichSuDung
    {
        public ServiceMucDichSuDung(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns true when the repository's Find yields a row whose MA_MUCDICH equals ma exactly,
        /// and false when Find returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_MUCDICH_SUDUNG>(x => x.MA_MUCDICH == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
