/*
 * Declares the service contract over D_BANGGIA_QUYETDINH keyed by Int32. CreateTroGiaTroCuoc takes
 * the user id first, and UpdateTroGiaTroCuoc takes it after the id and form.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public interface ITroGiaTroCuocService : IGenericService<D_BANGGIA_QUYETDINH, Int32>
    {
        void CreateTroGiaTroCuoc(int userId, BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO> TroGiaTroCuocData);
        void UpdateTroGiaTroCuoc(int id, BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO> model, int userId);
    }
}
