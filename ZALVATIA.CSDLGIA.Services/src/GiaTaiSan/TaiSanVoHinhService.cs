/*
 * Saves intangible-asset price decisions: a header row, its price rows, an optional attached file,
 * a history entry and an automatic system notification. CreateTaiSanVoHinh saves the header first
 * so that its generated key exists, then stamps that key on every child and saves the children in
 * a second batch. UpdateTaiSanVoHinh copies the form onto the existing header, replaces or drops
 * the file, deletes and rebuilds all price rows and the notification, then saves once.
 * DeleteTaiSanVoHinh removes the file, history and price rows before the header, then saves.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services.GiaTaiSan
{
    public class TaiSanVoHinhService : GenericService<D_DULIEU_BANGGIA_TSVH, int>, ITaiSanVoHinhService
    {
        /// <summary>
        /// The repository goes to the generic base, which exposes it as _repository for reaching
        /// the DbContext and for deleting by predicate.
        /// </summary>
        public TaiSanVoHinhService(IRepository<int> repository) : base (repository)
        {
        }
        public void CreateTaiSanVoHinh(int userId, BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> TaiSanVoHinhData)
        {
            try
            {
                // Entities added to this context reach the database only at SaveChanges.
                var context = this._repository.GetDbContext<CSDLGIA2Entities>();

                TaiSanVoHinhData.NGAY_TAO = DateTime.Now;
                TaiSanVoHinhData.NGUOI_TAO = userId;
                // The service code is fixed here, so the lookup below always reads the name of the
                // TSVH service type, which later begins the notification text.
                TaiSanVoHinhData.LOAI_DICH_VU = "TSVH";

                var TEN_DICH_VU = _repository.Find<C_LOAI_DICHVU>(x => x.ID == TaiSanVoHinhData.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // When isCapNhat is 0 the decision is new, so the key is zeroed and the database
                // assigns a fresh one when the header is inserted.
                if (TaiSanVoHinhData.isCapNhat == 0)
                {
                    TaiSanVoHinhData.BANGGIA_QUYETDINH_ID = 0;
                }
                D_BANGGIA_QUYETDINH item = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(TaiSanVoHinhData);
                context.Set<D_BANGGIA_QUYETDINH>().Add(item);
                // This first save is required: it fills item.BANGGIA_QUYETDINH_ID with the
                // generated key, which the price rows, file, log and notification below all copy.
                // Without it they would all carry 0.
                context.SaveChanges();
                foreach (TaiSanVoHinhDTO data in TaiSanVoHinhData.ListBangGia)
                {
                    data.BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID;
                    data.NGAY_TAO = DateTime.Now;
                    data.NGUOI_TAO = userId;
                }

                // Mapping comes after the loop, so the entities pick up the stamped key, date and
                // user.
                var _entity = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_TSVH[]>(TaiSanVoHinhData.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_TSVH>().AddRange(_entity);

                // A file row is written only when DATA_FILE is non-empty. The string is stored as
                // ASCII bytes, one byte per character.
                if (!string.IsNullOrEmpty(TaiSanVoHinhData.DATA_FILE))
                {
                    var _fileentity = new D_BANGGIA_FILE() { BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID, TEN_FILE = TaiSanVoHinhData.TEN_FILE, DATA_FILE = Encoding.ASCII.GetBytes(TaiSanVoHinhData.DATA_FILE) };
                    context.Set<D_BANGGIA_FILE>().Add(_fileentity);
                }

                // The log text has three cases. isCapNhat 0 gives "Thêm mới quyết định" plus the
                // number. Otherwise LOAI_QUYET_DINH 0 uses the "thay thế" wording and any other
                // value uses the "bổ sung" wording. For example, TTBS "12" and number "34" with
                // type 0 gives "Cập nhật giá cho quyết định 12 được thay thế bởi quyết định 34".
                // Null numbers become empty text.
                var logEntity = new HI_BANGGIA_QUYETDINH() { BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID, NGUOI_CAP_NHAT = userId, NGAY_CAP_NHAT = TaiSanVoHinhData.NGAY_TAO, NOI_DUNG = (TaiSanVoHinhData.isCapNhat == 0) ? "Thêm mới quyết định " + (TaiSanVoHinhData.SO_QUYET_DINH != null ? TaiSanVoHinhData.SO_QUYET_DINH : "") : ((TaiSanVoHinhData.LOAI_QUYET_DINH == 0) ? "Cập nhật giá cho quyết định " + (TaiSanVoHinhData.SO_QUYETDINH_TTBS != null ? TaiSanVoHinhData.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (TaiSanVoHinhData.SO_QUYET_DINH != null ? TaiSanVoHinhData.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " + (TaiSanVoHinhData.SO_QUYETDINH_TTBS != null ? TaiSanVoHinhData.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (TaiSanVoHinhData.SO_QUYET_DINH != null ? TaiSanVoHinhData.SO_QUYET_DINH : "")) };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(logEntity);

                //Tạo mới thông báo tự động
                try
                {
                    // The notification reads: service name, then the optional validity start and
                    // end as day/month/year, then the optional decision number, then the creation
                    // date. NGAY_TAO.Value is safe here because the date was set at the start of
                    // the method.
                    C_THONGBAO_HETHONG thongBao = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = TaiSanVoHinhData.NGUOI_TAO,
                        NGAY_TAO = TaiSanVoHinhData.NGAY_TAO,
                        NOI_DUNG = "Bảng " + TEN_DICH_VU +
                            (TaiSanVoHinhData.HIEU_LUC_TU != null ? " áp dụng từ ngày "
                                + TaiSanVoHinhData.HIEU_LUC_TU.Value.Day
                                + " tháng " + TaiSanVoHinhData.HIEU_LUC_TU.Value.Month
                                + " năm " + TaiSanVoHinhData.HIEU_LUC_TU.Value.Year : "") +
                            (TaiSanVoHinhData.HIEU_LUC_DEN != null ? " đến ngày "
                                + TaiSanVoHinhData.HIEU_LUC_DEN.Value.Day
                                + " tháng " + TaiSanVoHinhData.HIEU_LUC_DEN.Value.Month
                                + " năm " + TaiSanVoHinhData.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " +
                            (TaiSanVoHinhData.SO_QUYET_DINH != null ? "kèm theo Quyết định " +
                            TaiSanVoHinhData.SO_QUYET_DINH : "")
                            + " ngày " + TaiSanVoHinhData.NGAY_TAO.Value.Day
                            + " Tháng " + TaiSanVoHinhData.NGAY_TAO.Value.Month
                            + " năm " + TaiSanVoHinhData.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(thongBao);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // The second save commits the price rows, file, log and notification together.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateTaiSanVoHinh(int id, BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO> model, int userId)
        {
            try {
            var context = this._repository.GetDbContext<CSDLGIA2Entities>();

            // The header is loaded by id and the form's values are copied onto it, so fields the
            // mapper writes are overwritten.
            var entity = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
            Mapper.Map<BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO>, D_BANGGIA_QUYETDINH>(model, entity);

            _repository.Update<D_BANGGIA_QUYETDINH>(entity);

            // When a file already exists, it is replaced only if FILE_CHANGED is true and data is
            // present. It is deleted if DATA_FILE is empty, and it is kept as is if FILE_CHANGED
            // is false and data is present. When no file exists, one is added only if data is
            // present.
            if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
            {
                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    var _fileentity = new D_BANGGIA_FILE() { BANGGIA_QUYETDINH_ID = id, TEN_FILE = model.TEN_FILE, DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE) };
                    context.Set<D_BANGGIA_FILE>().Add(_fileentity);
                }
                if (string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var _fileentity = new D_BANGGIA_FILE() { BANGGIA_QUYETDINH_ID = id, TEN_FILE = model.TEN_FILE, DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE) };
                    context.Set<D_BANGGIA_FILE>().Add(_fileentity);
                }
            }

            // All price rows of the decision are deleted and rebuilt from ListBangGia. The list
            // must therefore hold the complete table, not just the changed rows, and every row
            // gets a new creation date.
            _repository.Delete<D_DULIEU_BANGGIA_TSVH>(x => x.BANGGIA_QUYETDINH_ID == id);
            foreach (TaiSanVoHinhDTO data in model.ListBangGia)
            {
                data.BANGGIA_QUYETDINH_ID = id;
                data.NGAY_TAO = DateTime.Now;
                data.NGUOI_TAO = userId;
            }

            var _entity = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_TSVH[]>(model.ListBangGia.ToArray());
            context.Set<D_DULIEU_BANGGIA_TSVH>().AddRange(_entity);

            // Updates always log the same "Cập nhật quyết định" text plus the number, with no
            // replace or supplement wording.
            var logEntity = new HI_BANGGIA_QUYETDINH() { BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID, NGUOI_CAP_NHAT = userId, NGAY_CAP_NHAT = DateTime.Now, NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") };
            context.Set<HI_BANGGIA_QUYETDINH>().Add(logEntity);

            var TEN_DICH_VU = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

            // Earlier notifications for this decision are removed so that only the rebuilt one
            // remains. Its date part reads model.NGAY_TAO, so the model must carry a creation
            // date; unlike create, this method does not set one.
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                //Tạo mới thông báo tự động
                try
                {
                    C_THONGBAO_HETHONG thongBao = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + TEN_DICH_VU +
                            (model.HIEU_LUC_TU != null ? " áp dụng từ ngày "
                                + model.HIEU_LUC_TU.Value.Day
                                + " tháng " + model.HIEU_LUC_TU.Value.Month
                                + " năm " + model.HIEU_LUC_TU.Value.Year : "") +
                            (model.HIEU_LUC_DEN != null ? " đến ngày "
                                + model.HIEU_LUC_DEN.Value.Day
                                + " tháng " + model.HIEU_LUC_DEN.Value.Month
                                + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " +
                            (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " +
                            model.SO_QUYET_DINH : "")
                            + " ngày " + model.NGAY_TAO.Value.Day
                            + " Tháng " + model.NGAY_TAO.Value.Month
                            + " năm " + model.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(thongBao);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            // One save commits the header changes, file change, rebuilt rows, log and
            // notification.
            context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetAllTaiSanVoHinh()
        {
        }

        /// <summary>
        /// Children are deleted before the header that they reference, and a single save at the end
        /// commits all four deletions.
        /// </summary>
        public void DeleteTaiSanVoHinh(int id, int userId)
        {
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_TSVH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.SaveChanges();
        }
    }
}
