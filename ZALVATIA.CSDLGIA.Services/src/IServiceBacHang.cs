/*
 * Generic C_BAC_HANG service plus a CheckDublicate test on a ma string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceBacHang : IGenericService<C_BAC_HANG, int>
    {
        bool CheckDublicate(string ma);
    }
}
