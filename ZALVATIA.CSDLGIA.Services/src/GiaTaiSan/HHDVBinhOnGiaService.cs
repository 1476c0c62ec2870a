/*
 * Stores, replaces and removes a price table decision together with its attached file, its price
 * rows, a history entry and a system notice. Creation saves the decision header first, then copies
 * its key into every dependent row before a second save. Update maps the form onto the stored
 * header, reconciles the file, swaps all price rows and the notice for new ones, and saves once.
 * Deletion removes dependent rows before the header. Create and update use the CSDLGIA2Entities
 * context handed out by the inherited _repository, and AutoMapper turns the form DTOs into
 * entities.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaTaiSan
{
    /// <summary>
    /// Built on GenericService over D_DULIEU_BANGGIA_HHDV with int keys; the methods below act on a
    /// whole decision and its rows rather than on one row.
    /// </summary>
    public class HHDVBinhOnGiaService : GenericService<D_DULIEU_BANGGIA_HHDV, int>, IHHDVBinhOnGiaService
    {
        /// <summary>
        /// All data access below goes through this repository, reached as _repository.
        /// </summary>
        public HHDVBinhOnGiaService(IRepository<int> repository) : base(repository)
        {

        }

        /// <summary>
        /// Saves a new decision and all its dependents for userId. The caller's model is changed in
        /// place: its area code, creation time and creator are filled before mapping, and each
        /// price item gets the new decision's key.
        /// </summary>
        public async Task CreateHHDVBinhOnGia(BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> model, int userId)
        {
            try
            {
                // The area code comes from the DiaBanTrienKhai app setting, not from the form; a
                // missing key yields null.
                model.MA_DIA_BAN = (ConfigurationManager.AppSettings["DiaBanTrienKhai"]);
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                // Only status 1 stamps a send time; any other status leaves NGAY_GUI as the form
                // sent it.
                if (model.TRANG_THAI == 1)
                {
                    model.NGAY_GUI = DateTime.Now;
                }
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var bangGiaQuyetDinh = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                // The service type's name is read here for the notice text below, so a
                // C_LOAI_DICHVU row with the form's LOAI_DICH_VU id is expected to exist.
                var LOAI_DICHVU = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                context.Set<D_BANGGIA_QUYETDINH>().Add(bangGiaQuyetDinh);
                // The header is committed by itself before its dependents, which all copy the
                // BANGGIA_QUYETDINH_ID read after this save; a failure in the later save leaves
                // this header stored without them.
                context.SaveChanges();
                // A file row is added only when the form carries file content, and that text is
                // stored as its ASCII bytes, one byte per character.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var _model = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(_model);
                }

                // Items are filled before the mapping below so the entities carry these values; a
                // null LOAI_HANGHOA_ID is taken from the MA_LOAI_HANG_HOA of the C_HANG_HOA_DK_KK
                // row matching HANG_HOA_ID.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                    if (item.LOAI_HANGHOA_ID == null)
                        item.LOAI_HANGHOA_ID = _repository.Find<C_HANG_HOA_DK_KK>(x => x.ID == item.HANG_HOA_ID).MA_LOAI_HANG_HOA;
                }

                var listBangGiaQuyetDinh = Mapper.Map<D_DULIEU_BANGGIA_HHDV[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDV>().AddRange(listBangGiaQuyetDinh);

                // The history entry shares the header's creation timestamp; without a decision
                // number its text is just the fixed prefix.
                var historyModel = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,

                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,

                    NOI_DUNG = "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? (model.SO_QUYET_DINH) : ""),
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(historyModel);
                try
                {
                    // The notice joins the service type name, an optional validity range, the
                    // decision number and the creation date, each date written as unpadded day,
                    // month and year numbers. For example, a start date on day 5 of month 3 adds "
                    // áp dụng từ ngày 5 tháng 3 năm " and then the year. A missing HIEU_LUC_TU or
                    // HIEU_LUC_DEN drops its part, and a missing decision number leaves " được ban
                    // hành " directly before the date.
                    var thongbao = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + LOAI_DICHVU
                        + (model.HIEU_LUC_TU != null ? (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString()
                        + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString()
                        + " năm " + model.HIEU_LUC_TU.Value.Year.ToString()) : "")
                        + (model.HIEU_LUC_DEN != null ? (" đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString()
                        + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString()
                        + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString()) : "")

                        + " được ban hành " + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "")
                        + " ngày " + model.NGAY_TAO.Value.Day.ToString()
                        + " Tháng " + model.NGAY_TAO.Value.Month.ToString()
                        + " năm " + model.NGAY_TAO.Value.Year.ToString(),
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(thongbao);
                }
                catch (Exception e)
                {
                    throw e;
                }

                try
                {
                    // This second save commits the file, price rows, history and notice together;
                    // every exception from it reaches the caller.
                    context.SaveChanges();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
                {
                    foreach (var validationErrors in dbEx.EntityValidationErrors)
                    {
                        foreach (var validationError in validationErrors.ValidationErrors)
                        {
                        }
                    }

                    throw;
                }
                catch (System.Data.Entity.Infrastructure.DbUpdateException)
                {
                    throw;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Overwrites decision id with the form and returns id. Unlike creation, it sets no area
        /// code, creation time or creator on the model, so the notice reads model.NGAY_TAO as the
        /// caller supplied it, and that value must not be null.
        /// </summary>
        public int UpdateHHDVBinhOnGia(int id, BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                // Loading through the context lets the mapping below copy the form onto this
                // loaded instance instead of creating a new header.
                var bangGiaQuyetDinh = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                if (model.TRANG_THAI == 1)
                {
                    model.NGAY_GUI = DateTime.Now;
                }
                Mapper.Map(model, bangGiaQuyetDinh);

                _repository.Update(bangGiaQuyetDinh);

                // When a file row exists, FILE_CHANGED is not true and DATA_FILE has content, the
                // stored file is kept unchanged.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    // With an existing file, FILE_CHANGED swaps it for the new content; an empty
                    // DATA_FILE then removes every file row for the decision.
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);

                        var _model = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                        };
                        context.Set<D_BANGGIA_FILE>().Add(_model);
                    }

                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else if (string.IsNullOrEmpty(model.DATA_FILE) == false)
                {
                    // With no stored file, any non-empty DATA_FILE becomes the first file row,
                    // whatever FILE_CHANGED says.
                    var _model = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(_model);
                }

                // Price rows are replaced wholesale: every stored row of the decision is deleted
                // and the form's list re-added, so rows left out of the form are gone after
                // saving.
                _repository.Delete<D_DULIEU_BANGGIA_HHDV>(x => x.BANGGIA_QUYETDINH_ID == id);

                // Each item gets a fresh creation time and this user; unlike creation, a null
                // LOAI_HANGHOA_ID is not looked up.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var listBangGiaQuyetDinh = Mapper.Map<D_DULIEU_BANGGIA_HHDV[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDV>().AddRange(listBangGiaQuyetDinh);

                var historyModel = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,

                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,

                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? (model.SO_QUYET_DINH) : ""),
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(historyModel);

                var LOAI_DICHVU = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                // The decision's earlier notices are deleted and a new one is built from the
                // updated form, so its text matches the new dates and number.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                try
                {
                    var thongbao = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + LOAI_DICHVU
                        + (model.HIEU_LUC_TU != null ? (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString()
                        + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString()
                        + " năm " + model.HIEU_LUC_TU.Value.Year.ToString()) : "")
                        + (model.HIEU_LUC_DEN != null ? (" đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString()
                        + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString()
                        + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString()) : "")

                        + " được ban hành " + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "")
                        + " ngày " + model.NGAY_TAO.Value.Day.ToString()
                        + " Tháng " + model.NGAY_TAO.Value.Month.ToString()
                        + " năm " + model.NGAY_TAO.Value.Year.ToString(),
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(thongbao);
                }
                catch (Exception e)
                {
                    throw e;
                }

                // This single save commits the new file, price rows, history and notice added to
                // the context above.
                context.SaveChanges();
                return id;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Removes the decision's files, history entries and price rows before the header itself,
        /// and only then saves.
        /// </summary>
        public void DeleteByQuyetDinhId(int id, int userId)
        {
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_HHDV>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);

            _repository.SaveChanges();
        }
    }
}
