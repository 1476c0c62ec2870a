/*
 * Extends the generic service for C_NHOM_TAI_SAN rows with a code-uniqueness check that queries
 * the repository passed to the base class.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceNhomTaiSan : GenericService<C_NHOM_TAI_SAN, int>, IServiceNhomTaiSan
    {
        public ServiceNhomTaiSan(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Reports whether a C_NHOM_TAI_SAN row already carries ma as its MA_NHOM_TAI_SAN: true
        /// when Find returns a row, and false when it returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_NHOM_TAI_SAN>(x => x.MA_NHOM_TAI_SAN == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
