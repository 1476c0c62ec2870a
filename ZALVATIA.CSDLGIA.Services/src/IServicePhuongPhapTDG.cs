/*
 * Extends the generic service over TDG_C_PHUONGPHAP keyed by Int32 with CheckDublicate on a string
 * ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServicePhuongPhapTDG : IGenericService<TDG_C_PHUONGPHAP, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
