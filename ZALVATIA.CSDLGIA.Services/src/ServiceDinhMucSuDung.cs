/*
 * Generic CRUD service for C_DINHMUC_SUDUNG records, plus a check of whether a MA_DINHMUC code is
 * already taken.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDinhMucSuDung : GenericService<C_DINHMUC_SUDUNG, int>, IServiceDinhMucSuDung
    {
        public ServiceDinhMucSuDung(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// Returns true when a record with exactly this MA_DINHMUC is found and false when Find
        /// returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_DINHMUC_SUDUNG>(x => x.MA_DINHMUC == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
