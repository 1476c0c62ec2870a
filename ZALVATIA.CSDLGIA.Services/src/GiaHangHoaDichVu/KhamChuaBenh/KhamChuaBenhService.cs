/*
 * Service for int-keyed D_BANGGIA_QUYETDINH entities, built on GenericService and an injected
 * repository. Its own methods make no repository calls, and only the create method returns a
 * value.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.KhamChuaBenh
{
    public class KhamChuaBenhService : GenericService<D_BANGGIA_QUYETDINH, int>, IKhamChuaBenhService
    {
        /// <summary>
        /// The repository is handed straight to the base constructor; this class keeps no state of
        /// its own.
        /// </summary>
        public KhamChuaBenhService(IRepository<int> repository) : base(repository)
        {
        }

        public int CreateKhamChuaBenh(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int userId)
        {
            // A null ListBangGia throws NullReferenceException here.
            foreach (var bang in model.ListBangGia)
            {
               
            }
            // Always 1, whatever ListBangGia holds, even when it is empty.
            return 1;
        }

        public void UpdateKhamChuaBenh()
        {
            
        }

        public void DeleteKhamChuaBenh()
        {

        }

        public void GetAllKhamChuaBenh()
        {

        }

        public void GetKhamChuaBenhById()
        {

        }



    }
}
