/*
 * Declares the service contract over D_BANGGIA_QUYETDINH entities keyed by Int32. CreateGiaRung
 * takes a form of BangGiaDuLieuDTO and a user id and returns an int.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.GiaRung
{
    public interface IGiaRungService : IGenericService<D_BANGGIA_QUYETDINH, Int32>
    {
        int CreateGiaRung(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int UserId);
        void UpdateGiaRung();
        void DeleteGiaRung();
        void GetAllGiaRung();
        void GetGiaRungById();


    }
}
