/*
 * Extends the generic service over C_THOIGIAN_SUDUNG keyed by Int32, adding CheckDublicate on a
 * string ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceThoiGianSuDung : IGenericService<C_THOIGIAN_SUDUNG, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
