/*
 * Service contract for D_DULIEU_BANGGIA_HHDVKHAC entities keyed by int, adding to IGenericService
 * write operations that each take the acting user's id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.HHDVCTQLG
{
    public interface IServiceHHDVCTQLG : IGenericService<D_DULIEU_BANGGIA_HHDVKHAC, int>
    {
        /// <summary>
        /// The only asynchronous member here; update and delete return void.
        /// </summary>
        Task CreateHHDVCTQLG(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId);
        void UpdateHHDVCTQLG(int id, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
        void GetAllHHDVCTQLG();
        void GetHHDVCTQLGById();
    }
}
