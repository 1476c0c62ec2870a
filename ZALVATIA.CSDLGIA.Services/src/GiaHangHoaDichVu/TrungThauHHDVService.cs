/*
 * Records and revises "TTMS" price-table decisions, each made of a decision header, its detail
 * rows, an optional attached file, a history entry and a system notification. CreateTrungThauHHDV
 * saves the header first so that its key exists, then stamps that key on the rows, file, history
 * and notice, and saves again. UpdateTrungThauHHDV maps the form onto the stored header, rebuilds
 * the detail rows and the notification, adjusts the file, and saves everything once at the end.
 * Both methods mix the context taken from the repository with the repository's own Find, Update
 * and Delete calls.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    /// <summary>
    /// Generic service over the detail-row entity with an int key; its methods also reach the
    /// header, file, history and notification sets through the context.
    /// </summary>
    public class TrungThauHHDVService : GenericService<D_DULIEU_BANGGIA_TTMS, int>, ITrungThauHHDVService
    {
        public TrungThauHHDVService(IRepository<int> repository) : base(repository)
        {

        }

        public void CreateTrungThauHHDV(int userId, BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> TrungThauHHDVData)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                TrungThauHHDVData.NGAY_TAO = DateTime.Now;
                TrungThauHHDVData.NGUOI_TAO = userId;
                TrungThauHHDVData.LOAI_DICH_VU = "TTMS";
                // The service-type name is looked up only after LOAI_DICH_VU is forced to "TTMS".
                // The name is used only in the notification text built further down.
                string loaiDichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == TrungThauHHDVData.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                // When isCapNhat is 1, the form carries an earlier decision's key. Clearing it
                // before mapping keeps that key off the new header.
                if (TrungThauHHDVData.isCapNhat == 1)
                {
                    TrungThauHHDVData.BANGGIA_QUYETDINH_ID = 0;
                }

                var entity = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(TrungThauHHDVData);
                context.Set<D_BANGGIA_QUYETDINH>().Add(entity);
                // This first save has to come before the loop below. The rows, file, history and
                // notice all read entity.BANGGIA_QUYETDINH_ID, which holds the key assigned on
                // insert only after this save.
                context.SaveChanges();
                foreach (var t in TrungThauHHDVData.ListBangGia)
                {
                    t.BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID;
                    t.NGAY_TAO = DateTime.Now;
                    t.NGUOI_TAO = userId;
                }
                // Rows are mapped after stamping, so each inserted entity carries the header key,
                // the current time and userId.
                var entityInsert = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_TTMS[]>(TrungThauHHDVData.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_TTMS>().AddRange(entityInsert);

                // A file row is added only when DATA_FILE is non-empty. The text is turned into
                // bytes with ASCII encoding.
                if (!string.IsNullOrEmpty(TrungThauHHDVData.DATA_FILE))
                {
                    var f = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = TrungThauHHDVData.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(TrungThauHHDVData.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(f);
                }

                // The history text picks one of three wordings. If isCapNhat is 0, it reads "add
                // new decision" plus the number. If LOAI_QUYET_DINH is 1, SO_QUYETDINH_TTBS is
                // "supplemented by" SO_QUYET_DINH. Any other value gives "replaced by". A null
                // number becomes an empty string.
                var decision = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = TrungThauHHDVData.NGAY_TAO,
                    NOI_DUNG = TrungThauHHDVData.isCapNhat == 0 ? "Thêm mới quyết định " + (TrungThauHHDVData.SO_QUYET_DINH != null ? TrungThauHHDVData.SO_QUYET_DINH : "") :
                        (TrungThauHHDVData.LOAI_QUYET_DINH == 1 ? "Cập nhật giá cho quyết định " + (TrungThauHHDVData.SO_QUYETDINH_TTBS != null ? TrungThauHHDVData.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (TrungThauHHDVData.SO_QUYET_DINH != null ? TrungThauHHDVData.SO_QUYET_DINH : "") :
                        "Cập nhật giá cho quyết định " + (TrungThauHHDVData.SO_QUYETDINH_TTBS != null ? TrungThauHHDVData.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (TrungThauHHDVData.SO_QUYET_DINH != null ? TrungThauHHDVData.SO_QUYET_DINH : ""))
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(decision);
                try
                {
                    // The notice joins the service-type name, an optional "from" date and an
                    // optional "to" date (each as day, month, year), the optional decision number
                    // and the creation date. A null validity date drops its whole clause.
                    // NGAY_TAO.Value is set here because NGAY_TAO was assigned above.
                    var notify = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = TrungThauHHDVData.NGUOI_TAO,
                        NGAY_TAO = TrungThauHHDVData.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichvu + (TrungThauHHDVData.HIEU_LUC_TU != null ? " áp dụng từ ngày " + TrungThauHHDVData.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + TrungThauHHDVData.HIEU_LUC_TU.Value.Month.ToString() + " năm " + TrungThauHHDVData.HIEU_LUC_TU.Value.Year.ToString() : "")
                         + (TrungThauHHDVData.HIEU_LUC_DEN != null ? " đến ngày " + TrungThauHHDVData.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + TrungThauHHDVData.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + TrungThauHHDVData.HIEU_LUC_DEN.Value.Year.ToString() : "")
                         + " được ban hành " + (TrungThauHHDVData.SO_QUYET_DINH != null ? "kèm theo Quyết định " + TrungThauHHDVData.SO_QUYET_DINH : "")
                         + " ngày " + TrungThauHHDVData.NGAY_TAO.Value.Day.ToString() + " Tháng " + TrungThauHHDVData.NGAY_TAO.Value.Month.ToString() + " năm " + TrungThauHHDVData.NGAY_TAO.Value.Year.ToString()
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(notify);
                }
                catch (Exception e)
                {
                    throw e;
                }
                // This second save commits the detail rows, file, history entry and notification
                // together.
                context.SaveChanges();
            }
            catch (Exception o)
            {
                throw o;
            }
        }

        /// <summary>
        /// The id picks the stored decision. The form values overwrite it, and its detail rows,
        /// file and notification are rebuilt.
        /// </summary>
        public void UpdateTrungThauHHDV(int id, BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var decision = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                // The mapping writes the form's fields into the loaded entity in place, which is
                // then passed to the repository's Update.
                AutoMapper.Mapper.Map(model, decision);
                _repository.Update(decision);

                // File handling when a stored file exists: a changed, non-empty upload replaces
                // it, and an empty DATA_FILE removes it. With FILE_CHANGED not true and data
                // present, the stored file is kept.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        var f = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(f);
                    }
                    if (String.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else
                {
                    // With no stored file, one is added only if the form carries data.
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        var f = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(f);
                    }
                }

                // The detail rows are replaced as a whole. Every old row for the decision is
                // deleted, and the submitted list is re-inserted with a fresh creation time and
                // userId.
                _repository.Delete<D_DULIEU_BANGGIA_TTMS>(x => x.BANGGIA_QUYETDINH_ID == id);
                foreach (var t in model.ListBangGia)
                {
                    t.BANGGIA_QUYETDINH_ID = id;
                    t.NGAY_TAO = DateTime.Now;
                    t.NGUOI_TAO = userId;
                }
                var entityInsert = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_TTMS[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_TTMS>().AddRange(entityInsert);

                // Each update adds a new history entry rather than editing an old one. The text is
                // always "update decision" plus the number, or nothing if the number is null.
                var dicision = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(dicision);

                string loaiDichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // The old notification is deleted and rebuilt from the form. It keeps the form's
                // NGUOI_TAO and NGAY_TAO, not the current user and time. Because of
                // model.NGAY_TAO.Value below, the form must supply NGAY_TAO.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                try
                {
                    var notify = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichvu + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "")
                         + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "")
                         + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "")
                         + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(notify);
                }
                catch (Exception e)
                {
                    throw e;
                }
                // A single save commits the header changes, the file changes, the replaced rows,
                // the history entry and the new notification.
                context.SaveChanges();
            }
            catch (Exception e)
            {
                throw e;
            }
        }


    }
}
