/*
 * Generic C_CU_LY service plus a CheckDublicate test on ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceCuLy : IGenericService<C_CU_LY, int>
    {
        bool CheckDublicate(string ma);
    }
}
