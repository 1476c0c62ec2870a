/*
 * Works on C_LOAI_DOTHI rows, the same entity as ServiceLoaiDoThi, but narrows its duplicate
 * check. Only rows with CAP == 1 and LOAI == 1 count, so the same MA_LOAI_DOTHI under another CAP
 * or LOAI is not a duplicate here.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;


namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiXa : GenericService<C_LOAI_DOTHI, int>, IServiceLoaiXa
    {
        public ServiceLoaiXa(IRepository<int> repository)
            : base(repository)
        {
        }
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_LOAI_DOTHI>(x => x.MA_LOAI_DOTHI == ma &&x.CAP==1 && x.LOAI==1) != null)
            {
                return true;
            }
            return false;
        }
    }
}
