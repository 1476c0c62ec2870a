/*
 * Extends the generic CH_BANG_GIA service with create and update operations. All four return Task,
 * so callers must await them before relying on the saved state.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.Utils.Service.Base;
using System.Linq.Dynamic;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceCHBangGia : IGenericService<CH_BANG_GIA, int>
    {
        Task CreateCHBangGia(int userId, CHBangGiaDTO model);

        Task UpdateFormCot(int userId, CHBangGiaDTO model);

        Task UpdateTrangThai(int id);

        Task UpdateDuLieuHang(int id, int userId, CHBangGiaDTO model);
    }
}
