/*
 * Generic C_DINHMUC_SUDUNG service plus a CheckDublicate test on ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceDinhMucSuDung : IGenericService<C_DINHMUC_SUDUNG, int>
    {
        bool CheckDublicate(string ma);
    }
}
