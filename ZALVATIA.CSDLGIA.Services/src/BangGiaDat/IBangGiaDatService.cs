/*
 * Declares the service contract for D_DULIEU_BANGGIA_DAT entities keyed by Int32 on top of
 * IGenericService, adding create and update calls that take a BangGiaQuyetDinhKGDFromDTO of
 * PhanLoaiDatDTO and a user id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services.BangGiaDat
{
    public interface IBangGiaDatService : IGenericService<D_DULIEU_BANGGIA_DAT, Int32>
    {
        void CreateKhungGiaDat(BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> model, int userId);
        void UpdateKhungGiaDat(int id, BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> model, int userId);

        void DeleteBangGiaDat();
        void GetAllBangGiaDat();
        void GetBangGiaDatById();

    }
}
