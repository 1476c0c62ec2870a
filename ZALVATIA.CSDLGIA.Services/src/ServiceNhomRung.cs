/*
 * Binds the generic service to C_TUOI_RUNG, the same entity type that ServiceTuoiCay uses, and
 * forwards the injected repository to the base.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceNhomRung : GenericService<C_TUOI_RUNG, int>, IServiceNhomRung
    {

        public ServiceNhomRung(IRepository<int> repository) : base(repository)
        {
        }
    }
}
