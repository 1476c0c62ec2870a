/*
 * Declares the service contract for D_DULIEU_BANGGIA_TDG_TAISAN keyed by Int32, and every create
 * and update takes a BangGiaQuyetDinhTDGFormDTO of ThamDinhGiaDTO. Its two queries project to
 * KetQuaDauThauDTO. GetAllKetQuaTSDauThau takes PagingParams over D_BANGGIA_QUYETDINH_TTMS rather
 * than over the service's own entity type.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IThamDinhGiaService : IGenericService<D_DULIEU_BANGGIA_TDG_TAISAN, Int32>
    {
        void CreateThamDinhGia(int userId, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> dichVuCongIchData);
        void UpdateThamDinhGia(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model, int userId);
        void UpdateThamDinhGiaPheDuyet(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model, int userId);
        void UpdateKetQuaDauThau(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model, int userId);

        /// <summary>
        /// Unlike CreateThamDinhGia, this create takes the user id before the model, while every
        /// update takes it last.
        /// </summary>
        void CreateThamDinhGiaPheDuyet(int userId, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model);

        IQueryable<KetQuaDauThauDTO> GetAll();

        IQueryable<KetQuaDauThauDTO> GetAllKetQuaTSDauThau(PagingParams<D_BANGGIA_QUYETDINH_TTMS, KetQuaDauThauDTO> pagingParams);
    }
}
