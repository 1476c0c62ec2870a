/*
 * Exposes the generic int-keyed service operations for INTE_BAT_DONG_SAN records over the injected
 * repository, adding no members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class BATDONGSANInternetService : GenericService<INTE_BAT_DONG_SAN, int>, IBATDONGSANInternet
    {
        public BATDONGSANInternetService(IRepository<int> repository)
         : base(repository)
        {
        }
    }
}
