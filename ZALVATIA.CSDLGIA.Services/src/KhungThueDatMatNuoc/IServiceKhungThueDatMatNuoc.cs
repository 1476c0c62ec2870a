/*
 * Service contract for D_DULIEU_BANGGIA_KGTDMN entities keyed by int, with synchronous create and
 * update taking the acting user's id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.KhungThueDatMatNuoc
{
    public interface IServiceKhungThueDatMatNuoc : IGenericService<D_DULIEU_BANGGIA_KGTDMN, int>
    {
        void CreateKhungThueDatMatNuoc(BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> model, int userId);
        void UpdateKhungThueDatMatNuoc(int id, BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> model, int userId);
    }
}
