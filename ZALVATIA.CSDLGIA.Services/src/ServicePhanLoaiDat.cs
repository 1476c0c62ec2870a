/*
 * Fills LOAI_KHUNG_GIA on each PhanLoaiDatDTO from the matching C_CAUHINH_LOAIDAT row, found by
 * LOAI_DAT_ID.
 */
using System.Collections.Generic;
using System.Linq;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServicePhanLoaiDat : GenericService<C_PHAN_LOAI_DAT_KG, int>,IServicePhanLoaiDat
    {
        public ServicePhanLoaiDat(IRepository<int> repository)
            : base(repository)
        {
        }
        /// <summary>
        /// Hàm GetAllCauHinhLoaiDat: Lấy loại khung giá từ bảng cấu hình loại đất
        /// </summary>
        /// <returns>IList of PhanLoaiDatDTO</returns>
        public IList<PhanLoaiDatDTO> GetAllCauHinhLoaiDat(List<PhanLoaiDatDTO> list)
        {
            // q is built once, and each item runs its own lookup against it.
            var q = _repository.Filter<C_CAUHINH_LOAIDAT>();

            foreach (var item in list)
            {
                // If several rows share a LOAI_DAT_ID, the first one returned wins. Items with no
                // match keep their existing LOAI_KHUNG_GIA.
                var entity = q.Where(x => x.LOAI_DAT_ID == item.LOAI_DAT_ID).FirstOrDefault();
                if (entity != null)
                {
                    item.LOAI_KHUNG_GIA = entity.LOAI_KHUNG_GIA;
                }
            }
            // The caller's list is changed in place and returned as the same instance.
            return list;
        }
    }
}
