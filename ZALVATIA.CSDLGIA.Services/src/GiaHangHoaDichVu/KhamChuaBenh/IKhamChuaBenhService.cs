/*
 * Service contract over D_BANGGIA_QUYETDINH entities keyed by int, extending IGenericService.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.KhamChuaBenh
{
    public interface IKhamChuaBenhService : IGenericService<D_BANGGIA_QUYETDINH, int>
    {
        /// <summary>
        /// Synchronous and returns an int rather than a Task; its form carries BangGiaDuLieuDTO
        /// rows, and the user id parameter is named UserId.
        /// </summary>
        int CreateKhamChuaBenh(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int UserId);
        void UpdateKhamChuaBenh();
        void DeleteKhamChuaBenh();
        void GetAllKhamChuaBenh();
        void GetKhamChuaBenhById();
    }
}
