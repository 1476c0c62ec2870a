/*
 * Binds the generic service to C_NHOM_CHITIEU rows with int keys. It passes the injected
 * repository to the base and adds no members.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceNhomChiTieuChung : GenericService<C_NHOM_CHITIEU, int>, IServiceNhomChiTieuChung
    {
        public ServiceNhomChiTieuChung(IRepository<int> repository) : base(repository)
        {
        }
    }
}
