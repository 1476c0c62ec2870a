/*
 * Generic int-keyed service for C_DICHVU_CONGICH records. It adds a check that reports whether any
 * stored record already uses a given MA_DICH_VU code.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class DMDichVuCongIchService : GenericService<C_DICHVU_CONGICH, int>, IDMDichVuCongIchService
    {
        public DMDichVuCongIchService(IRepository<int> repository)
           : base(repository)
        {
        }

        /// <summary>
        /// Returns true when Find yields any record whose MA_DICH_VU equals ma, meaning the code is
        /// already taken.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_DICHVU_CONGICH>(x => x.MA_DICH_VU == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
