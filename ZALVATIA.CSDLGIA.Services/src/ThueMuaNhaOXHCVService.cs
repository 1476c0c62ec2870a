/*
 * Creates and updates a price decision record together with its detail price rows, an optional
 * attached file, a history entry and a system notification. Both methods first set the decision's
 * publication flag from the service type's configuration and the submitted status, then attach
 * child rows keyed by the decision id. Creation saves the decision before building the children,
 * because their foreign key is the id assigned on insert. Update reuses the given id, replaces the
 * detail rows and the notification, and adjusts the file row according to what was submitted.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Linq;
using System.Collections.Generic;
using AutoMapper;
using System.Data.Entity;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Both methods use the inherited _repository for its Find, Update and Delete calls and also to
    /// reach the CSDLGIA2Entities context they add entities to.
    /// </summary>
    public class ThueMuaNhaOXHCVService : GenericService<D_DULIEU_BANGGIA_TNOXH, int>, IThueMuaNhaOXHCVService
    {
        public ThueMuaNhaOXHCVService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// The caller must supply a non-null ListBangGia. Any NGAY_TAO or NGUOI_TAO already on the
        /// model is overwritten.
        /// </summary>
        public void CreateThueMuaNhaOXHCV(BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> model, int userId) {
            try
            {
                // Stamping the model before mapping gives the decision, history and notification
                // the same creation time and user. The notification's NGAY_TAO.Value relies on it
                // being set here.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;

                //CreateOrEdit

                if (model.isCapNhat == 1)
                {
                    // The submitted key is cleared so the decision mapped below does not carry it.
                    model.BANGGIA_QUYETDINH_ID = 0;
                }

                //Create bảng giá quyết định
                CSDLGIA2Entities context = this._repository.GetDbContext<CSDLGIA2Entities>();
                D_BANGGIA_QUYETDINH bangGiaQuyetDinhCreate = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                // A matching service type must exist, since TRANG_THAI_CAU_HINH and
                // TEN_LOAI_DICHVU are read from it without a null check.
                var loaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                // The publication flag is true only when the configuration status is 1 and
                // TRANG_THAI is 1. For example, configuration 1 with status 0, or configuration 0
                // with status 1, both give false.
                if (loaiDichVu.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1)
                    {
                        bangGiaQuyetDinhCreate.TRANG_THAI_CONG_KHAI = true;

                    }
                    else
                    {
                        bangGiaQuyetDinhCreate.TRANG_THAI_CONG_KHAI = false;
                    }
                }
                else
                {
                    bangGiaQuyetDinhCreate.TRANG_THAI_CONG_KHAI = false;
                }
                context.Set<D_BANGGIA_QUYETDINH>().Add(bangGiaQuyetDinhCreate);
                // The decision is saved on its own first so its key is set on the entity before
                // the detail rows, file, history and notification copy it.
                context.SaveChanges();

                //create cac gia chi tieu
                foreach (var baogia in model.ListBangGia)
                {
                    // Each detail DTO gets the new decision's key and the creating user before
                    // mapping. Its NGAY_TAO is read again per row, so it can differ slightly from
                    // the decision's timestamp.
                    baogia.BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhCreate.BANGGIA_QUYETDINH_ID;
                    baogia.NGAY_TAO = DateTime.Now;
                    baogia.NGUOI_TAO = userId;
                }
                // An empty ListBangGia adds no detail rows, but the decision saved above is still
                // kept.
                D_DULIEU_BANGGIA_TNOXH[] dataBaoGiaCreate = Mapper.Map<ThueMuaNhaOXHCVDTO[], D_DULIEU_BANGGIA_TNOXH[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_TNOXH>().AddRange(dataBaoGiaCreate);
                //create file
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    // The file content arrives as a string and is stored as its ASCII bytes. No
                    // file row is added for a null or empty string.
                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhCreate.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }
                //Create lịch sử
                HI_BANGGIA_QUYETDINH hisCapNhat = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhCreate.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0
                    ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                    : (model.LOAI_QUYET_DINH == 1
                    ? "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                    : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")),
                };
                // The history text says "Thêm mới" only when isCapNhat is 0. Any other value gives
                // update wording that names SO_QUYETDINH_TTBS, phrased as "bổ sung" when
                // LOAI_QUYET_DINH is 1 and "thay thế" otherwise. A null decision number becomes an
                // empty string.
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hisCapNhat);
                //Tao thong bao cap nhat
                try
                {
                    // Each effective-date phrase is dropped when its date is null, and the "kèm
                    // theo Quyết định" phrase is dropped when SO_QUYET_DINH is null. The closing
                    // date is always the creation time.
                    C_THONGBAO_HETHONG thongBao = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = bangGiaQuyetDinhCreate.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU == null ? "" : " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year) + (model.HIEU_LUC_DEN == null ? "" : " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year) + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year,
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(thongBao);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // This save commits the details, file, history and notification together. The
                // decision row was already written by the earlier save.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The decision with this id must exist, because the loaded entity is used without a null
        /// check. Unlike creation, this method does not set model.NGAY_TAO, yet the notification
        /// reads it with .Value, so the caller must supply it.
        /// </summary>
        public void UpdateThueMuaNhaOXHCV(int id, BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO> model, int userId) {
            CSDLGIA2Entities context = this._repository.GetDbContext<CSDLGIA2Entities>();
            //Update bang gia quyet dinh
            D_BANGGIA_QUYETDINH bangGiaQuyetDinh = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
            // Copies the form onto the entity loaded from the context instead of creating a new
            // one.
            Mapper.Map<BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO>, D_BANGGIA_QUYETDINH>(model, bangGiaQuyetDinh);
            var loaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
            // Same publication rule as in creation.
            if (loaiDichVu.TRANG_THAI_CAU_HINH == 1)
            {
                if (model.TRANG_THAI == 1)
                {
                    bangGiaQuyetDinh.TRANG_THAI_CONG_KHAI = true;

                }
                else
                {
                    bangGiaQuyetDinh.TRANG_THAI_CONG_KHAI = false;
                }
            }
            else
            {
                bangGiaQuyetDinh.TRANG_THAI_CONG_KHAI = false;
            }
            this._repository.Update(bangGiaQuyetDinh);

            //Xóa đi thêm lại các giá trị
            this._repository.Delete<D_DULIEU_BANGGIA_TNOXH>(x => x.BANGGIA_QUYETDINH_ID == id);
            //create cac gia chi tieu
            foreach (var baogia in model.ListBangGia)
            {
                // Detail rows are replaced wholesale. The rows for this id were deleted just
                // above, and each submitted row is re-added with this id and a fresh time and
                // user, so earlier creation stamps are not kept.
                baogia.BANGGIA_QUYETDINH_ID = id;
                baogia.NGAY_TAO = DateTime.Now;
                baogia.NGUOI_TAO = userId;
            }
            D_DULIEU_BANGGIA_TNOXH[] dataBaoGiaCreate = Mapper.Map<ThueMuaNhaOXHCVDTO[], D_DULIEU_BANGGIA_TNOXH[]>(model.ListBangGia.ToArray());
            context.Set<D_DULIEU_BANGGIA_TNOXH>().AddRange(dataBaoGiaCreate);
            // If a file exists and FILE_CHANGED is true with data present, the file is replaced.
            // An existing file is deleted when the data is empty, and kept when FILE_CHANGED is
            // not true and data is present. With no existing file, one is created only when data
            // is present.
            if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
            {
                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                {
                    this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    D_BANGGIA_FILE file1 = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file1);
                }
                if (string.IsNullOrEmpty(model.DATA_FILE))
                {
                    this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                }
            }
            else if (!string.IsNullOrEmpty(model.DATA_FILE))
            {
                //create file
                D_BANGGIA_FILE file1 = new D_BANGGIA_FILE()
                {
                    BANGGIA_QUYETDINH_ID = id,
                    TEN_FILE = model.TEN_FILE,
                    DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                };
                context.Set<D_BANGGIA_FILE>().Add(file1);
            }
            //Create lịch sử
            HI_BANGGIA_QUYETDINH hisCapNhat = new HI_BANGGIA_QUYETDINH()
            {
                BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : ""),
            };
            context.Set<HI_BANGGIA_QUYETDINH>().Add(hisCapNhat);
            // Earlier notifications for this decision are deleted, so the one built below is the
            // only one added for it.
            this._repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            //Tao thong bao cap nhat
            try
            {
                C_THONGBAO_HETHONG thongBao = new C_THONGBAO_HETHONG()
                {
                    BANGGIA_QUYETDINH_ID = bangGiaQuyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + loaiDichVu.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU == null ? "" : " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year) + (model.HIEU_LUC_DEN == null ? "" : " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year) + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year,
                };
                context.Set<C_THONGBAO_HETHONG>().Add(thongBao);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // One save commits the new details, file row, history and notification added to the
            // context.
            context.SaveChanges();
        }
    }
}
