/*
 * Service contract for D_DULIEU_BANGGIA_HHDV entities keyed by int, the same entity type
 * IKeKhaiGiaHHDVService uses, with create, update and delete taking the acting user's id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaTaiSan
{
    public interface IHHDVBinhOnGiaService : IGenericService<D_DULIEU_BANGGIA_HHDV, int>
    {
        Task CreateHHDVBinhOnGia(BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> model, int userId);
        int UpdateHHDVBinhOnGia(int id, BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
    }
}
