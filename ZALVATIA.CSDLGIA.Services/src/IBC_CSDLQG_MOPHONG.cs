/*
 * Generic BC_CSDLQG_MOPHONG service plus one lookup by id and maDonVi returning a
 * DongBoTinhHinhGCTTDTO.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IBC_CSDLQG_MOPHONG : IGenericService<BC_CSDLQG_MOPHONG, int>
    {
        DongBoTinhHinhGCTTDTO GetTinhHinhGCTTById(int id, string maDonVi);
    }
}
