/*
 * Extends the generic D_DULIEU_BANGGIA_SPDVTL_LUA service with create, update and
 * delete-by-QuyetDinhId, using a form DTO carrying two data types.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.Utils.Email;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface ISPDVTL : IGenericService<D_DULIEU_BANGGIA_SPDVTL_LUA, int>
    {
        /// <summary>
        /// Create returns a Task and must be awaited, while Update returns an int synchronously.
        /// </summary>
        Task Create(BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> model, int userId);
        int Update(int id, BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
    }
}
