/*
 * Extends the generic service for TDG_C_PHUONGPHAP rows with a check for codes already in use,
 * made through the injected repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServicePhuongPhapTDG : GenericService<TDG_C_PHUONGPHAP, int>, IServicePhuongPhapTDG
    {
        public ServicePhuongPhapTDG(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns true when the repository's Find yields a TDG_C_PHUONGPHAP whose MA_PHUONG_PHAP
        /// equals ma, and false when Find returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<TDG_C_PHUONGPHAP>(x => x.MA_PHUONG_PHAP == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
