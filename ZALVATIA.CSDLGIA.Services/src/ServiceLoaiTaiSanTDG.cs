/*
 * Generic CRUD service for C_LOAI_TAI_SAN_TDG records, adding a check of whether a
 * TDG_MA_LOAI_TAI_SAN code is already used.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiTaiSanTDG : GenericService<C_LOAI_TAI_SAN_TDG, int>, IServiceLoaiTaiSanTDG
    {
        public ServiceLoaiTaiSanTDG(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// Returns true when a record with exactly this TDG_MA_LOAI_TAI_SAN is found and false when
        /// Find returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_LOAI_TAI_SAN_TDG>(x => x.TDG_MA_LOAI_TAI_SAN == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
