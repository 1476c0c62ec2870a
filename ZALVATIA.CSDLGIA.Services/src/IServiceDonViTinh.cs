/*
 * Extends the generic service over C_DON_VI_TINH keyed by Int32 with CheckDublicate on a string
 * ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceDonViTinh : IGenericService<C_DON_VI_TINH, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
