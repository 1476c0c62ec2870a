/*
 * Generic C_HANG_HOA_DK_KK service plus CheckDublicate on a ma string and GetMaHangHoaMax
 * returning a string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IHangHoaDichVuService : IGenericService<C_HANG_HOA_DK_KK, int>
    {
        bool CheckDublicate(string ma);
        string GetMaHangHoaMax();
    }
}
