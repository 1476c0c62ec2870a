/*
 * Service contract for C_LOAI_VAT_LIEU_XD entities keyed by int, adding two asynchronous lookups
 * that take a nullable id and return a string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia
{
    public interface IDMVatTuVatLieuXDService : IGenericService<C_LOAI_VAT_LIEU_XD, int>
    {
        Task<string> GetTenLoaiVatLieuCha(int? id);
        Task<string> GetTenVatLieuCha(int? id);
    }
}
