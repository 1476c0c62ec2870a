/*
 * Declares the service contract for BC_TINHHINH_GIACA_TT keyed by Int32. Three queries return
 * IQueryable of TinhHinhGCTTDTO, and one of them takes PagingParams. GetSelectItemsBCGCTT returns
 * entities for an int thang and nam.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceTinhHinhGCTT : IGenericService<BC_TINHHINH_GIACA_TT, Int32>
    {
        void CreateTinhHinhGCTT(TinhHinhGCTTDTO model, int userId);
        void DeleteByBaoCaoId(int id, int userId);

        /// <summary>
        /// Both userId and id are int, so swapping them still compiles; here id comes last, unlike
        /// the id-first update calls elsewhere in these services.
        /// </summary>
        void UpdateTinhHinhGCTT(TinhHinhGCTTDTO model, int userId, int id);

        bool CheckDublicate(string ma);

        IQueryable<TinhHinhGCTTDTO> GetAll();
        IQueryable<TinhHinhGCTTDTO> GetAllBCTinhHinhGCTT();

        IQueryable<TinhHinhGCTTDTO> GetAllGiaCaThiTruong(PagingParams<BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO> pagingParams);

        IQueryable<BC_TINHHINH_GIACA_TT> GetSelectItemsBCGCTT(int thang, int nam);
    }
}
