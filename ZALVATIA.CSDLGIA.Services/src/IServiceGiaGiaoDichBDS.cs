/*
 * Declares the service contract for D_DULIEU_BANGGIA_GDBDS keyed by Int32. Its synchronous create,
 * update and delete calls each take a user id last.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceGiaGiaoDichBDS : IGenericService<D_DULIEU_BANGGIA_GDBDS, Int32>
    {
        void CreateGiaGiaoDichBDS(GiaGiaoDichBDSDTO model, int userId);
        void UpdateGiaGiaoDichBDS(int id, GiaGiaoDichBDSDTO model, int userId);
        void DeleteBDSById(int id, int userId);

    }
}
