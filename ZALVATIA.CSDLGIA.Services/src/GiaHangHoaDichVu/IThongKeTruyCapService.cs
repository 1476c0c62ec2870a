/*
 * Declares the service contract for TK_LUOT_TRUY_CAP keyed by Int32. The create takes a LoaiDichVu
 * string, the update takes an id, and neither takes a user id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public interface IThongKeTruyCapService : IGenericService<TK_LUOT_TRUY_CAP, Int32>
    {
        void CreateThongKeTruyCap(string LoaiDichVu, ThongKeTruyCapDTO ThongKeTruyCapData);
        void UpdateThongKeTruyCap(int id, ThongKeTruyCapDTO model);

    }
}
