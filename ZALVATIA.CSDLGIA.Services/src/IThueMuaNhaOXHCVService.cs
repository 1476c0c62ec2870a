/*
 * Declares the service contract for D_DULIEU_BANGGIA_TNOXH keyed by Int32. Its synchronous create
 * and update take ThueMuaNhaOXHCVDTO forms and a user id last.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IThueMuaNhaOXHCVService : IGenericService<D_DULIEU_BANGGIA_TNOXH, Int32>
    {
        void CreateThueMuaNhaOXHCV(BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> model, int userId);
        void UpdateThueMuaNhaOXHCV(int id, BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> model, int userId);

    }
}
