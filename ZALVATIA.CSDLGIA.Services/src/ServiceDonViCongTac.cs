/*
 * Adds a duplicate-code check to the GenericService operations for C_DONVI_CONGTAC. CheckDublicate
 * returns true when Find returns a row whose MA_DONVI equals the given code, and false when Find
 * returns null.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDonViCongTac : GenericService<C_DONVI_CONGTAC, int>, IServiceDonViCongTac
    {
        public ServiceDonViCongTac(IRepository<int> repository)
            : base(repository)
        {
        }
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_DONVI_CONGTAC>(x => x.MA_DONVI == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
