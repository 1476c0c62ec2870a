/*
 * Declares the service contract for TAILIEU_HDSD keyed by Int32. Its create, update and delete
 * calls take a user id last, and CheckDublicate checks a string ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceTaiLieuHDSD : IGenericService<TAILIEU_HDSD, Int32>
    {
        void CreateTaiLieuHDSD(TaiLieuHDSDDTO model, int userId);
        void UpdateTaiLieuHDSD(int id, TaiLieuHDSDDTO model, int userId);
        void DeleteTaiLieuHDSDById(int id, int userId);
        bool CheckDublicate(string ma);
    }
}
