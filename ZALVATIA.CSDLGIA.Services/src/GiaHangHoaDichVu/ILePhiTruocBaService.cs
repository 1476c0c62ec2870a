/*
 * Declares the service contract over D_BANGGIA_QUYETDINH keyed by Int32. CreateLePhiTruocBa takes
 * the user id before the form, while UpdateLePhiTruocBa takes it last.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public interface ILePhiTruocBaService : IGenericService<D_BANGGIA_QUYETDINH, Int32>
    {
        void CreateLePhiTruocBa(int userId, BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> LePhiTruocBaData);
        void UpdateLePhiTruocBa(int id, BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> model, int userId);

    }
}
