/*
 * Serves a Web API, behind CustomAuthorize, for the publication settings of service types
 * (C_LOAI_DICHVU) grouped under price classifications (C_PHAN_LOAI_GIA). Each service type stores
 * a state code in TRANG_THAI_CAU_HINH, which the list endpoints turn into a label. Setting that
 * state to 1 also publishes the matching price tables through the BangGiaQuyetDinh service, and
 * delete resets the state to 0. Writes go through Repository and are stamped with
 * CurrentUser.UserId.
 */
using System;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Repository;
using System.Data.Entity;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class CauHinhCongKhaiController : BaseController
    {
        private readonly ICauHinhCongKhaiService _cauHinhCongKhai;
        private readonly IBangGiaQuyetDinhService _BangGiaQuyetDinhService;
        public CauHinhCongKhaiController(ICauHinhCongKhaiService cauHinhCongKhai, IBangGiaQuyetDinhService BangGiaQuyetDinhService)
        {
            _cauHinhCongKhai = cauHinhCongKhai;
            _BangGiaQuyetDinhService = BangGiaQuyetDinhService;
        }

        [HttpPost]
        public async Task<PagingResult<CauHinhCongKhaiDTO>> GetAllCauHinhCongKhai(PagingParams pagingParams)
        {
            // The paged query only returns classifications with this code, whatever filters the
            // client sends in pagingParams.
            var maPhanLoai = "HHDVNNDG";
            var result = await _cauHinhCongKhai.GetPagedAsync<CauHinhCongKhaiDTO>(pagingParams.ToDtoPagingParams<C_PHAN_LOAI_GIA, 
                                                                    CauHinhCongKhaiDTO>(x => x.MA_PHAN_LOAI_GIA == maPhanLoai));
            // Each page item costs one more count query, awaited in turn.
            foreach(var item in result.Items)
            {
                int dichVuId = await CountDirectChildren(item.MA_PHAN_LOAI_GIA);
                item.HangHoaDichVuCon = dichVuId; 
            }
            return result;
        }
        private async Task<int> CountDirectChildren (string MA_PHAN_LOAI_GIA)
        {

            // The null check means a null code counts nothing, so such an item gets 0 children.
            var result = await Repository.CountAsync<C_LOAI_DICHVU>(x => x.MA_PHAN_LOAI_GIA != null && x.MA_PHAN_LOAI_GIA == MA_PHAN_LOAI_GIA);

            return result;
        }

        [HttpGet]
        public async Task<IList<CauHinhCongKhaiDTO>> GetAllDichVuByMaPhanLoaiGiaId(string id = null)
        {
            var result = new List<CauHinhCongKhaiDTO>();
            result = await _cauHinhCongKhai.Filter<C_LOAI_DICHVU, CauHinhCongKhaiDTO>(x => x.MA_PHAN_LOAI_GIA == id).ToListAsync();
            foreach (var item in result)
            { 
                // CAP is set to 1 on every returned row.
                item.CAP = 1;
                // Rows with no stored state keep their label unset.
                if(item.TRANG_THAI_CAU_HINH != null)
                {
                    item.TEN_TRANG_THAI_CAU_HINH = GetTenTrangThaiCauHinh(item.TRANG_THAI_CAU_HINH);
                } 
            }
            return result;
        }

        /// <summary>
        /// Codes 0, 1 and 2 each map to a label. Any other value falls through the separate checks
        /// and returns the empty string.
        /// </summary>
        private string GetTenTrangThaiCauHinh(int? TrangThaiId)
        {
            string ten = "";
            if (TrangThaiId == 0)
            {
                ten = "Chưa cấu hình";
            }
            if (TrangThaiId == 1)
            {
                ten = "Tự động";
            }
            if (TrangThaiId == 2)
            {
                ten = "Thủ công";
            }
            return ten;
        }

        [HttpPut]
        public async Task UpdateCauHinhCongKhai (string id, CauHinhCongKhaiDTO dataCauHinh)
        {
            // If no service type has this ID, the call does nothing and reports no error.
            var loaiDichVu = await Repository.FindAsync<C_LOAI_DICHVU>(x => x.ID == id);
            if (loaiDichVu != null)
            {
                loaiDichVu.TRANG_THAI_CAU_HINH = dataCauHinh.TRANG_THAI_CAU_HINH;
                // The new state is saved before any price table is touched.
                await Repository.UpdateAsync<C_LOAI_DICHVU>(CurrentUser.UserId, loaiDichVu);
                // Only state 1 starts publishing. States 0 and 2 are just stored.
                if(dataCauHinh.TRANG_THAI_CAU_HINH == 1)
                {
                    // Selects this service type's price tables that have TRANG_THAI 1 and are not
                    // yet public, for example three such tables lead to three
                    // UpdateBangGiaCongKhai calls.
                    var listBangGia = await _BangGiaQuyetDinhService.Filter<BangGiaQuyetDinhDTO>(x => x.LOAI_DICH_VU == id && x.TRANG_THAI == 1 && x.TrangThaiCongKhai == false).ToListAsync();
                    var updateListBangGia = new List<Task<BangGiaQuyetDinhDTO>>();
                    if (listBangGia != null) {
                        foreach (var dt in listBangGia) {
                            updateListBangGia.Add(_BangGiaQuyetDinhService.UpdateBangGiaCongKhai(dt));
                        }
                        // All updates are started first and then awaited together, so they run at
                        // the same time. WhenAll rethrows if any of them fails.
                        await Task.WhenAll(updateListBangGia);
                    }
                }
            }
        }
        [HttpDelete]
        public async Task<int> DeleteCauHinhCongKhai(string id)
        {
            int result = 0;
            // The row is not removed: its state goes back to 0 and the method returns 1, or 0 if
            // the ID is unknown.
            var loaiDichVu = await Repository.FindAsync<C_LOAI_DICHVU>(x => x.ID == id);
            if (loaiDichVu != null)
            {
                loaiDichVu.TRANG_THAI_CAU_HINH = 0;
                await Repository.UpdateAsync<C_LOAI_DICHVU>(CurrentUser.UserId, loaiDichVu);
                result = 1;
            }
            return result;
        }

        [HttpGet]
        public async Task<CauHinhCongKhaiDTO> GetCauHinhCongKhaiDichVu(string id)
        {
            // Returns the first match, or null if none exists.
            return await _cauHinhCongKhai.Filter<C_LOAI_DICHVU, CauHinhCongKhaiDTO>(x => x.Id == id).FirstOrDefaultAsync();
        }

       [HttpGet]
        public async Task<List<CauHinhCongKhaiDTOSelectString>> GetListPhanLoaiGia()
        {
            // Only classifications with TRANG_THAI 1 are listed.
            return await _cauHinhCongKhai.Filter<C_PHAN_LOAI_GIA, CauHinhCongKhaiDTOSelectString>(x => x.TRANG_THAI == 1).ToListAsync();
        }

        [HttpGet]
        public async Task<List<CauHinhCongKhaiDTOSelectString>> GetListBangGiaByPhanLoai(string maPhanLoai)
        {
            // Lists only the active service types (TRANG_THAI 1) under the given classification
            // code.
            return await _cauHinhCongKhai.Filter<C_LOAI_DICHVU, CauHinhCongKhaiDTOSelectString>(x => x.MA_PHAN_LOAI_GIA == maPhanLoai && x.TRANG_THAI == 1).ToListAsync();
        }
       [HttpPut]
        public async Task<int> UpdateCongKhai(List<BangGiaQuyetDinhDTO> listBangGia)
        {
            try{
                var result = 0;
                // This same flag value, 1, is passed with every table to UpdateCongKhaiDuieu.
                var checkCongKhai = 1;
                // An empty list returns 0 without calling the service. A non-empty list returns 1
                // once every update has finished.
                if (listBangGia.Count > 0)
                {
                    var updateListBangGia = new List<Task<BangGiaQuyetDinhDTO>>();
                    foreach(var item in listBangGia)
                    {
                        updateListBangGia.Add(_BangGiaQuyetDinhService.UpdateCongKhaiDuieu(item,checkCongKhai));
                    }
                    await Task.WhenAll(updateListBangGia);
                    result = 1;
                }
                return result;
            }
            catch ( Exception ex)
            { 
                var saa = ex.InnerException;
                // Any failure, including a null list, surfaces as a NullReferenceException with a
                // fixed message, and the original exception is not attached to it.
                throw new NullReferenceException("Không thể công khai bảng giá");
            }
        }
    }
}
