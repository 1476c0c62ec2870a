/*
 * Service for PERMISSION records keyed by int; it adds nothing to GenericService, which does all
 * the work through the injected repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    public class PermissionService : GenericService<PERMISSION, int>, IPermissionService
    {
        public PermissionService(IRepository<int> repository) : base(repository)
        {

        }

    }
}
