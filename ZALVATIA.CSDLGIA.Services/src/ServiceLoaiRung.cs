/*
 * Generic CRUD service for C_LOAI_RUNG records that adds a duplicate check on the MA_LOAI_RUNG
 * code.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiRung : GenericService<C_LOAI_RUNG, int>, IServiceLoaiRung
    {
        public ServiceLoaiRung(IRepository<int> repository)
            : base(repository)
        {

        }

        /// <summary>
        /// True when Find returns a record whose MA_LOAI_RUNG equals ma, false when it returns
        /// null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_LOAI_RUNG>(x => x.MA_LOAI_RUNG == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
