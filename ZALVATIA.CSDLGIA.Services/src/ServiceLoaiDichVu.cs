using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Exposes the inherited GenericService operations for C_LOAI_DICHVU rows through
    /// IServiceLoaiDichVu and defines nothing beyond the constructor.
    /// </summary>
    public class ServiceLoaiDichVu : GenericService<C_LOAI_DICHVU, int>, IServiceLoaiDichVu
    {
        public ServiceLoaiDichVu(IRepository<int> repository)
            : base(repository)
        {
        }
    }
}
