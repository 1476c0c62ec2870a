/*
 * Generic CRUD service for C_BAC_HANG records, plus a check of whether a MA_BAC_HANG code already
 * exists.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceBacHang : GenericService<C_BAC_HANG, int>, IServiceBacHang
    {
        public ServiceBacHang(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// Returns true when a record with exactly this code is found, otherwise false.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_BAC_HANG>(x => x.MA_BAC_HANG == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
