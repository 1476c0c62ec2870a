/*
 * Adds to the generic C_DICHVU_CONGICH service a CheckDublicate test on a ma string, returning a
 * bool.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IDMDichVuCongIchService  : IGenericService<C_DICHVU_CONGICH, int>
    {
        bool CheckDublicate(string ma);
    }
}
