/*
 * Exposes the inherited GenericService operations for C_KIEU_LOAI rows through IServiceKieuLoai
 * and adds no members.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceKieuLoai : GenericService<C_KIEU_LOAI, int>, IServiceKieuLoai
    {
        public ServiceKieuLoai(IRepository<int> repository)
            : base(repository)
        {
        }
    }
}
