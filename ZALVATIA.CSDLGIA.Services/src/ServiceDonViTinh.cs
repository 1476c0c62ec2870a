/*
 * Generic CRUD service for C_DON_VI_TINH records that also reports whether a MA_DONVI_TINH code
 * already exists.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDonViTinh : GenericService<C_DON_VI_TINH, int>, IServiceDonViTinh
    {
        public ServiceDonViTinh(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// True when Find returns a record whose MA_DONVI_TINH equals ma, false when it returns
        /// null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_DON_VI_TINH>(x => x.MA_DONVI_TINH == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }
    }
}
