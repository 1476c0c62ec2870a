/*
 * Adds a duplicate check to the GenericService operations for C_PHUONGTHUC_THUCHIEN rows.
 * CheckDublicate is true when Find returns a row whose MA_PHUONG_THUC equals the given code, and
 * false otherwise.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services
{
    public class ServicePhuongThucThucHien : GenericService<C_PHUONGTHUC_THUCHIEN, int> , IServicePhuongThucThucHien
    {
        public ServicePhuongThucThucHien(IRepository<int> repository)
            : base(repository)
        {
        }
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_PHUONGTHUC_THUCHIEN>(x => x.MA_PHUONG_THUC == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
