/*
 * Service contract for D_DULIEU_BANGGIA_TDMN entities keyed by int, with synchronous create and
 * update taking ThueDatMatNuocDTO forms.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.ThueDatMatNuoc
{
    public interface IServiceThueDatMatNuoc : IGenericService<D_DULIEU_BANGGIA_TDMN, int>
    {
        void CreateThueDatMatNuoc(BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> model, int userId);
        void UpdateThueDatMatNuoc(int id, BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> model, int userId);
    }
}
