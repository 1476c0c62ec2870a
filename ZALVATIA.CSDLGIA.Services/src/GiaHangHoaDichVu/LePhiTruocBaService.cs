/*
 * Saves decision price tables for a fee category: creating inserts a decision row, an optional
 * attached file, a history entry and a system notice, and updating changes the stored decision,
 * reconciles its file, logs history and rebuilds its notice. Both methods take one context from
 * the repository and queue rows on it. Creating saves twice, because the file, history and notice
 * rows copy r's BANGGIA_QUYETDINH_ID only after the decision row has been inserted. Updating mixes
 * repository Update/Delete calls with context adds before a single SaveChanges.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Linq;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public class LePhiTruocBaService : GenericService<D_BANGGIA_QUYETDINH, int>, ILePhiTruocBaService
    {
        public LePhiTruocBaService(IRepository<int> repository) : base(repository) { }
        public void CreateLePhiTruocBa(int userId, BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> LePhiTruocBaData)
        {
            try
            {
                var _db = this._repository.GetDbContext<CSDLGIA2Entities>();
                LePhiTruocBaData.NGAY_TAO = DateTime.Now;
                LePhiTruocBaData.NGUOI_TAO = userId;
                LePhiTruocBaData.LOAI_DICH_VU = "PHI";
                // The service-type name is looked up once, using the "PHI" code set just above,
                // and is used only in the notice text built later.
                string ten_loai_dichvu = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == LePhiTruocBaData.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // With isCapNhat equal to 1 the incoming id is cleared, so the mapped row is added
                // as a new decision. The earlier decision appears only by its number,
                // SO_QUYETDINH_TTBS, in the history text.
                if (LePhiTruocBaData.isCapNhat == 1)
                {
                    LePhiTruocBaData.BANGGIA_QUYETDINH_ID = 0;
                }
                var r = Mapper.Map<D_BANGGIA_QUYETDINH>(LePhiTruocBaData);
                _db.Set<D_BANGGIA_QUYETDINH>().Add(r);
                // This first save must come before the dependent rows below, which read r's key.
                _db.SaveChanges();
                // A file row is added only for non-empty DATA_FILE, whose text is converted to
                // bytes with ASCII encoding.
                if (!String.IsNullOrEmpty(LePhiTruocBaData.DATA_FILE))
                {
                    D_BANGGIA_FILE f = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = r.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = LePhiTruocBaData.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(LePhiTruocBaData.DATA_FILE)
                    };
                    _db.Set<D_BANGGIA_FILE>().Add(f);
                }
                // History text depends on isCapNhat and LOAI_QUYET_DINH, and a null number becomes
                // an empty string. Example: isCapNhat 1, LOAI_QUYET_DINH 2, SO_QUYETDINH_TTBS
                // "12/QD" and SO_QUYET_DINH "15/QD" give "Cập nhật giá cho quyết định 12/QD được
                // thay thế bởi quyết định 15/QD". LOAI_QUYET_DINH 1 gives the "được bổ sung bởi"
                // wording, and isCapNhat 0 gives "Thêm mới quyết định 15/QD".
                var rLogUpdate = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = r.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = LePhiTruocBaData.NGUOI_TAO,
                    NGAY_CAP_NHAT = LePhiTruocBaData.NGAY_TAO,
                    NOI_DUNG = (LePhiTruocBaData.isCapNhat != 0) ? ((LePhiTruocBaData.LOAI_QUYET_DINH != 1) ? "Cập nhật giá cho quyết định " + ((LePhiTruocBaData.SO_QUYETDINH_TTBS != null) ? LePhiTruocBaData.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + ((LePhiTruocBaData.SO_QUYET_DINH != null) ? LePhiTruocBaData.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " + ((LePhiTruocBaData.SO_QUYETDINH_TTBS != null) ? LePhiTruocBaData.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + ((LePhiTruocBaData.SO_QUYET_DINH != null) ? LePhiTruocBaData.SO_QUYET_DINH : "")) : "Thêm mới quyết định " + ((LePhiTruocBaData.SO_QUYET_DINH != null) ? LePhiTruocBaData.SO_QUYET_DINH : "")
                };
                _db.Set<HI_BANGGIA_QUYETDINH>().Add(rLogUpdate);
                try
                {
                    // Each validity date is added to the notice only when present. NGAY_TAO.Value
                    // reads the creation time assigned at the top of this method.
                    var rThongbao = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = r.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = LePhiTruocBaData.NGUOI_TAO,
                        NGAY_TAO = LePhiTruocBaData.NGAY_TAO,
                        NOI_DUNG = "Bảng " + ten_loai_dichvu + ((LePhiTruocBaData.HIEU_LUC_TU != null) ? " áp dụng từ ngày " + LePhiTruocBaData.HIEU_LUC_TU.Value.Day + " tháng " + LePhiTruocBaData.HIEU_LUC_TU.Value.Month + " năm " + LePhiTruocBaData.HIEU_LUC_TU.Value.Year : "") + ((LePhiTruocBaData.HIEU_LUC_DEN != null) ? " đến ngày " + LePhiTruocBaData.HIEU_LUC_DEN.Value.Day + " tháng " + LePhiTruocBaData.HIEU_LUC_DEN.Value.Month + " năm " + LePhiTruocBaData.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + ((LePhiTruocBaData.SO_QUYET_DINH != null) ? "kèm theo Quyết định " + LePhiTruocBaData.SO_QUYET_DINH : "") + " ngày " + LePhiTruocBaData.NGAY_TAO.Value.Day + " Tháng " + LePhiTruocBaData.NGAY_TAO.Value.Month + " năm " + LePhiTruocBaData.NGAY_TAO.Value.Year
                    };
                    _db.Set<C_THONGBAO_HETHONG>().Add(rThongbao);
                }
                catch (Exception ex) { throw ex; }
                // The second save commits the file, history and notice rows together.
                _db.SaveChanges();
            }
            catch (Exception ex) { throw ex; }
        }

        public void UpdateLePhiTruocBa(int id, BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO> model, int userId)
        {
            try
            {
                var _db = this._repository.GetDbContext<CSDLGIA2Entities>();
                // Loads the tracked decision row for this id. Mapping onto it overwrites its
                // fields with the form values before the repository update.
                var entity = _db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                Mapper.Map(model, entity);
                _repository.Update<D_BANGGIA_QUYETDINH>(entity);
                // When file rows already exist, they are all deleted and replaced if FILE_CHANGED
                // is true and DATA_FILE is non-empty. They are deleted without replacement if
                // DATA_FILE is empty, and kept as they are otherwise. When no file row exists, one
                // is added only for non-empty DATA_FILE.
                if (_db.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !String.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        D_BANGGIA_FILE f = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        _db.Set<D_BANGGIA_FILE>().Add(f);
                    }
                    if (String.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(model.DATA_FILE))
                    {
                        D_BANGGIA_FILE f = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        _db.Set<D_BANGGIA_FILE>().Add(f);
                    }
                }
                    // Each update adds a history entry stamped with the caller's userId and the
                    // current time.
                    var rLogUpdate = new HI_BANGGIA_QUYETDINH
                    {
                        BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                        NGUOI_CAP_NHAT = userId,
                        NGAY_CAP_NHAT = DateTime.Now,
                        NOI_DUNG = "Cập nhật quyết định " + ((model.SO_QUYET_DINH != null) ? model.SO_QUYET_DINH : "")
                    };
                    _db.Set<HI_BANGGIA_QUYETDINH>().Add(rLogUpdate);
                string ten_loai_dichvu = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // Existing notices for this decision are removed, so a single notice reflecting
                // the new values replaces them.
                this._repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                // The issue date in the notice text falls back to the current time when the form
                // has no NGAY_TAO. The notice's own NGAY_TAO field still takes the form value as
                // given.
                DateTime ngayThongBao = model.NGAY_TAO ?? DateTime.Now;
                try
                {
                    var rThongbao = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + ten_loai_dichvu + ((model.HIEU_LUC_TU != null) ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + ((model.HIEU_LUC_DEN != null) ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + ((model.SO_QUYET_DINH != null) ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + ngayThongBao.Day + " Tháng " + ngayThongBao.Month + " năm " + ngayThongBao.Year
                    };
                    _db.Set<C_THONGBAO_HETHONG>().Add(rThongbao);
                }
                catch (Exception ex) { throw ex; }
                // One save commits the mapped decision, the file changes, the history entry and
                // the notice replacement.
                _db.SaveChanges();
            }
            catch (Exception ex) { throw ex; }
        }

        public void GetAllLePhiTruocBa()
        {
        }
        public void DeleteLePhiTruocBa()
        {
        }
    }
}
