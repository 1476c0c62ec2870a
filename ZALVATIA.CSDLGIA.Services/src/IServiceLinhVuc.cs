/*
 * Extends the generic service over C_LINH_VUC keyed by Int32 with CheckDublicate on a string ma.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceLinhVuc : IGenericService<C_LINH_VUC, Int32>
    {
        bool CheckDublicate(string ma);
    }
}
