/*
 * Generic int-keyed service for C_LOAI_CONG_TRINH records. It adds a check that reports whether
 * any stored record already uses a given MA_CONG_TRINH code.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiCongTrinh : GenericService<C_LOAI_CONG_TRINH, int>, IServiceLoaiCongTrinh
    {
        public ServiceLoaiCongTrinh(IRepository<int> repository)
          : base(repository)
        {
        }
        /// <summary>
        /// Returns true when Find yields any C_LOAI_CONG_TRINH whose MA_CONG_TRINH equals ma.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_LOAI_CONG_TRINH>(x => x.MA_CONG_TRINH == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
