/*
 * Service contract for D_DULIEU_BANGGIA_DTBH entities keyed by int, with asynchronous create and
 * update taking forms of DienTichBHTrongGiuXeDTO and the acting user's id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia
{
    public interface IDienTichBHTrongGiuXeService : IGenericService<D_DULIEU_BANGGIA_DTBH, int>
    {
        Task CreateDienTichBHTrongGiuXe(BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO> model, int userId);
        Task UpdateDienTichBHTrongGiuXe(int id, BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO> model, int userId);
        /// <summary>
        /// Takes idBangGia and loaiBangGia and returns a list of the same DTO type that create and
        /// update forms carry.
        /// </summary>
        Task<List<DienTichBHTrongGiuXeDTO>> GetDuLieuBangGia(int idBangGia, int loaiBangGia);
    }
}
