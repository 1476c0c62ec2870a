/*
 * Saves and revises the price-frame tables for rental and purchase of social housing, each
 * attached to a decision header record. Create writes the header first and saves it so its key can
 * be stamped onto the price rows, the optional attached file, a history entry and a system notice,
 * which are then saved together. Update maps the form onto the existing header, deletes and
 * re-adds all of its price rows, adds, replaces or removes the attached file, logs a history entry
 * and rebuilds the notice. Both methods go through the repository and the context it hands out,
 * and change the form model in place as they run.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services.KhungGiaThueMuaNhaOXHCV
{
    /// <summary>
    /// Generic service over the price-row entity with an int key; the inherited repository is used
    /// both directly and through the database context it returns.
    /// </summary>
    public class KhungGiaThueMuaNhaOXHCVService : GenericService<D_DULIEU_BANGGIA_KGTNOXH, int>, IKhungGiaThueMuaNhaOXHCVService
    {
        public KhungGiaThueMuaNhaOXHCVService(IRepository<int> repository)
            : base(repository)
        {

        }

        /// <summary>
        /// Changes the passed model: it sets its creator and creation time, may clear its header
        /// key, and stamps every row in ListBangGia.
        /// </summary>
        public void CreateKhungGiaThueMuaNhaOXHCV(BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> model, int userId)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;

                // The service-type name is read before any writes because it opens the notice text
                // built further down.
                var loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                //update nếu quyết định thay đổi
                if (model.isCapNhat == 1)
                {
                    // Clearing the key makes the mapped header go in as a new row, so a changed
                    // decision is kept as a separate record.
                    model.BANGGIA_QUYETDINH_ID = 0;
                }
                var db = this._repository.GetDbContext<CSDLGIA2Entities>();

                var item = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                db.Set<D_BANGGIA_QUYETDINH>().Add(item);
                // This first save has to come before the loop below so that item's key is filled
                // in; the child rows, file, history and notice all copy that key.
                db.SaveChanges();

                foreach (var temp in model.ListBangGia)
                {
                    temp.BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID;
                    // Each row gets its own DateTime.Now, which can be slightly later than the
                    // header's NGAY_TAO.
                    temp.NGAY_TAO = DateTime.Now;
                    temp.NGUOI_TAO = userId;
                }

                // Mapping happens after the stamping loop so the entities carry the header key,
                // creator and time.
                var giaList = Mapper.Map<KhungGiaThueMuaNhaOXHCVDTO[], D_DULIEU_BANGGIA_KGTNOXH[]>(model.ListBangGia.ToArray());
                db.Set<D_DULIEU_BANGGIA_KGTNOXH>().AddRange(giaList);

                // A file row is added only when file content was sent; its text is stored as ASCII
                // bytes.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(file);
                }

                // The history text picks one of three forms. isCapNhat 0 gives the add wording;
                // any other value gives the update wording, either "replaced by" or, when
                // LOAI_QUYET_DINH is 1, "supplemented by". For example, with TTBS "12" and SO "34"
                // that last case reads "Cập nhật giá cho quyết định 12 được bổ sung bởi quyết định
                // 34". A null number becomes an empty string.
                var timeline = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") : (model.LOAI_QUYET_DINH != 1 ? ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")) :
                    ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")))
                };
                db.Set<HI_BANGGIA_QUYETDINH>().Add(timeline);

                try
                {
                    // The notice text is "Bảng" plus the service type, the optional from and to
                    // dates, "được ban hành", the optional decision number and the creation date.
                    // Each date part is left out when that value is missing.
                    C_THONGBAO_HETHONG thongbao = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "")
                        + (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString()
                        + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành "
                        + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "")
                        + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                    };
                    db.Set<C_THONGBAO_HETHONG>().Add(thongbao);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // The second save writes the rows, file, history and notice in one call.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// The price rows are replaced as a whole set, not compared one by one, so ListBangGia must
        /// hold every row the decision should keep.
        /// </summary>
        public void UpdateKhungGiaThueMuaNhaOXHCV(int id, BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO> model, int userId)
        {
            var db = this._repository.GetDbContext<CSDLGIA2Entities>();
            var bangGiaQuyetdinh = db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
            var loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
            // Form values are copied onto the loaded header entity, which is then passed to the
            // repository's update.
            Mapper.Map(model, bangGiaQuyetdinh);
            this._repository.Update<D_BANGGIA_QUYETDINH>(bangGiaQuyetdinh);

            // Old rows go before the new ones are added, so after saving the decision has only the
            // submitted rows.
            this._repository.Delete<D_DULIEU_BANGGIA_KGTNOXH>(x => x.BANGGIA_QUYETDINH_ID == id);

            foreach (var temp in model.ListBangGia)
            {
                temp.BANGGIA_QUYETDINH_ID = id;
                temp.NGAY_TAO = DateTime.Now;
                temp.NGUOI_TAO = userId;
            }

            var giaList = Mapper.Map<KhungGiaThueMuaNhaOXHCVDTO[], D_DULIEU_BANGGIA_KGTNOXH[]>(model.ListBangGia.ToArray());
            db.Set<D_DULIEU_BANGGIA_KGTNOXH>().AddRange(giaList);

            // Outcomes of the file step: an existing file is replaced when FILE_CHANGED is true
            // and content is sent; it is deleted when no content is sent; it is kept when content
            // is sent but FILE_CHANGED is not true. With no existing file, any content sent is
            // added.
            if (db.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
            {
                //xóa file và thêm lại
                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                {
                    this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(file);
                }

                //xóa file khi cập nhật
                if (string.IsNullOrEmpty(model.DATA_FILE))
                {
                    this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                }
            }

            else
            {
                //thêm mới file nếu update nhưng file null
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(file);
                }
            }

            // The update history uses the current time, not the form's NGAY_TAO.
            var timeline = new HI_BANGGIA_QUYETDINH()
            {
                BANGGIA_QUYETDINH_ID = bangGiaQuyetdinh.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
            };
            db.Set<HI_BANGGIA_QUYETDINH>().Add(timeline);
            // Notices already held for this decision are deleted, so only the rebuilt notice below
            // remains.
            this._repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            try
            {
                // Unlike in Create, NGUOI_TAO and NGAY_TAO here come from the form as sent, so
                // NGAY_TAO must have a value for the closing date part.
                C_THONGBAO_HETHONG thongbao = new C_THONGBAO_HETHONG()
                {
                    BANGGIA_QUYETDINH_ID = bangGiaQuyetdinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + loaiDichVu + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString()
                    + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") +
                    (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString()
                    + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành "
                    + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "")
                    + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                };
                db.Set<C_THONGBAO_HETHONG>().Add(thongbao);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // A single save sends everything added to the context during this call.
            db.SaveChanges();
        }
    }
}
