/*
 * Wraps the generic CRUD service for C_LOAI_HANG_HOA_DK_KK records and adds lookups keyed by the
 * MA_LOAI_HANG_HOA code rather than the int key, each querying through the inherited _repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public class LoaiHangHoaDichVuService : GenericService<C_LOAI_HANG_HOA_DK_KK,int>, ILoaiHangHoaDichVuService
    {
        public LoaiHangHoaDichVuService(IRepository<int> repository)
            :base(repository)
        {

        }
        /// <summary>
        /// Returns true when Find yields a record with this exact code and false when it yields
        /// null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }

        public bool checkDelete(string Id)
        {
            return true;
        }

        /// <summary>
        /// The parameter named Id is matched against MA_LOAI_HANG_HOA, and only the matching
        /// record's TEN_LOAI_HANG_HOA is returned.
        /// </summary>
        public string GetLoaiHangHoaDichVuId(string Id)
        {
            return _repository.Find<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == Id).TEN_LOAI_HANG_HOA;
        }

        public C_LOAI_HANG_HOA_DK_KK GetLoaiHangHoaDichVuById(string Id)
        {
            return _repository.Find<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == Id);
        }

        /// <summary>
        /// Keeps the records whose code appears in listId, so an empty listId gives an empty list.
        /// </summary>
        public List<C_LOAI_HANG_HOA_DK_KK> GetListLoaiHangHoaDichVuByIds(List<string> listId)
        {
            return _repository.All<C_LOAI_HANG_HOA_DK_KK>().Where(x => listId.Contains(x.MA_LOAI_HANG_HOA)).ToList();
        }
    }
}
