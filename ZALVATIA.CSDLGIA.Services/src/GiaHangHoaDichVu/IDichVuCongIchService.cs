/*
 * Declares the service contract for D_DULIEU_BANGGIA_SPDV entities keyed by Int32. The create call
 * takes the user id first, while the update takes it last, after the id and the form.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public interface IDichVuCongIchService : IGenericService<D_DULIEU_BANGGIA_SPDV, Int32>
    {
        void CreateDichVuCongIch(int userId, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> dichVuCongIchData);
        void UpdateDichVuCongIch(int id, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> model, int userId);
        void DeleteDichVuCongIch();
        void GetAllDichVuCongIch();

    }
}
