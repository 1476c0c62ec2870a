/*
 * Stores price tables of the "HHDVCTQLG" service type as decisions: a decision row plus its price
 * rows, an optional attached file, a history entry and a system notice, all linked by
 * BANGGIA_QUYETDINH_ID. Creation saves the decision first so its generated id can be stamped onto
 * every child before a second save. Updating maps the form onto the stored decision, replaces its
 * price rows and notice, adjusts the file and logs an edit. Deletion removes the children before
 * the decision and saves once.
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
using System.Text;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.HHDVCTQLG
{
    /// <summary>
    /// Generic service over D_DULIEU_BANGGIA_HHDVKHAC with int keys; all data access goes through
    /// the injected repository and the CSDLGIA2Entities context it returns.
    /// </summary>
    public class ServiceHHDVCTQLG : GenericService<D_DULIEU_BANGGIA_HHDVKHAC, int>, IServiceHHDVCTQLG
    {
        public ServiceHHDVCTQLG(IRepository<int> repository)
            : base(repository)
        {
        }

        public async Task CreateHHDVCTQLG(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                model.LOAI_DICH_VU = "HHDVCTQLG";
                // The service-type name is read before anything is written and is only used later
                // to build the notice text.
                var loaiDV = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                // When isCapNhat is 1 the id is cleared, so the mapped decision does not carry the
                // id the form sent and is added as its own row.
                if (model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                }

                var db = _repository.GetDbContext<CSDLGIA2Entities>();

                var decision = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                db.Set<D_BANGGIA_QUYETDINH>().Add(decision);
                // This first save is what fills decision.BANGGIA_QUYETDINH_ID, which every child
                // row below needs; the decision is committed here, while everything after it waits
                // for the final save.
                db.SaveChanges();

                // Each price row is stamped with the new decision id, the creation time, the user
                // and the fixed service type before mapping.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                    item.LOAI_DICH_VU = "HHDVCTQLG";
                }

                var data = Mapper.Map<D_DULIEU_BANGGIA_HHDVKHAC[]>(model.ListBangGia.ToArray());

                db.Set<D_DULIEU_BANGGIA_HHDVKHAC>().AddRange(data);

                // A file row is only added when DATA_FILE is non-empty; its content is stored as
                // the ASCII bytes of that string.
                if (!String.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(file);
                }

                // The wording depends on two flags: isCapNhat 0 gives "added" with the decision
                // number; any other value gives "update", ending in "replaced by" unless
                // LOAI_QUYET_DINH is 1, which gives "supplemented by". For example, isCapNhat 1,
                // LOAI_QUYET_DINH 1, SO_QUYETDINH_TTBS "A" and SO_QUYET_DINH "B" give "Cập nhật
                // giá cho quyết định A được bổ sung bởi quyết định B". Null numbers become empty
                // text.
                var logDecision = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? "Thêm mới quyết định " + ((model.SO_QUYET_DINH != null) ? model.SO_QUYET_DINH : "") :
                                (model.LOAI_QUYET_DINH != 1 ? "Cập nhật giá cho quyết định " + ((model.SO_QUYETDINH_TTBS != null) ? model.SO_QUYETDINH_TTBS : "") +
                                " được thay thế bởi quyết định " + ((model.SO_QUYET_DINH != null) ? model.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " +
                                ((model.SO_QUYETDINH_TTBS != null) ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + ((model.SO_QUYET_DINH != null) ? model.SO_QUYET_DINH : ""))

                };
                db.Set<HI_BANGGIA_QUYETDINH>().Add(logDecision);

                //them thong bao
                try
                {
                    // The effective-from and effective-to clauses are each dropped when their date
                    // is null; parts are unpadded, so day 5 of month 3 reads "ngày 5 tháng 3".
                    // NGAY_TAO.Value is safe here because it was set at the top of this method.
                    C_THONGBAO_HETHONG thongBao = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDV + 
                                   (model.HIEU_LUC_TU == null ? "" : " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day +
                                   " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year) +
                                   (model.HIEU_LUC_DEN == null ? "" : " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng "
                                   + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year) + " được ban hành " +
                                   ((model.SO_QUYET_DINH != null) ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " +
                                   model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    db.Set<C_THONGBAO_HETHONG>().Add(thongBao);
                }
                catch (Exception ex)
                {
                    // Rethrowing skips the final save, so none of the price rows, file, history or
                    // notice are written.
                    throw ex;
                }
                // Commits the price rows, file, history entry and notice together.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return;
               
        }

        /// <summary>
        /// Loads the stored decision by id and copies the form values onto it with AutoMapper
        /// before passing it to the repository's Update.
        /// </summary>
        public void UpdateHHDVCTQLG(int id, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId)
        {
            try
            {
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                //update decision

                var decision = db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                decision = Mapper.Map(model, decision);
                _repository.Update(decision);

                // decision file
                if (db.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    // When a file already exists and FILE_CHANGED is true, the old file rows are
                    // deleted and a new one is added only if DATA_FILE has content.
                    if (model.FILE_CHANGED == true)
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        if (!String.IsNullOrEmpty(model.DATA_FILE))
                        {
                            D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                            {
                                BANGGIA_QUYETDINH_ID = id,
                                TEN_FILE = model.TEN_FILE,
                                DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                            };

                            db.Set<D_BANGGIA_FILE>().Add(file);
                        }
                    }

                    if (model.FILE_CHANGED == true && String.IsNullOrEmpty(model.TEN_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else if (!String.IsNullOrEmpty(model.DATA_FILE))
                {
                    // With no stored file, any non-empty DATA_FILE is added whether or not
                    // FILE_CHANGED is set.
                    var file = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(file);
                }
                //data table
                _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);

                // Price rows are replaced as a whole: the old ones were deleted just above and
                // every submitted row is re-stamped with this decision id, the current time and
                // the user.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var data = Mapper.Map<D_DULIEU_BANGGIA_HHDVKHAC[]>(model.ListBangGia.ToArray());

                db.Set<D_DULIEU_BANGGIA_HHDVKHAC>().AddRange(data);

                // The service type comes from the submitted model here, since this method does not
                // set LOAI_DICH_VU itself.
                var loaiDV = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                var sLog = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Chỉnh sửa quyết định " + ((model.SO_QUYET_DINH != null) ? model.SO_QUYET_DINH : "")
                };
                db.Set<HI_BANGGIA_QUYETDINH>().Add(sLog);

                // Earlier notices for this decision are removed so that only the rebuilt one below
                // remains. The notice reads NGAY_TAO from the form, so the caller must supply it
                // or its Value access throws.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                try
                {
                    C_THONGBAO_HETHONG thongBao = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = decision.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDV + 
                                   (model.HIEU_LUC_TU == null ? "" :" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day +
                                   " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year) +
                                   (model.HIEU_LUC_DEN == null ? "" : " đến ngày " + model.HIEU_LUC_DEN.Value.Day +
                                   " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year) + " được ban hành " +
                                   ((model.SO_QUYET_DINH != null) ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " +
                                    model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    db.Set<C_THONGBAO_HETHONG>().Add(thongBao);
                }
                catch (Exception innerEx)
                {
                    throw innerEx;
                }
              
                // One save commits the decision changes, file, price rows, history entry and
                // notice.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Child rows (file, history, price rows, notices) are deleted before the decision row, and
        /// a single SaveChanges commits them all.
        /// </summary>
        public void DeleteByQuyetDinhId(int id, int userId)
        {
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.SaveChanges();

            return;
        }

        public void GetAllHHDVCTQLG()
        {
        }

        public void GetHHDVCTQLGById()
        {
        }
    }
}
