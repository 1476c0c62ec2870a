/*
 * Extends the generic service over C_VI_TRI keyed by Int32. CreateCH_COT returns a Guid and takes
 * isCreate as an int.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IViTriDatService : IGenericService<C_VI_TRI, Int32>
    {
        bool CheckDublicate(string ma);
        Guid CreateCH_COT(ViTriDatDTO viTriDatDTO, int userId,int isCreate);

    }
}
