/*
 * Declares the service contract for D_DULIEU_BANGGIA_HHDVKHAC keyed by Int32. Its create call
 * returns a Task and its update is synchronous, and both take HHDVCTQLGDTO forms.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public interface IServiceHHDVCSDLGIA : IGenericService<D_DULIEU_BANGGIA_HHDVKHAC, Int32>
    {
        Task CreateHHDVCSDLGIA(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId);
        void UpdateHHDVCSDLGIA(int id, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId);
    }
}
