/*
 * Declares the service contract for HOSO_VANBAN keyed by Int32. Its create, update and delete
 * calls take a user id last, and checkQuyetDinhDuocThayThe returns a bool for an id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceHoSoVanBan : IGenericService<HOSO_VANBAN, Int32>
    {
        bool checkQuyetDinhDuocThayThe(int id);
        void CreateHoSoVanBan(HoSoVanBanDTO model, int userId);
        void UpdateHoSoVanBan(int id, HoSoVanBanDTO model, int userId);
        void DeleteHoSoVanBanById(int id, int userId);
    }
}
