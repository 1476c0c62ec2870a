using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services
{
	public class ServiceLoaiDatKG : GenericService<C_PHAN_LOAI_DAT, int> , IServiceLoaiDatKG
	{
		public ServiceLoaiDatKG(IRepository<int> repository)
			: base(repository)
		{
		}
        /// <summary>
        /// Returns true when a C_PHAN_LOAI_DAT row already uses this MA_LOAI_DAT code; false
        /// means the code is free.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_PHAN_LOAI_DAT>(x => x.MA_LOAI_DAT == ma) != null)
            {
                return true;
            }
            return false;
        }
	}
}
