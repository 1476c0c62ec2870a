/*
 * Stores price-table decisions of the "GDDT" service type through Entity Framework, together with
 * their detail rows, an optional attached file, a history entry and a system notification. A
 * create, update or delete call works on one decision and the rows keyed to its
 * BANGGIA_QUYETDINH_ID. Create and update both take a form model and fill in the creator and time
 * on each detail row. They also rebuild the notification text from the decision's validity dates,
 * and save through the context returned by the repository. The two CheckDublicate overloads let
 * callers test whether a decision number is already taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
using System.Data.Entity;
using System.Threading.Tasks;


namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.DichVuDaoTao
{
    /// <summary>
    /// Built on the generic service for the detail entity, so the inherited repository is the only
    /// data access used here.
    /// </summary>
    public class ServiceDichVuDaoTao : GenericService<D_DULIEU_BANGGIA_GDDT, int>, IServiceDichVuDaoTao
    {
        public ServiceDichVuDaoTao(IRepository<int> repository)
            : base(repository)
			{

            }
        public async Task CreateDichVuDaoTao(BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> model, int userId)
        {
            try
            {
                // The same NGAY_TAO value later becomes the history time and the notification's
                // issue date, so all three agree.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                model.LOAI_DICH_VU = "GDDT";
                // The service-type name is read once up front because it is the first part of the
                // notification text built below.
                var tenloaiQD = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                if(model.isCapNhat == 1)
                {
                    // An ID of 0 makes the mapped entity count as new, so an update-style
                    // submission still inserts a fresh decision row rather than reusing the
                    // incoming ID.
                    model.BANGGIA_QUYETDINH_ID = 0;
                }

                var db = _repository.GetDbContext<CSDLGIA2Entities>();

                D_BANGGIA_QUYETDINH quyetDinhModel = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                db.Set<D_BANGGIA_QUYETDINH>().Add(quyetDinhModel);
                // Saved on its own here so the database-generated BANGGIA_QUYETDINH_ID exists
                // before the details, file, history and notification use it. This also means the
                // decision row is already stored if the final save fails.
                db.SaveChanges();

                // Each DTO is stamped before mapping, so every mapped detail row carries the new
                // decision's ID, the current time and the caller.
                foreach (var dq in model.ListBangGia)
                {
                    dq.BANGGIA_QUYETDINH_ID = quyetDinhModel.BANGGIA_QUYETDINH_ID;
                    dq.NGAY_TAO = DateTime.Now;
                    dq.NGUOI_TAO = userId;
                }
                var listBanggia = Mapper.Map<DichVuDaoTaoDTO[], D_DULIEU_BANGGIA_GDDT[]>(model.ListBangGia.ToArray());
                db.Set<D_DULIEU_BANGGIA_GDDT>().AddRange(listBanggia);
                // A file row is added only when content was sent. Encoding.ASCII turns any
                // character outside ASCII into '?'.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var fileDinhKem = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhModel.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(fileDinhKem);
                };

                //insert histories
                HI_BANGGIA_QUYETDINH insertHistory = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhModel.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat != 0 ?
                    (model.LOAI_QUYET_DINH != 1 ? "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")) :
                    "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                // For a new decision the history reads "Thêm mới quyết định" plus its number. With
                // isCapNhat set, it names the decision in SO_QUYETDINH_TTBS and uses "được bổ sung
                // bởi" when LOAI_QUYET_DINH is 1 and "được thay thế bởi" otherwise. A null number
                // becomes an empty string.
                db.Set<HI_BANGGIA_QUYETDINH>().Add(insertHistory);

                //insert notify
                try
                {
                    // Dates are written from their Day, Month and Year parts without padding, so
                    // day 5 of month 3 reads "ngày 5 tháng 3". Each validity clause appears only
                    // when its date is set. The issue date reads NGAY_TAO.Value, which was
                    // assigned above.
                    C_THONGBAO_HETHONG notify = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhModel.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + "" + tenloaiQD + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                    };
                    db.Set<C_THONGBAO_HETHONG>().Add(notify);
                }
                catch (Exception e)
                {
                    throw e;
                }
                
                // The second save writes the details, file, history and notification together.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The decision is changed in place under its existing ID. Its detail rows and notification
        /// are replaced wholesale, and a history entry records the edit.
        /// </summary>
        public void UpdateDichVuDaoTao(int id, BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> model, int userId)
        {
            try
            {
                var db = _repository.GetDbContext<CSDLGIA2Entities>();

                // The decision is loaded and the model is mapped onto that tracked entity, so
                // fields the mapping leaves alone keep their stored values.
                var quyetDinhModel = db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                Mapper.Map<BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO>, D_BANGGIA_QUYETDINH>(model, quyetDinhModel);
                _repository.Update<D_BANGGIA_QUYETDINH>(quyetDinhModel);

                // With a stored file, nothing changes unless FILE_CHANGED is true. Without one,
                // any sent content is simply added.
                if (db.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true)
                    {
                        // On this path the old file is removed; a new file is built from DATA_FILE
                        // only when it is not null or empty.
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        // Here FILE_CHANGED with empty content removes the attachment and adds
                        // nothing.
                        if (!string.IsNullOrEmpty(model.DATA_FILE))
                        {
                            var fileDinhKem = new D_BANGGIA_FILE
                            {
                                BANGGIA_QUYETDINH_ID = id,
                                TEN_FILE = model.TEN_FILE,
                                DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                            };
                            db.Set<D_BANGGIA_FILE>().Add(fileDinhKem);
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        var fileDinhKem = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        db.Set<D_BANGGIA_FILE>().Add(fileDinhKem);
                    };
                }
                
                //delete details
                _repository.Delete<D_DULIEU_BANGGIA_GDDT>(x => x.BANGGIA_QUYETDINH_ID == id);
                // Every submitted row is re-stamped with the current time and caller, so creation
                // data on the old detail rows is not kept.
                foreach (var dt in model.ListBangGia)
                {
                    dt.BANGGIA_QUYETDINH_ID = id;
                    dt.NGAY_TAO = DateTime.Now;
                    dt.NGUOI_TAO = userId;
                }
                // Old detail rows were deleted by decision ID just above, so the saved details
                // match ListBangGia exactly. An empty list leaves the decision with none.
                var listBanggiaDetail = Mapper.Map<DichVuDaoTaoDTO[], D_DULIEU_BANGGIA_GDDT[]>(model.ListBangGia.ToArray());
                db.Set<D_DULIEU_BANGGIA_GDDT>().AddRange(listBanggiaDetail);

                //insert history
                HI_BANGGIA_QUYETDINH insertHistory = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhModel.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Chỉnh sửa quyết định " + ( model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "" ) 
                };

                db.Set<HI_BANGGIA_QUYETDINH>().Add(insertHistory);

                // The type name comes from model.LOAI_DICH_VU as sent. The create path instead
                // fixes that value to "GDDT".
                var tenloaiQD = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                //delete notify binds to quyetdinh_id
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);

                //insert new notify
                try
                {
                    // The notification text matches the create path, but its creator and date come
                    // from the model. NGAY_TAO.Value therefore needs the form to carry NGAY_TAO.
                    C_THONGBAO_HETHONG notify = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhModel.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + "" + tenloaiQD + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                    };
                    db.Set<C_THONGBAO_HETHONG>().Add(notify);
                }
                catch (Exception e)
                {
                    throw e;
                }
                

                //save the change
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Child rows go first (file, history, details, notification), then the decision itself,
        /// and all are saved with one SaveChanges call.
        /// </summary>
        public void DeleteByQuyetDinhId(int id, int userId)
        {
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_GDDT>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.SaveChanges();
        }
        public void GetAllDichVuDaoTao()
        {


        }
        public void GetDichVuDaoTaoById()
        {

        }
        /// <summary>
        /// Returns true when any decision already has this number and service type, so a caller can
        /// reject a repeated number before creating one.
        /// </summary>
        public bool CheckDublicate(string ma, string loaidichvu)
        {
            try
            {
                var dulieu = _repository.Find<D_BANGGIA_QUYETDINH>(x => x.SO_QUYET_DINH == ma && x.LOAI_DICH_VU == loaidichvu);
                if (dulieu != null)
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Narrows the same test to one MA_LINHVUC_CHUYENNGANH value, so an equal number under
        /// another value does not count as a duplicate.
        /// </summary>
        public bool CheckDublicate(string ma, string loaidichvu,string linhVuc)
        {
            try
            {
                var dulieu = _repository.Find<D_BANGGIA_QUYETDINH>(x => x.SO_QUYET_DINH == ma && x.LOAI_DICH_VU == loaidichvu && x.MA_LINHVUC_CHUYENNGANH == linhVuc);
                if (dulieu != null)
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
