/*
 * Generic CRUD service for C_CU_LY records that adds a duplicate check on the MA_CU_LY code.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceCuLy : GenericService<C_CU_LY, int>, IServiceCuLy
    {
        public ServiceCuLy(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// True when Find returns a record whose MA_CU_LY equals ma, false when it returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_CU_LY>(x => x.MA_CU_LY == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
