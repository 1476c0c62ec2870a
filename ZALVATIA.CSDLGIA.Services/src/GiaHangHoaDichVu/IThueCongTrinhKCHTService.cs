/*
 * Declares the service contract for D_DULIEU_BANGGIA_CTKCHT entities keyed by Int32. The create
 * takes the user id before the form, while the update takes it last, after the id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public interface IThueCongTrinhKCHTService : IGenericService<D_DULIEU_BANGGIA_CTKCHT, Int32>
    {
        void CreateThueCongTrinhKCHT(int userId, BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> ThueCongTrinhKCHTData);
        void UpdateThueCongTrinhKCHT(int id, BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> model, int userId);

    }
}
