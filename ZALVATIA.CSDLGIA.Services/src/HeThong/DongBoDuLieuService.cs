/*
 * Service for BC_TINHHINH_GIACA_TT records keyed by int; every operation is inherited from
 * GenericService, working through the repository passed in.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    public class DongBoDuLieuService : GenericService<BC_TINHHINH_GIACA_TT, int>, IDongBoDuLieuService
    {
        public DongBoDuLieuService(IRepository<int> repository) : base(repository)
        {

        }

    }
}
