/*
 * Creates and edits price-decision records (D_BANGGIA_QUYETDINH) through the shared Entity
 * Framework context, together with an optional attached file, a history entry and a system
 * notification. Create maps the form DTO to a new row and saves once to get its generated ID. It
 * then adds the file, history and notification rows keyed by that ID and saves again. Update maps
 * the form onto the existing row, reconciles its file row, adds a history entry and replaces the
 * row's notifications, all committed by one final save. Both methods rethrow any exception to the
 * caller.
 */
using System.Data;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using System.Text;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    /// <summary>
    /// All data access goes through the inherited _repository, whose GetDbContext returns the
    /// context that the new rows are added to.
    /// </summary>
    public class TroGiaTroCuocService : GenericService<D_BANGGIA_QUYETDINH, int>, ITroGiaTroCuocService
    {
        public TroGiaTroCuocService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// The audit fields are set on the DTO before mapping, so the decision row, its history
        /// entry and its notification all carry the same user and timestamp.
        /// </summary>
        public void CreateTroGiaTroCuoc(int userId, BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO> TroGiaTroCuocData)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();

                TroGiaTroCuocData.NGAY_TAO = DateTime.Now;
                TroGiaTroCuocData.NGUOI_TAO = userId;
                TroGiaTroCuocData.LOAI_DICH_VU = "TCTG";
                // The service-type display name is used only in the notification text. The lookup
                // uses the fixed code set just above, so every record created here has the same
                // type.
                var tenLoaidichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == TroGiaTroCuocData.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                // When isCapNhat is 1, the key is cleared so the mapped entity is added as a new
                // row and gets its own generated ID instead of the ID of the decision it revises.
                if (TroGiaTroCuocData.isCapNhat == 1)
                {
                    TroGiaTroCuocData.BANGGIA_QUYETDINH_ID = 0;
                }


                D_BANGGIA_QUYETDINH giaBanLe = Mapper.Map<D_BANGGIA_QUYETDINH>(TroGiaTroCuocData);
                context.Set<D_BANGGIA_QUYETDINH>().Add(giaBanLe);
                // This first save is needed so that giaBanLe.BANGGIA_QUYETDINH_ID holds the
                // generated key, which the file, history and notification rows below use.
                context.SaveChanges();
                if (!string.IsNullOrEmpty(TroGiaTroCuocData.DATA_FILE))
                {
                    // The file content is stored as the ASCII bytes of the DATA_FILE string.
                    D_BANGGIA_FILE giaBanLeFile = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = giaBanLe.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = TroGiaTroCuocData.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(TroGiaTroCuocData.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(giaBanLeFile);
                }

                //tạo log 
                HI_BANGGIA_QUYETDINH logInfo = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = giaBanLe.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = TroGiaTroCuocData.NGUOI_TAO,
                    NGAY_CAP_NHAT = TroGiaTroCuocData.NGAY_TAO,
                    NOI_DUNG = TroGiaTroCuocData.isCapNhat == 0 ? "Thêm mới quyết định " + (TroGiaTroCuocData.SO_QUYET_DINH != null ? TroGiaTroCuocData.SO_QUYET_DINH : "") : (TroGiaTroCuocData.LOAI_QUYET_DINH != 1 ? "Cập nhật giá cho quyết định " + (TroGiaTroCuocData.SO_QUYETDINH_TTBS != null ? TroGiaTroCuocData.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (TroGiaTroCuocData.SO_QUYET_DINH != null ? TroGiaTroCuocData.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " + (TroGiaTroCuocData.SO_QUYETDINH_TTBS != null ? TroGiaTroCuocData.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (TroGiaTroCuocData.SO_QUYET_DINH != null ? TroGiaTroCuocData.SO_QUYET_DINH : ""))
                };
                // The history text depends on two flags. isCapNhat 0 gives the new-decision
                // wording with SO_QUYET_DINH. Any other isCapNhat value gives update wording that
                // names SO_QUYETDINH_TTBS and SO_QUYET_DINH: the supplemented form when
                // LOAI_QUYET_DINH is 1, otherwise the replaced form. A null number becomes an
                // empty string.
                context.Set<HI_BANGGIA_QUYETDINH>().Add(logInfo);

                //Create bang Thong bao

                try
                {
                    // Dates are written as plain day, month and year numbers with no zero padding,
                    // so day 5 of month 3 appears as 5 and 3. A missing HIEU_LUC_TU or
                    // HIEU_LUC_DEN drops its phrase. NGAY_TAO.Value cannot be null here because it
                    // was set at the start.
                    var tb = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = giaBanLe.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = TroGiaTroCuocData.NGUOI_TAO,
                        NGAY_TAO = TroGiaTroCuocData.NGAY_TAO,
                        NOI_DUNG = "Bảng " + tenLoaidichvu +
                                    (TroGiaTroCuocData.HIEU_LUC_TU != null ? " áp dụng từ ngày " + TroGiaTroCuocData.HIEU_LUC_TU.Value.Day + " tháng " + TroGiaTroCuocData.HIEU_LUC_TU.Value.Month + " năm " + TroGiaTroCuocData.HIEU_LUC_TU.Value.Year : "")
                                    + (TroGiaTroCuocData.HIEU_LUC_DEN != null ? " đến ngày " + TroGiaTroCuocData.HIEU_LUC_DEN.Value.Day + " tháng " + TroGiaTroCuocData.HIEU_LUC_DEN.Value.Month + " năm " + TroGiaTroCuocData.HIEU_LUC_DEN.Value.Year : "")
                                    + " được ban hành " + (TroGiaTroCuocData.SO_QUYET_DINH != null ? "kèm theo Quyết định " + TroGiaTroCuocData.SO_QUYET_DINH : "")
                                    + " ngày " + TroGiaTroCuocData.NGAY_TAO.Value.Day + " Tháng " + TroGiaTroCuocData.NGAY_TAO.Value.Month + " năm " + TroGiaTroCuocData.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tb);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // This save commits the file, history and notification rows together. The decision
                // row was already committed by the earlier save.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateTroGiaTroCuoc(int id, BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                // The entity is loaded through the context, so the mapping on the next line writes
                // the form values onto that same tracked instance in place.
                D_BANGGIA_QUYETDINH giaBanLe = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                Mapper.Map<BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO>, D_BANGGIA_QUYETDINH>(model, giaBanLe);
                _repository.Update(giaBanLe);

                //update file
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    // An existing file is replaced only when FILE_CHANGED is true and new data is
                    // present. If FILE_CHANGED is false and data is present, the stored file is
                    // left as it is.
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        D_BANGGIA_FILE giaBanLeFile = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(giaBanLeFile);
                    }
                    // An empty or null DATA_FILE removes every file row for this decision,
                    // whatever FILE_CHANGED holds.
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else
                {
                    // With no stored file, any supplied data is added whether or not FILE_CHANGED
                    // is set.
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        D_BANGGIA_FILE giaBanLeFile = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(giaBanLeFile);
                    }
                }


                //tạo log 
                HI_BANGGIA_QUYETDINH logInfo = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = giaBanLe.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(logInfo);

                // Unlike create, the service type here comes from the form's LOAI_DICH_VU rather
                // than a fixed code.
                var tenLoaidichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                //Remove 

                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);

                // All notifications for this decision are deleted first, so after the save the
                // decision has only the one rebuilt below.
                try
                {
                    // The creator and date come from the model, not from userId and the current
                    // time. The text therefore requires model.NGAY_TAO to be set, or .Value
                    // throws.
                    var tb = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = giaBanLe.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + tenLoaidichvu +
                                    (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "")
                                    + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "")
                                    + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "")
                                    + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tb);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // A single save commits the mapped changes, the file changes, the history entry
                // and the new notification. The work done through _repository.Delete and Update
                // may not follow this save.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetAllTroGiaTroCuoc()
        {
        }

        public void DeleteTroGiaTroCuoc()
        {
        }
    }
}
