/*
 * Extends the generic service over C_GIA_DAT keyed by Int32 with CheckDublicate on a string ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceGiaDat : IGenericService<C_GIA_DAT, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
