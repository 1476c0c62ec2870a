/*
 * Extends the generic service over C_NHOM_TAI_SAN keyed by Int32 with CheckDublicate on a string
 * ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceNhomTaiSan : IGenericService<C_NHOM_TAI_SAN, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
