/*
 * Service contract for D_DULIEU_BANGGIA_NSSH entities keyed by int, whose create and update take
 * BangGiaQuyetDinhNSSHDTO from the BangGiaQuyetDinh DTO namespace rather than
 * BangGiaQuyetDinhFormDTO.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.BangGiaQuyetDinh;
using ZALVATIA.Utils.Service.Base;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.NuocSachSinhHoat
{
    public interface INuocSachSinhHoatService : IGenericService<D_DULIEU_BANGGIA_NSSH, int>
    {
        Task CreateNuocSachSinhHoat(BangGiaQuyetDinhNSSHDTO<
            NuocSachSinhHoatDTO> model, int userId);
        /// <summary>
        /// Returns an int, while create returns a Task that callers await.
        /// </summary>
        int UpdateNuocSachSinhHoat(int id, BangGiaQuyetDinhNSSHDTO<
            NuocSachSinhHoatDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
        void GetAllNuocSachSinhHoat();
        void GetNuocSachSinhHoatById();
    }
}
