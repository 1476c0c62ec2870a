/*
 * Provides generic int-keyed data access for HOSO_FILE_DINHKEM, adding nothing beyond the base
 * service built on the repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceHoSoFileDinhKem : GenericService<HOSO_FILE_DINHKEM, int>, IServiceHoSoFileDinhKem
    {
        public ServiceHoSoFileDinhKem(IRepository<int> repository) : base(repository)
        {
        }
    }
}
