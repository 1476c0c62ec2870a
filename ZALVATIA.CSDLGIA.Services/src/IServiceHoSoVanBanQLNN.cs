/*
 * Declares the service contract for HOSO_VANBAN_QLNN keyed by Int32. Its create, update and delete
 * calls take a user id last, and CheckDublicate checks a string ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceHoSoVanBanQLNN : IGenericService<HOSO_VANBAN_QLNN, Int32>
    {
        void CreateHoSoVanBanQLNN(HoSoVanBanQLNNDTO model, int userId);
        void UpdateHoSoVanBanQLNN(int id, HoSoVanBanQLNNDTO model, int userId);
        void DeleteHoSoVanBanQLNNById(int id, int userId);
        bool CheckDublicate(string ma);
    }
}
