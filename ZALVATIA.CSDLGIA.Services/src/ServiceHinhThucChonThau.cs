/*
 * Generic CRUD service for C_HINHTHUC_DAUTHAU records that adds a duplicate check on the
 * MA_HINH_THUC code.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceHinhThucChonThau : GenericService<C_HINHTHUC_DAUTHAU, int>, IServiceHinhThucChonThau
    {
        public ServiceHinhThucChonThau(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// Returns true when a record with exactly this MA_HINH_THUC is found and false when Find
        /// returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_HINHTHUC_DAUTHAU>(x => x.MA_HINH_THUC == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
