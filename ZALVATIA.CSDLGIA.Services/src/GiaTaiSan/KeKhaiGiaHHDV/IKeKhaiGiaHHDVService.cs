/*
 * Service contract for D_DULIEU_BANGGIA_HHDV entities keyed by int, taking forms of
 * KeKhaiGiaHHDVDTO and the acting user's id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaTaiSan.KeKhaiGiaHHDV
{
    public interface IKeKhaiGiaHHDVService : IGenericService<D_DULIEU_BANGGIA_HHDV, int>
    {
        Task CreateKeKhaiGiaHHDV(BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> model, int userId);
        /// <summary>
        /// Returns an int, while create returns a Task.
        /// </summary>
        int UpdateKeKhaiGiaHHDV(int id, BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
    }
}
