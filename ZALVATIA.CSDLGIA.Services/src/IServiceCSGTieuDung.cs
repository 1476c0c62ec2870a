/*
 * Generic CSTD_BANG_GIA service plus create, update and delete-by-BaoCaoId.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceCSGTieuDung : IGenericService<CSTD_BANG_GIA, int>
    {
        void CreateCSGTieuDung(CSGTieuDungDTO model, int userId, int donviID);

        void DeleteByBaoCaoId(int id, int userId);
        /// <summary>
        /// Both trailing ints sit after userId, as in Create, but here the last is the record id;
        /// swapping them in a positional call compiles silently.
        /// </summary>
        void UpdateCSGTieuDung(CSGTieuDungDTO model, int userId, int id);
    }
}
