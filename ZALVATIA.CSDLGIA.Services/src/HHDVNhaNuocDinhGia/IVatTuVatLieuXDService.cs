/*
 * Service contract for D_DULIEU_BANGGIA_VLXD entities keyed by int, all of whose added operations
 * are asynchronous and take the acting user's id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia;
using ZALVATIA.Utils.Service.Base;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia
{
    public interface IVatTuVatLieuXDService : IGenericService<D_DULIEU_BANGGIA_VLXD, int>
    {
        Task CreateVatTuVatLieuXD(BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model, int userId);
        Task UpdateVatTuVatLieuXD(int idBangGia, BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model, int userId);
        /// <summary>
        /// Its form is typed on plain ints rather than DMVatTuVatLieuDTO rows.
        /// </summary>
        Task CreateCongBoVatTuVatLieuXD(BangGiaQuyetDinhFormDTO<int> model, int userId);
    }
}
