/*
 * Adds a duplicate check to the GenericService operations for C_GIA_DAT rows. CheckDublicate is
 * true when Find returns a row with the given MA_GIA_DAT, and false when it returns null.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceGiaDat : GenericService<C_GIA_DAT, int>, IServiceGiaDat
    {
        public ServiceGiaDat(IRepository<int> repository)
            : base(repository)
        {
        }
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_GIA_DAT>(x => x.MA_GIA_DAT == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
