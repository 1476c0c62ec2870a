/*
 * Stores price declarations for goods and services as a decision header row, an optional attached
 * file, price detail rows, an edit-history row and a system notification text. Create saves the
 * header first so the id it receives can be stamped on every child row, then saves the children in
 * a second save. Update maps the form onto the existing header, replaces the detail rows and the
 * notification, and adjusts the attachment by the client's flags. Delete removes the file, history
 * and detail rows before the header and saves once.
 */
using System;
using System.Linq;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
using System.Data.Entity;
using System.Configuration;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaTaiSan.KeKhaiGiaHHDV
{
    /// <summary>
    /// Kê khai giá hàng hóa dịch vụ
    /// </summary>
    public class KeKhaiGiaHHDVService : GenericService<D_DULIEU_BANGGIA_HHDV, int>, IKeKhaiGiaHHDVService
    {
        #region Constructor
        /// <summary>
        /// Phương thức khởi tạo của lớp KeKhaiGiaHHDVService
        /// </summary>
        /// <param name="repository">Đối tượng IRepository</param>
        public KeKhaiGiaHHDVService(IRepository<int> repository)
            : base(repository)
        {
        }
        #endregion

        /// <summary>
        /// Server-side fields are filled before mapping: the region code from the DiaBanTrienKhai
        /// app setting, and the creation time and user. NGAY_GUI is set only when TRANG_THAI is 1.
        /// The method contains no await, so all work, both saves included, runs before the task is
        /// returned, and any exception surfaces through that task.
        /// </summary>
        public async Task CreateKeKhaiGiaHHDV(BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> model, int userId)
        {
            try
            {
                model.MA_DIA_BAN = System.Configuration.ConfigurationManager.AppSettings["DiaBanTrienKhai"];
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                if (model.TRANG_THAI == 1)
                    model.NGAY_GUI = DateTime.Now;
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var bangGiaQuyetDinhDto = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                // The service-type name is read here and reused later in the notification text.
                var loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                context.Set<D_BANGGIA_QUYETDINH>().Add(bangGiaQuyetDinhDto);
                // This first save commits the header and gives it the BANGGIA_QUYETDINH_ID that
                // the file, detail, history and notification rows copy. The header stays committed
                // even if a later step throws.
                context.SaveChanges();
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var fileDinhKem = new D_BANGGIA_FILE();
                    fileDinhKem.BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhDto.BANGGIA_QUYETDINH_ID;
                    fileDinhKem.TEN_FILE = model.TEN_FILE;
                    // The file string is stored as its ASCII bytes, not decoded, so any non-ASCII
                    // character is stored as '?'.
                    fileDinhKem.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE);
                    context.Set<D_BANGGIA_FILE>().Add(fileDinhKem);
                }

                foreach (var item in model.ListBangGia)
                {
                    // Every detail row is tagged with the fixed code KKGHHDV and stamped with the
                    // new header id, the current time and the user.
                    item.LOAI_DICH_VU = "KKGHHDV";
                    item.BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhDto.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;

                    // A detail row with no goods type takes the MA_LOAI_HANG_HOA of the goods item
                    // whose ID equals its HANG_HOA_ID.
                    if (item.LOAI_HANGHOA_ID == null && item.LOAI_HANGHOA_ID == null)
                    {
                        item.LOAI_HANGHOA_ID = _repository.Find<C_HANG_HOA_DK_KK>(x => x.ID == item.HANG_HOA_ID).MA_LOAI_HANG_HOA;
                    }
                }
                // Detail rows are mapped only after the loop, so the values stamped on each DTO
                // are carried into the entities.
                var val = Mapper.Map<KeKhaiGiaHHDVDTO[], D_DULIEU_BANGGIA_HHDV[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDV>().AddRange(val);

                var lichSuSua = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhDto.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(lichSuSua);

                //Thong bao He thong
                try
                {
                    var thongBaoHeThong = new C_THONGBAO_HETHONG();
                    thongBaoHeThong.BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhDto.BANGGIA_QUYETDINH_ID;
                    thongBaoHeThong.NGUOI_TAO = model.NGUOI_TAO;
                    thongBaoHeThong.NGAY_TAO = model.NGAY_TAO;
                    // The notice text is built from the service-type name, the optional validity
                    // bounds, the optional decision number and the creation date, and any part
                    // whose value is null is left out. Day and month are written without padding,
                    // so day 5 of month 3 gives "áp dụng từ ngày 5 tháng 3".
                    thongBaoHeThong.NOI_DUNG =
                        "Bảng " + loaiDichVu +
                        (model.HIEU_LUC_TU == null ? "" : " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year)
                        + (model.HIEU_LUC_DEN == null ? "" : " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year)
                        + " được ban hành " +
                        (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year;
                    context.Set<C_THONGBAO_HETHONG>().Add(thongBaoHeThong);
                }
                catch (Exception ex)
                {
                    throw ex;
                }



                // This second save commits the file, detail, history and notification rows added
                // to the context since the first save.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the id passed in. NGAY_TAO is not set here, so the model must carry it from the
        /// client, because the notice text reads NGAY_TAO.Value.
        /// </summary>
        public int UpdateKeKhaiGiaHHDV(int id, BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                if (model.TRANG_THAI == 1)
                    model.NGAY_GUI = DateTime.Now;
                var kekhaigiaQD = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                // Copies the form fields onto the tracked header loaded above instead of creating
                // a new entity.
                Mapper.Map<BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO>, D_BANGGIA_QUYETDINH>(model, kekhaigiaQD);
                var loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                _repository.Update(kekhaigiaQD);

                // Kiểm tra trạng thái file đính kèm từ client
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    // When the client flags a changed file, the old file row is removed and a new
                    // one is added. An empty DATA_FILE is left to the removal check below.
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        var fileDinhKem = new D_BANGGIA_FILE();
                        fileDinhKem.BANGGIA_QUYETDINH_ID = id;
                        fileDinhKem.TEN_FILE = model.TEN_FILE;
                        fileDinhKem.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE);
                        context.Set<D_BANGGIA_FILE>().Add(fileDinhKem);
                    }

                    // This check runs after the replacement branch: an empty DATA_FILE removes the
                    // existing file rows. When FILE_CHANGED is not true and data is present, the
                    // old file is kept unchanged.
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else
                {
                    // No file exists yet for this decision, so any supplied data is added without
                    // checking FILE_CHANGED.
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        var fileDinhKem = new D_BANGGIA_FILE();
                        fileDinhKem.BANGGIA_QUYETDINH_ID = id;
                        fileDinhKem.TEN_FILE = model.TEN_FILE;
                        fileDinhKem.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE);
                        context.Set<D_BANGGIA_FILE>().Add(fileDinhKem);
                    }
                    
                }

                // Detail rows are replaced wholesale: all old rows for the decision are deleted
                // and the submitted list is inserted again. Unlike create, the KKGHHDV tag and the
                // goods-type lookup are not applied here, so rows are mapped as the client sent
                // them.
                _repository.Delete<D_DULIEU_BANGGIA_HHDV>(x => x.BANGGIA_QUYETDINH_ID == id);

                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var val = Mapper.Map<KeKhaiGiaHHDVDTO[], D_DULIEU_BANGGIA_HHDV[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDV>().AddRange(val);

                var lichSuSua = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = kekhaigiaQD.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Chỉnh sửa quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(lichSuSua);

                //Thong bao He thong
                try
                {
                    // Earlier notifications for this decision are removed, so the notice rebuilt
                    // from the edited fields takes their place.
                    _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                    var thongBaoHeThong = new C_THONGBAO_HETHONG();
                    thongBaoHeThong.BANGGIA_QUYETDINH_ID = kekhaigiaQD.BANGGIA_QUYETDINH_ID;
                    thongBaoHeThong.NGUOI_TAO = model.NGUOI_TAO;
                    thongBaoHeThong.NGAY_TAO = model.NGAY_TAO;
                    thongBaoHeThong.NOI_DUNG =
                        "Bảng " + loaiDichVu +
                        (model.HIEU_LUC_TU == null ? "" : " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year)
                        + (model.HIEU_LUC_DEN == null ? "" : " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year)
                        + " được ban hành " +
                        (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year;
                    context.Set<C_THONGBAO_HETHONG>().Add(thongBaoHeThong);
                }
                catch (Exception ex)
                {
                    throw ex;
                }



                // One save commits the header changes, the new file, the new detail rows, the
                // history row and the notification that were added to the context.
                context.SaveChanges();
                return id;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes the rows keyed by the decision id, with the file, history and detail rows first
        /// and the header last, then commits them in one repository save.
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
