/*
 * Exposes the generic int-keyed service operations for D_DULIEU_BANGGIA_GDTTTT records over the
 * injected repository, with no members of its own.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceGiaDatGDTT : GenericService<D_DULIEU_BANGGIA_GDTTTT, int>, IServiceGiaDatGDTT
    {
        public ServiceGiaDatGDTT(IRepository<int> repository)
          : base(repository)
        {
        }
    }
}
