/*
 * Extends the generic service over C_PHUONGTHUC_THUCHIEN keyed by Int32, adding CheckDublicate on
 * a string ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServicePhuongThucThucHien : IGenericService<C_PHUONGTHUC_THUCHIEN, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
