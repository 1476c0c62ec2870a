/*
 * Generic C_LOAI_TAI_SAN service plus a CheckDublicate test on a ma string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface ILoaiTaiSanService : IGenericService<C_LOAI_TAI_SAN, int>
    {
        bool CheckDublicate(string ma);
    }
}
