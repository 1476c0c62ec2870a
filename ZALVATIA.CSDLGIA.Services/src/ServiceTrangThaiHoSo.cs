/*
 * Binds the generic service to HOSO_C_TRANGTHAI rows with int keys. It forwards the injected
 * repository to the base and adds no members.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceTrangThaiHoSo : GenericService<HOSO_C_TRANGTHAI, int>, IServiceTrangThaiHoSo
    {
        public ServiceTrangThaiHoSo(IRepository<int> repository) : base(repository)
        {
        }
    }
}
