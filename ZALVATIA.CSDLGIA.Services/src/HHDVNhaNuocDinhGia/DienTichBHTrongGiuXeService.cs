/*
 * Saves and reads price-table decisions whose price rows come in two kinds, split by
 * LOAI_BANG_GIA: 1 goes to D_DULIEU_BANGGIA_DTBH and 2 goes to D_DULIEU_BANGGIA_TGX. Create maps
 * the form to a new decision and saves it first, so its ID can be stamped on the attached file,
 * the price rows, a history entry and a system notice, which a second save writes. Update overlays
 * the form on an existing decision, replaces its price rows and notice, handles the attached file
 * and appends a history entry. GetDuLieuBangGia reads back one kind of row by decision ID and tags
 * each row with the same LOAI_BANG_GIA value the writers split on.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia
{
    /// <summary>
    /// The base is typed on the DTBH entity with an int key, but the methods here also write the
    /// decision, file, TGX, history and notice sets directly through the context taken from
    /// _repository.
    /// </summary>
    public class DienTichBHTrongGiuXeService : GenericService<D_DULIEU_BANGGIA_DTBH, int>, IDienTichBHTrongGiuXeService
    {
        public DienTichBHTrongGiuXeService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Stamps the creation time and user on the form before mapping, so both the decision and
        /// the notice built later carry them.
        /// </summary>
        public async Task CreateDienTichBHTrongGiuXe(BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                // With isCapNhat 1 the form describes an existing decision, but a new one is
                // inserted. Resetting the ID to 0 keeps the mapped entity from carrying the old
                // key. When LOAI_QUYET_DINH is 0, QUYETDINH_TTBS is also cleared. For example, a
                // form with ID 15 and LOAI_QUYET_DINH 0 is inserted with ID 0 and a null
                // QUYETDINH_TTBS.
                if (model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                    if (model.LOAI_QUYET_DINH == 0)
                        model.QUYETDINH_TTBS = null;
                }

                var quyetdinh = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                // The form's TRANG_THAI controls publication only when the service type has
                // TRANG_THAI_CAU_HINH at 1. For example, configuration 1 with TRANG_THAI 1 gives
                // true, configuration 1 with TRANG_THAI 2 gives false, and configuration 0 always
                // gives false.
                var loaidv = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                if (loaidv.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1) quyetdinh.TRANG_THAI_CONG_KHAI = true;
                    else quyetdinh.TRANG_THAI_CONG_KHAI = false;
                }
                else
                {
                    quyetdinh.TRANG_THAI_CONG_KHAI = false;
                }
                context.Set<D_BANGGIA_QUYETDINH>().Add(quyetdinh);
                // This save must come before the child rows, because BANGGIA_QUYETDINH_ID is read
                // from the saved entity to link the file, price rows, history and notice.
                context.SaveChanges();
                // A file is attached only when DATA_FILE has content. The string itself is stored
                // as ASCII bytes.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }
                // The DTO items are stamped before mapping so the mapped entities inherit the
                // decision ID, date and user. Rows whose LOAI_BANG_GIA is neither 1 nor 2 are not
                // saved to either table.
                foreach(var x in model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 1))
                {
                    x.BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID;
                    x.NGAY_TAO = DateTime.Now;
                    x.NGUOI_TAO = userId;
                }
                var dtbh = Mapper.Map<D_DULIEU_BANGGIA_DTBH[]> (model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 1).ToArray());
                context.Set<D_DULIEU_BANGGIA_DTBH>().AddRange(dtbh);
                foreach (var x in model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 2))
                {
                    x.BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID;
                    x.NGAY_TAO = DateTime.Now;
                    x.NGUOI_TAO = userId;
                }
                var tgx = Mapper.Map<D_DULIEU_BANGGIA_TGX[]>(model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 2).ToArray());
                context.Set<D_DULIEU_BANGGIA_TGX>().AddRange(tgx);

                // The history text depends on isCapNhat. At 0 it records a new decision. Any other
                // value records a price update naming SO_QUYETDINH_TTBS and SO_QUYET_DINH, phrased
                // as replacement unless LOAI_QUYET_DINH is 1, which is phrased as a supplement. A
                // null number becomes an empty string.
                var hi = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH: "") : 
                        model.LOAI_QUYET_DINH != 1 ? 
                        "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS: "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH: "") :
                        "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS: "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH: "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hi);
                // The notice text is built from the service type name, then the optional validity
                // start and end as day, month and year, then the decision number if present, then
                // the creation date. If only HIEU_LUC_TU is set, the end-date part is left out.
                // NGAY_TAO.Value has a value here because it was set at the start of the method.
                var tb = new C_THONGBAO_HETHONG();
                tb.BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID;
                tb.NGUOI_TAO = model.NGUOI_TAO;
                tb.NGAY_TAO = model.NGAY_TAO;
                tb.NOI_DUNG = "Bảng "+ loaidv.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") +
                    (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "")
                    + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") 
                    + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString();
                context.Set<C_THONGBAO_HETHONG>().Add(tb);

                // Second save writes the file, price rows, history and notice together; if it
                // throws, the caller's transaction rolls back the decision from the first save.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                // Any failure reaches callers as one generic Exception with a fixed user-facing
                // message, and the original exception is not attached as its inner exception.
                var err = ex.InnerException;
                throw new Exception("Đã xảy ra sự cố, vui lòng thử lại.");
            }
        }

        /// <summary>
        /// Loads the decision by id and overlays the form onto that same tracked entity with
        /// Mapper.Map(model, quyetdinh). Publication follows the same TRANG_THAI_CAU_HINH rule as
        /// Create. NGAY_TAO and NGUOI_TAO are not stamped here, so the notice takes them from the
        /// form as sent.
        /// </summary>
        public async Task UpdateDienTichBHTrongGiuXe(int id, BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var quyetdinh = context.D_BANGGIA_QUYETDINH.FirstOrDefault(x => x.BANGGIA_QUYETDINH_ID == id);
                Mapper.Map(model, quyetdinh);
                var loaidv = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                if (loaidv.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1) quyetdinh.TRANG_THAI_CONG_KHAI = true;
                    else quyetdinh.TRANG_THAI_CONG_KHAI = false;
                }
                else
                {
                    quyetdinh.TRANG_THAI_CONG_KHAI = false;
                }
                _repository.Update(quyetdinh);
                // Existing file: a new one replaces it when FILE_CHANGED is true and DATA_FILE has
                // content, and it is
                // removed when DATA_FILE is empty. No file yet: one is added only when DATA_FILE
                // has content.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if(model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        var file = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                        };
                        context.Set<D_BANGGIA_FILE>().Add(file);
                    }
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else if(!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }
                // Price rows are replaced wholesale. All existing rows of each kind for the
                // decision are deleted, then the form's rows are re-added with a fresh date and
                // user. For example, a form with three type-1 rows and no type-2 rows leaves the
                // decision with three DTBH rows and no TGX rows.
                await _repository.DeleteAsync<D_DULIEU_BANGGIA_DTBH>(x => x.BANGGIA_QUYETDINH_ID==id);
                foreach (var x in model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 1))
                {
                    x.BANGGIA_QUYETDINH_ID = id;
                    x.NGAY_TAO = DateTime.Now;
                    x.NGUOI_TAO = userId;
                }
                var dtbh = Mapper.Map<D_DULIEU_BANGGIA_DTBH[]>(model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 1).ToArray());
                context.Set<D_DULIEU_BANGGIA_DTBH>().AddRange(dtbh);

                await _repository.DeleteAsync<D_DULIEU_BANGGIA_TGX>(x => x.BANGGIA_QUYETDINH_ID == id);
                foreach (var x in model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 2))
                {
                    x.BANGGIA_QUYETDINH_ID = id;
                    x.NGAY_TAO = DateTime.Now;
                    x.NGUOI_TAO = userId;
                }
                var tgx = Mapper.Map<D_DULIEU_BANGGIA_TGX[]>(model.ListBangGia.Where(x => x.LOAI_BANG_GIA == 2).ToArray());
                context.Set<D_DULIEU_BANGGIA_TGX>().AddRange(tgx);

                // Each update appends a new history row with the current time instead of editing
                // earlier entries.
                var hi = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hi);

                // Old notices for the decision are deleted, and a new one is built with the same
                // text pattern as Create, so the notice reflects the updated validity dates and
                // decision number.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                var tb = new C_THONGBAO_HETHONG();
                tb.BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID;
                tb.NGUOI_TAO = model.NGUOI_TAO;
                tb.NGAY_TAO = model.NGAY_TAO;
                tb.NOI_DUNG = "Bảng " + loaidv.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") +
                    (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "")
                    + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "")
                    + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString();
                context.Set<C_THONGBAO_HETHONG>().Add(tb);
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                var err = ex.InnerException;
                throw new Exception("Đã xảy ra sự cố, vui lòng thử lại.");
            }
        }

        /// <summary>
        /// Rows of either kind map to the same DTO type. A loaiBangGia other than 1 or 2 matches
        /// neither branch and returns an empty list.
        /// </summary>
        public async Task<List<DienTichBHTrongGiuXeDTO>> GetDuLieuBangGia(int idBangGia, int loaiBangGia)
        {
            List<DienTichBHTrongGiuXeDTO> model = new List<DienTichBHTrongGiuXeDTO>();
            if (loaiBangGia == 1)
            {
                var dienTichBH = await _repository.Filter<D_DULIEU_BANGGIA_DTBH>(x => x.BANGGIA_QUYETDINH_ID == idBangGia).ToListAsync();
                model = Mapper.Map<DienTichBHTrongGiuXeDTO[]>(dienTichBH.ToArray()).ToList();
            }
            if (loaiBangGia == 2)
            {
                var tangGianXe = await _repository.Filter<D_DULIEU_BANGGIA_TGX>(x => x.BANGGIA_QUYETDINH_ID == idBangGia).ToListAsync();
                model = Mapper.Map<DienTichBHTrongGiuXeDTO[]>(tangGianXe.ToArray()).ToList();
            }
            // The type is written back onto each DTO because the stored rows are split by table,
            // not by a column. This lets a list returned here be sent again to Create or Update
            // and land in the same table.
            foreach (var x in model)
            {
                x.LOAI_BANG_GIA = loaiBangGia;
            }
            return model;
        }
    }
}
