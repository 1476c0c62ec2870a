/*
 * Declares the service contract for D_DULIEU_BANGGIA_GDTTTT keyed by Int32. It has synchronous
 * create, update and delete calls, and each takes the user id as its last argument.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceGiaGiaoDichDat : IGenericService<D_DULIEU_BANGGIA_GDTTTT, Int32>
    {
        void CreateGiaGiaoDichDat(GiaGiaoDichDatDTO model, int userId);
        void UpdateGiaGiaoDichDat(int id, GiaGiaoDichDatDTO model, int userId);
        void DeleteGiaGiaoDichDatById(int id, int userId);
    }
}
