/*
 * Generic C_DICHVU_KHAMCHUABENH service plus a CheckDublicate test on a ma string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceDichVuKhamChuaBenh : IGenericService<C_DICHVU_KHAMCHUABENH, int>
    {
        bool CheckDublicate(string ma);
    }
}
