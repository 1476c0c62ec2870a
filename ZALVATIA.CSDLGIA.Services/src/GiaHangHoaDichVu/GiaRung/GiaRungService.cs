/*
 * Provides the GiaRung operations for D_BANGGIA_QUYETDINH records with int keys, inheriting from
 * GenericService and exposed through IGiaRungService.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service;
using ZALVATIA.Utils.Service.Implementation;
namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.GiaRung
{
    public class GiaRungService : GenericService<D_BANGGIA_QUYETDINH, int>, IGiaRungService
    {
        /// <summary>
        /// Passes the injected int-keyed repository straight to the base class.
        /// </summary>
        public GiaRungService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// A null ListBangGia throws NullReferenceException at the foreach, and any other list,
        /// empty included, yields 1.
        /// </summary>
        public int CreateGiaRung(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int userId)
        {
            foreach (var item in model.ListBangGia)
            {

            }
            return 1;
        }

        public void UpdateGiaRung()
        {
        }
        public void DeleteGiaRung()
        {
        }

        public void GetAllGiaRung()
        { }
        public void GetGiaRungById()
        { }
    }
}
