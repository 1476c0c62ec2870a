/*
 * Generic BC_HANG_HOA service plus one list lookup returning BCHangHoaDTO items.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceBCHangHoa : IGenericService<BC_HANG_HOA, int>
    {
        /// <summary>
        /// quyetDinhs is passed as one string rather than a list, and nhomHangHoaId may be null.
        /// </summary>
        List<BCHangHoaDTO> GetListHangHoaByNhom(int? nhomHangHoaId, string quyetDinhs);
    }
}
