/*
 * Extends the generic service over C_MUCDICH_SUDUNG keyed by Int32 with CheckDublicate on a string
 * ma.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceMucDichSuDung : IGenericService<C_MUCDICH_SUDUNG, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
