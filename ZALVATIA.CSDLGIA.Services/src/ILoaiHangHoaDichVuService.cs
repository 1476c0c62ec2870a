/*
 * Generic C_LOAI_HANG_HOA_DK_KK service plus lookups by string id, single or as a list, and a
 * CheckDublicate test.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface ILoaiHangHoaDichVuService : IGenericService<C_LOAI_HANG_HOA_DK_KK, int>
    {
        /// <summary>
        /// Ids here are strings, although the generic base is keyed by int.
        /// </summary>
        string GetLoaiHangHoaDichVuId(string Id);
        C_LOAI_HANG_HOA_DK_KK GetLoaiHangHoaDichVuById(string Id);
        List<C_LOAI_HANG_HOA_DK_KK> GetListLoaiHangHoaDichVuByIds(List<string> listId);
        bool CheckDublicate(string ma);
    }
}
