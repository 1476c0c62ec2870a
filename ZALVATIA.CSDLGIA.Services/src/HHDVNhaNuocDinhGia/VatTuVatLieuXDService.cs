/*
 * Writes construction-material price tables and their decision records to the database through an
 * Entity Framework context taken from the repository. Create and update both save a decision
 * header, an optional attached file, the price rows, a history entry and a system notice built
 * from the table's effective dates and decision number. The publish method instead links a new
 * decision to earlier decisions and sets those decisions' status to 2. Each method saves the
 * header first so its generated ID can be stamped on dependent rows, then saves the rest with a
 * second SaveChanges. Any exception is replaced by one carrying a generic Vietnamese message.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia
{
    /// <summary>
    /// Generic service over D_DULIEU_BANGGIA_VLXD keyed by int. All three methods work on the
    /// single context obtained from the injected repository, mixing direct context calls with
    /// repository helpers.
    /// </summary>
    public class VatTuVatLieuXDService : GenericService<D_DULIEU_BANGGIA_VLXD, int>, IVatTuVatLieuXDService
    {
        public VatTuVatLieuXDService(IRepository<int> repository) : base(repository) { }

        /// <summary>
        /// Inserts a new decision with its price rows. userId and the current time are written into
        /// the model before mapping, so the header, the rows and the notice share the same creator
        /// and timestamp.
        /// </summary>
        public async Task CreateVatTuVatLieuXD(BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model,
            int userId)
        {
            try
            {
                CSDLGIA2Entities dbContext = this._repository.GetDbContext<CSDLGIA2Entities>();
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;

                // The service type is looked up by LOAI_DICH_VU here because its TEN_LOAI_DICHVU
                // is needed for the notice text.
                var dataLoaiDichVu = await this._repository.FindAsync<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);

                // With isCapNhat equal to 1 the form derives a new decision from an existing one.
                // Clearing BANGGIA_QUYETDINH_ID means the mapped header carries no existing key,
                // and for LOAI_QUYET_DINH 0 the QUYETDINH_TTBS reference is cleared as well.
                if(model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                    if(model.LOAI_QUYET_DINH == 0)
                    {
                        model.QUYETDINH_TTBS = null;
                    }
                }
                var modelBangGia = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                dbContext.D_BANGGIA_QUYETDINH.Add(modelBangGia);
                // This first save assigns the generated BANGGIA_QUYETDINH_ID, which the file,
                // price rows, history and announcement below all reference. A later failure
                // leaves it uncommitted, as the caller's transaction is then rolled back.
                dbContext.SaveChanges();

                // The file body arrives as a string and is stored as ASCII bytes. When DATA_FILE
                // is null or empty, no file row is written.
                if(!string.IsNullOrEmpty(model.DATA_FILE)) {
                    D_BANGGIA_FILE fileModel = new D_BANGGIA_FILE
                     {
                         BANGGIA_QUYETDINH_ID = modelBangGia.BANGGIA_QUYETDINH_ID,
                         TEN_FILE = model.TEN_FILE,
                         DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                     };
                    dbContext.D_BANGGIA_FILE.Add(fileModel);
                }
                // Each DTO row is stamped with the new header ID, time and user before mapping, so
                // the mapped entity rows carry them.
                foreach(var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = modelBangGia.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }
                var data = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_VLXD[]>(model.ListBangGia.ToArray());
                dbContext.D_DULIEU_BANGGIA_VLXD.AddRange(data);


                // The history text has three cases. isCapNhat 0 reads as a newly added decision.
                // Any other value reports SO_QUYETDINH_TTBS as supplemented when LOAI_QUYET_DINH
                // is 1, and as replaced otherwise. Null decision numbers become empty text.
                HI_BANGGIA_QUYETDINH modelHistory = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = modelBangGia.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") :
                                                    (model.LOAI_QUYET_DINH != 1 ? "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                                                     : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : ""))
                };
                dbContext.HI_BANGGIA_QUYETDINH.Add(modelHistory);

                // The effective-from and effective-to phrases are each omitted when their date is
                // null. Dates are written as plain day, month and year numbers without zero
                // padding, and the issue date comes from NGAY_TAO.
                C_THONGBAO_HETHONG modelNoti = new C_THONGBAO_HETHONG
                {
                    BANGGIA_QUYETDINH_ID = modelBangGia.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + dataLoaiDichVu.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year   : "") + (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "")
                                + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                };
                dbContext.Set<C_THONGBAO_HETHONG>().Add(modelNoti);
                // This second save writes the file, price rows, history and notice together.
                dbContext.SaveChanges();
                dbContext = null;
                modelBangGia = null;
            }
            catch (Exception ex)
            {
                // Callers receive only the generic message; the original exception is not
                // attached.
                var inner = ex.InnerException;
                throw new NullReferenceException("Đã xảy ra sự cố. Vui lòng thử lại.");
            }
        }

        /// <summary>
        /// Loads the existing header by idBangGia, maps the form onto it, then reconciles the file
        /// and price rows and regenerates the notice.
        /// </summary>
        public async Task UpdateVatTuVatLieuXD(int idBangGia, BangGiaQuyetDinhFormDTO<DMVatTuVatLieuDTO> model,
            int userId)
        {
            try
            {
                CSDLGIA2Entities dbContext = this._repository.GetDbContext<CSDLGIA2Entities>();
                var modelBangGia = dbContext.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == idBangGia).FirstOrDefault();
                AutoMapper.Mapper.Map(model, modelBangGia);
                this._repository.Update<D_BANGGIA_QUYETDINH>(modelBangGia);
                // The file has four outcomes. An existing file with FILE_CHANGED true and new data
                // is replaced. An existing file with empty DATA_FILE is deleted. An existing file
                // with data but no change flag is kept. With no existing file, non-empty data is
                // added.
                if(dbContext.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == idBangGia).Count() > 0)
                {
                    if(model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == idBangGia);
                        D_BANGGIA_FILE fileModel = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = idBangGia,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        dbContext.D_BANGGIA_FILE.Add(fileModel);
                    }
                    if(string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == idBangGia);
                    }
                }
                else if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE fileModel = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = idBangGia,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    dbContext.D_BANGGIA_FILE.Add(fileModel);
                }

                // AddOrUpdate matches rows by primary key, so rows with existing keys are updated
                // and the rest inserted. Stored rows missing from ListBangGia are left untouched.
                var data = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_VLXD[]>(model.ListBangGia.ToArray());
                dbContext.D_DULIEU_BANGGIA_VLXD.AddOrUpdate(data);

                // Saves the header, file and row changes before the history entry and notice are
                // built.
                dbContext.SaveChanges();
                var ngayCapNhat = DateTime.Now;
                HI_BANGGIA_QUYETDINH modelHistory = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = modelBangGia.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = ngayCapNhat,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                dbContext.HI_BANGGIA_QUYETDINH.Add(modelHistory);
                var dataLoaiDV = await this._repository.FindAsync<C_LOAI_DICHVU>( x => x.ID == model.LOAI_DICH_VU);

                // Existing notices for this decision are deleted so that only the regenerated one
                // remains. NGAY_TAO falls back to the update time when the form has none, which
                // keeps the .Value reads below from failing on null.
                this._repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == idBangGia);
                model.NGAY_TAO = model.NGAY_TAO ?? ngayCapNhat;

                C_THONGBAO_HETHONG modelNoti = new C_THONGBAO_HETHONG
                {
                    BANGGIA_QUYETDINH_ID = modelBangGia.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + dataLoaiDV.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year   : "") + (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "")
                                + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                };
                dbContext.Set<C_THONGBAO_HETHONG>().Add(modelNoti);
                dbContext.SaveChanges();
                dbContext = null;
                modelBangGia = null;
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
                // The original exception is dropped here as well; only the generic message reaches
                // the caller.
                throw new Exception("Đã xảy ra sự cố, vui lòng thử lại.");
            }
        }

        /// <summary>
        /// Here ListBangGia holds IDs of existing decisions. The new decision is saved first, then
        /// for each ID a D_QUYETDINH_CONGBO row links it to the new decision, and the referenced
        /// decision's TRANG_THAI is set to 2.
        /// </summary>
        public async Task CreateCongBoVatTuVatLieuXD(BangGiaQuyetDinhFormDTO<int> model, int userId)
        {
            try
            {
                CSDLGIA2Entities dbContext = this._repository.GetDbContext<CSDLGIA2Entities>();
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                var dataLoaiDichVu = await this._repository.FindAsync<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                var modelBangGia = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                dbContext.D_BANGGIA_QUYETDINH.Add(modelBangGia);
                dbContext.SaveChanges();

                foreach (var item in model.ListBangGia)
                {
                    var newModel = new D_QUYETDINH_CONGBO
                    {
                        QUYETDINH_ID = modelBangGia.BANGGIA_QUYETDINH_ID,
                        QUYETDINH_DUOC_CONGBO_ID = item
                    };
                    dbContext.D_QUYETDINH_CONGBO.Add(newModel);
                    // Each referenced decision is fetched with a separate awaited query inside the
                    // loop, so a list of n IDs costs n lookups.
                    var modelCU = await this._repository.FindAsync<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == item);
                    modelCU.TRANG_THAI = 2;
                    dbContext.D_BANGGIA_QUYETDINH.AddOrUpdate(modelCU);
                }
                // The link rows and status changes are committed in this one save, after the
                // header save above.
                dbContext.SaveChanges();
                dbContext = null;
                modelBangGia = null;
            }
            catch (Exception ex)
            {
                var inner = ex.InnerException;
                throw new NullReferenceException("Đã xảy ra sự cố vui lòng thử lại.");
            }
        }
    }
}
