/*
 * Service contract for D_DULIEU_BANGGIA_TSVH entities keyed by int, whose write operations are all
 * synchronous.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.GiaTaiSan
{
    public interface ITaiSanVoHinhService : IGenericService<D_DULIEU_BANGGIA_TSVH, int>
    {
        /// <summary>
        /// The user id comes first here but last in update, so arguments are not interchangeable by
        /// position.
        /// </summary>
        void CreateTaiSanVoHinh(int userId, BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> TaiSanVoHinhData);
        void UpdateTaiSanVoHinh(int id, BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> model, int userId);
        void DeleteTaiSanVoHinh(int id, int userId);
        void GetAllTaiSanVoHinh();
    }
}
