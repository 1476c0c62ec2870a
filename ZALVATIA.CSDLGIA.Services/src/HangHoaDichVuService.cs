/*
 * Looks up C_HANG_HOA_DK_KK rows through the repository held by GenericService. CheckDublicate
 * reports whether any row already has the given MA_HANG_HOA. GetMaHangHoaMax returns the code on
 * the newest row.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public class HangHoaDichVuService : GenericService<C_HANG_HOA_DK_KK, int>, IHangHoaDichVuService
    {
        public HangHoaDichVuService(IRepository<int> repository)
            : base(repository)
        {

        }
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_HANG_HOA_DK_KK>(x => x.MA_HANG_HOA == ma) != null)
            {
                return true;
            }
            return false;
        }

        public string GetMaHangHoaMax()
        {
            // The row is chosen by highest ID, not by highest code. With no rows, FirstOrDefault
            // gives null and so does the method.
            var last = _repository.Filter<C_HANG_HOA_DK_KK>().OrderByDescending(x => x.ID).FirstOrDefault();
            return last != null ? last.MA_HANG_HOA : null;
        }


    }
}
