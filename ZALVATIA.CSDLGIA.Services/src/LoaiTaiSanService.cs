/*
 * Generic CRUD service for C_LOAI_TAI_SAN records that also reports whether a MA_LOAI_TAI_SAN code
 * is already in use.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class LoaiTaiSanService : GenericService<C_LOAI_TAI_SAN,int>, ILoaiTaiSanService
    {
        public LoaiTaiSanService(IRepository<int> repository)
            :base(repository)
        {

        }
        /// <summary>
        /// True when Find returns a record with this exact code, false when it returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_LOAI_TAI_SAN>(x => x.MA_LOAI_TAI_SAN == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
