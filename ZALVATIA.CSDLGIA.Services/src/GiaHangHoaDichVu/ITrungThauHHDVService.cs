/*
 * Declares the service contract for D_DULIEU_BANGGIA_TTMS keyed by Int32. The create takes the
 * user id first, while the update takes it last, after the id and form.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public interface ITrungThauHHDVService : IGenericService<D_DULIEU_BANGGIA_TTMS, Int32>
    {
        void CreateTrungThauHHDV(int userId, BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> TrungThauHHDVData);
        void UpdateTrungThauHHDV(int id, BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> model, int userId);
    }
}
