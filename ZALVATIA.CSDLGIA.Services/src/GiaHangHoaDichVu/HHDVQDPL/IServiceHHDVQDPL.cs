/*
 * Service contract sharing its entity type, D_DULIEU_BANGGIA_HHDVKHAC, with IServiceHHDVCTQLG, but
 * whose create and update take forms of HHDVQDPLDTO.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.HHDVQDPL
{
    public interface IServiceHHDVQDPL : IGenericService<D_DULIEU_BANGGIA_HHDVKHAC, int>
    {
        /// <summary>
        /// Asynchronous, while update and delete are synchronous.
        /// </summary>
        Task CreateHHDVQDPL(BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> model, int userId);
        void UpdateHHDVQDPL(int id, BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
        void GetAllHHDVQDPL();
        void GetHHDVQDPLById();
    }
}
