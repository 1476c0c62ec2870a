/*
 * Binds the generic service to DAT_C_VUNG rows with int keys. It forwards the injected repository
 * to the base class and declares nothing else.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceVungDat : GenericService<DAT_C_VUNG, int>, IServiceVungDat
    {
        public ServiceVungDat(IRepository<int> repository) : base(repository)
        {
        }
    }
}
