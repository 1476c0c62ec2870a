/*
 * Generic CRUD service for TDG_C_DONVI_YEUCAU records, adding a check of whether a MA_DONVI_YEUCAU
 * code is already used.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDonViYeuCauTDG : GenericService<TDG_C_DONVI_YEUCAU, int>, IServiceDonViYeuCauTDG
    {
        public ServiceDonViYeuCauTDG(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// Returns true when a record with exactly this MA_DONVI_YEUCAU is found and false when
        /// Find returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<TDG_C_DONVI_YEUCAU>(x => x.MA_DONVI_YEUCAU == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
