/*
 * Generic CRUD service for C_LOAI_DUONG records, plus a check of whether a MA_LOAI_DUONG code
 * already exists.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiDuong : GenericService<C_LOAI_DUONG, int>, IServiceLoaiDuong
    {
        public ServiceLoaiDuong(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// Returns true when a record with exactly this code is found, otherwise false.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_LOAI_DUONG>(x => x.MA_LOAI_DUONG == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
