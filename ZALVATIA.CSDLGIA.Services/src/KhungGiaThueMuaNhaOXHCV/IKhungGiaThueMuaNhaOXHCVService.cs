/*
 * Service contract for D_DULIEU_BANGGIA_KGTNOXH entities keyed by int, with synchronous create and
 * update taking KhungGiaThueMuaNhaOXHCVDTO forms and the acting user's id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.KhungGiaThueMuaNhaOXHCV
{
    public interface IKhungGiaThueMuaNhaOXHCVService : IGenericService<D_DULIEU_BANGGIA_KGTNOXH, int>
    {
        void CreateKhungGiaThueMuaNhaOXHCV(BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> model, int userId);
        void UpdateKhungGiaThueMuaNhaOXHCV(int id, BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> model, int userId);
    }
}
