/*
 * Creates and revises price decisions together with their price rows, an optional attached file, a
 * history entry and a system notice. Create saves the decision header first, so the key it gets
 * back can be stamped onto the child rows, and then adds those rows and saves again. Update maps
 * the form onto the stored header, reconciles the attachment, replaces the decision's price rows
 * and notice, and logs a history entry before one final save. Both methods set the public flag
 * from the service-type configuration combined with the form's status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ZALVATIA.CSDLGIA.Services;

using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data;
using ZALVATIA.CSDLGIA.Data.Context;

using System.Linq.Expressions;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Data;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    /// <summary>
    /// Service for the D_DULIEU_BANGGIA_CTKCHT price rows keyed by int; all work goes through the
    /// repository passed to the base class and the CSDLGIA2Entities context it hands out.
    /// </summary>
    public class ThueCongTrinhKCHTService : GenericService<D_DULIEU_BANGGIA_CTKCHT, int>, IThueCongTrinhKCHTService
    {
        public ThueCongTrinhKCHTService(IRepository<int> repository)
            : base(repository)
        {

        }

        /// <summary>
        /// Adds a new decision from the form. When isCapNhat is 1 the decision is added as a new
        /// row, not written over the one it revises. The form's audit fields and the rows in
        /// ListBangGia are changed in place.
        /// </summary>
        public void CreateThueCongTrinhKCHT(int userId, BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> ThueCongTrinhKCHTData)
        {
            try
            {
                CSDLGIA2Entities db = _repository.GetDbContext<CSDLGIA2Entities>();

                // These values are set on the form before mapping, so they reach the header and
                // are reused later by the history and notice.
                ThueCongTrinhKCHTData.NGAY_TAO = DateTime.Now;
                ThueCongTrinhKCHTData.NGUOI_TAO = userId;
                ThueCongTrinhKCHTData.LOAI_DICH_VU = "CTKC";

                // Clearing the key keeps the mapped header from carrying the id of the decision
                // being revised.
                if (ThueCongTrinhKCHTData.isCapNhat == 1)
                {
                    ThueCongTrinhKCHTData.BANGGIA_QUYETDINH_ID = 0;
                }

                var newBangGiaQuyetDinh = Mapper.Map<D_BANGGIA_QUYETDINH>(ThueCongTrinhKCHTData);

                // The service type is looked up through the BangGiaQuyetDinhDTO view of
                // LOAI_DICH_VU. Its TRANG_THAI_CAU_HINH controls publishing and its
                // TEN_LOAI_DICHVU starts the notice text.
                var loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(p => p.ID == ((BangGiaQuyetDinhDTO)ThueCongTrinhKCHTData).LOAI_DICH_VU);
                // The header is public only when both TRANG_THAI_CAU_HINH and TRANG_THAI are 1.
                // For example, configuration 1 with status 0 gives false, and configuration 0
                // gives false whatever the status.
                if (loaiDichVu.TRANG_THAI_CAU_HINH == 1)
                {
                    if (ThueCongTrinhKCHTData.TRANG_THAI == 1)
                    {
                        newBangGiaQuyetDinh.TRANG_THAI_CONG_KHAI = true;
                    }
                    else
                    {
                        newBangGiaQuyetDinh.TRANG_THAI_CONG_KHAI = false;
                    }
                }
                else
                {
                    newBangGiaQuyetDinh.TRANG_THAI_CONG_KHAI = false;
                }

                db.Set<D_BANGGIA_QUYETDINH>().Add(newBangGiaQuyetDinh);

                // This first save must come before the loop below, because the loop and every
                // later child record read the header's BANGGIA_QUYETDINH_ID.
                db.SaveChanges();

                // Each price row is linked to the new header and stamped with the time and user
                // before the list is mapped. Any field not set here comes from the form unchanged.
                foreach (var item in ThueCongTrinhKCHTData.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = newBangGiaQuyetDinh.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var list_entity = Mapper.Map<ThueCongTrinhKCHTDTO[], D_DULIEU_BANGGIA_CTKCHT[]>(ThueCongTrinhKCHTData.ListBangGia.ToArray());

                db.Set<D_DULIEU_BANGGIA_CTKCHT>().AddRange(list_entity);

                // An attachment is stored only when DATA_FILE has content. Its text is saved as
                // ASCII bytes.
                if(!string.IsNullOrEmpty(ThueCongTrinhKCHTData.DATA_FILE))
                {
                    var dBangGiaFile = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = newBangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = ThueCongTrinhKCHTData.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(ThueCongTrinhKCHTData.DATA_FILE)
                    };

                    db.Set<D_BANGGIA_FILE>().Add(dBangGiaFile);
                }

                //Lịch sử
                var hisBangGiaQuyetDinh = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = newBangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = ThueCongTrinhKCHTData.NGAY_TAO,
                    NOI_DUNG = ThueCongTrinhKCHTData.isCapNhat == 0 ? ("Thêm mới quyết định " + (ThueCongTrinhKCHTData.SO_QUYET_DINH != null ? ThueCongTrinhKCHTData.SO_QUYET_DINH : "")) : (ThueCongTrinhKCHTData.LOAI_QUYET_DINH == 1 ? ("Cập nhật giá cho quyết định " + (ThueCongTrinhKCHTData.SO_QUYETDINH_TTBS != null ? ThueCongTrinhKCHTData.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (ThueCongTrinhKCHTData.SO_QUYET_DINH != null ? ThueCongTrinhKCHTData.SO_QUYET_DINH : "")) : ("Cập nhật giá cho quyết định " + (ThueCongTrinhKCHTData.SO_QUYETDINH_TTBS != null ? ThueCongTrinhKCHTData.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (ThueCongTrinhKCHTData.SO_QUYET_DINH != null ? ThueCongTrinhKCHTData.SO_QUYET_DINH : ""))),

                };

                // The history text depends on isCapNhat and LOAI_QUYET_DINH. isCapNhat 0 gives the
                // "Thêm mới" wording. Any other value with LOAI_QUYET_DINH 1 gives the "bổ sung"
                // wording, and any other LOAI_QUYET_DINH gives the "thay thế" wording. A null
                // decision number becomes an empty string.
                db.Set<HI_BANGGIA_QUYETDINH>().Add(hisBangGiaQuyetDinh);

                //THÔNG BÁO
                try
                {
                    // nội dung thông báo

                    var thongCao = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = newBangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = ThueCongTrinhKCHTData.NGUOI_TAO,
                        NGAY_TAO = ThueCongTrinhKCHTData.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu.TEN_LOAI_DICHVU
										+ (ThueCongTrinhKCHTData.HIEU_LUC_TU == null ? "" : " áp dụng từ ngày " + ThueCongTrinhKCHTData.HIEU_LUC_TU.Value.Day + " tháng " + ThueCongTrinhKCHTData.HIEU_LUC_TU.Value.Month + " năm " + ThueCongTrinhKCHTData.HIEU_LUC_TU.Value.Year)
                                        + (ThueCongTrinhKCHTData.HIEU_LUC_DEN == null ? "" : " đến ngày " + ThueCongTrinhKCHTData.HIEU_LUC_DEN.Value.Day + " tháng " + ThueCongTrinhKCHTData.HIEU_LUC_DEN.Value.Month + " năm " + ThueCongTrinhKCHTData.HIEU_LUC_DEN.Value.Year)
                                        + " được ban hành " + (ThueCongTrinhKCHTData.SO_QUYET_DINH == null ? "" : "kèm theo Quyết định " + ThueCongTrinhKCHTData.SO_QUYET_DINH)
                                        + " ngày " + ThueCongTrinhKCHTData.NGAY_TAO.Value.Day + " Tháng " + ThueCongTrinhKCHTData.NGAY_TAO.Value.Month + " năm " + ThueCongTrinhKCHTData.NGAY_TAO.Value.Year,
                    };

                    // The notice leaves out the validity range when HIEU_LUC_TU or HIEU_LUC_DEN is
                    // null. Day, month and year are joined as plain integers, so day 5 is written
                    // "5". NGAY_TAO.Value can be read here because it was set above.
                    db.Set<C_THONGBAO_HETHONG>().Add(thongCao);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // This second save writes the price rows, file, history and notice that were added
                // after the first save.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Rewrites the decision with the given id from the form. Its price rows and notice are
        /// deleted and built again from the model, while its file is kept, replaced or removed
        /// depending on FILE_CHANGED and DATA_FILE.
        /// </summary>
        public void UpdateThueCongTrinhKCHT(int id, BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO> model, int userId)
        {

            try
            {
                CSDLGIA2Entities db = _repository.GetDbContext<CSDLGIA2Entities>();
                // The header is loaded from the same context that later receives the new child
                // rows.
                var oldEntity = (from x in db.D_BANGGIA_QUYETDINH where x.BANGGIA_QUYETDINH_ID == id select x).FirstOrDefault();

                // The form is mapped onto the loaded entity itself, so fields the mapping does not
                // set keep their stored values.
                Mapper.Map<BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO>, D_BANGGIA_QUYETDINH>(model, oldEntity);

                var loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(p => p.ID == ((BangGiaQuyetDinhDTO)model).LOAI_DICH_VU);

                // Same publishing rule as on create: public only when TRANG_THAI_CAU_HINH and
                // TRANG_THAI are both 1.
                if(loaiDichVu.TRANG_THAI_CAU_HINH == 1)
                {
                    if(model.TRANG_THAI == 1)
                    {
                        oldEntity.TRANG_THAI_CONG_KHAI = true;
                    }
                    else
                    {
                        oldEntity.TRANG_THAI_CONG_KHAI = false;
                    }
                }
                else
                {
                    oldEntity.TRANG_THAI_CONG_KHAI = false;
                }

                this._repository.Update<D_BANGGIA_QUYETDINH>(oldEntity);

                // There are three file cases when a file already exists. A changed file with data
                // replaces the stored one, empty data deletes it, and an unchanged file with data
                // is left as it is. The two inner checks never both apply, since one needs
                // DATA_FILE set and the other needs it empty.
                if ((from x in db.D_BANGGIA_FILE where x.BANGGIA_QUYETDINH_ID == id select x).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);

                        var dBangGiaFile = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };

                        db.Set<D_BANGGIA_FILE>().Add(dBangGiaFile);
                    }
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }

                }
                else
                {
                    // With no stored file, one is added only when the form carries data.
                    // FILE_CHANGED is not checked on this path.
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        var dBangGiaFile = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };

                        db.Set<D_BANGGIA_FILE>().Add(dBangGiaFile);
                    
                    }
                }

                // Every existing price row of the decision is removed, so ListBangGia becomes the
                // complete new set, not a set of changes.
                _repository.Delete<D_DULIEU_BANGGIA_CTKCHT>(x => x.BANGGIA_QUYETDINH_ID == id);


                // Rows are stamped with the route id, not an id from the form, so every new row
                // belongs to this decision.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var list_entity = Mapper.Map<ThueCongTrinhKCHTDTO[], D_DULIEU_BANGGIA_CTKCHT[]>(model.ListBangGia.ToArray());

                db.Set<D_DULIEU_BANGGIA_CTKCHT>().AddRange(list_entity);

                // Unlike on create, the history always uses the single "Cập nhật" wording and
                // takes the current time.
                var hisBangGiaQuyetDinh = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = oldEntity.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };

                db.Set<HI_BANGGIA_QUYETDINH>().Add(hisBangGiaQuyetDinh);

                // Old notices for the decision are deleted before the rebuilt one is added. The
                // new notice takes NGUOI_TAO and NGAY_TAO from the model, not from userId or the
                // current time.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);

                try
                {
                    // nội dung thông báo

                    var thongCao = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = oldEntity.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu.TEN_LOAI_DICHVU
										+ (model.HIEU_LUC_TU == null ? "" : " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year)
                                        + (model.HIEU_LUC_DEN == null ? "" : " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year)
                                        + " được ban hành " + (model.SO_QUYET_DINH == null ? "" : "kèm theo Quyết định " + model.SO_QUYET_DINH)
                                        + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year,
                    };

                    db.Set<C_THONGBAO_HETHONG>().Add(thongCao);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // One save writes the new file, price rows, history and notice that were added to
                // the context.
                db.SaveChanges();

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


    }
}
