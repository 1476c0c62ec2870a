/*
 * Creates and updates one price-decision record of type D_BANGGIA_QUYETDINH together with its
 * D_DULIEU_BANGGIA_DGQSDD detail rows, an optional attached file, a history entry and a system
 * notification, all through the CSDLGIA2Entities context taken from the repository. Creating saves
 * the header first, so that its generated key can be stamped on every child row before a second
 * save. Updating maps the form onto the stored header, replaces the detail rows and notifications
 * for that id, reconciles the file and saves once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// The repository passed to the constructor is kept by the generic base as _repository. The
    /// methods use it for Find, Update and Delete, and also to get the EF context they add entities
    /// to.
    /// </summary>
    public class DauGiaQSDDatService : GenericService<D_DULIEU_BANGGIA_DGQSDD, int>, IDauGiaQSDDatService
    {
        public DauGiaQSDDatService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Calls SaveChanges twice. The first call stores the header, and the second stores the
        /// children that refer to its key.
        /// </summary>
        public void CreateDauGiaQSDDat(BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> model, int userId)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                // When isCapNhat is 1, the ID is reset to 0 so the mapped header is added as a new
                // record. The number of the decision it amends then appears only in the history
                // text, through SO_QUYETDINH_TTBS.
                if (model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                }
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var datasave = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                C_LOAI_DICHVU loaidichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                // TRANG_THAI_CONG_KHAI is true only when the service type's TRANG_THAI_CAU_HINH is
                // 1 and the form's TRANG_THAI is 1. For example, a config value of 1 with a status
                // of 0 gives false, and a config value of 0 gives false whatever the status.
                if (loaidichvu.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1)
                        datasave.TRANG_THAI_CONG_KHAI = true;
                    else
                        datasave.TRANG_THAI_CONG_KHAI = false;
                }
                else
                {
                    datasave.TRANG_THAI_CONG_KHAI = false;
                }
                context.Set<D_BANGGIA_QUYETDINH>().Add(datasave);
                // This save must come before the loops below, so that the key assigned on insert
                // is read back into datasave.BANGGIA_QUYETDINH_ID. The details, file, history and
                // notification all copy that key.
                context.SaveChanges();

                //Danh sách bảng giá
                foreach (var item in model.ListBangGia)
                {
                    //Đồng bộ khóa ngoại table detail
                    item.BANGGIA_QUYETDINH_ID = datasave.BANGGIA_QUYETDINH_ID;
                    // Each detail row gets its own DateTime.Now, so its time can differ slightly
                    // from the header's NGAY_TAO.
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;

                }
                // The mapping runs after the stamping loop, so the foreign key, time and user
                // reach the entities.
                var datadetail = Mapper.Map<DauGiaQSDDatDTO[], D_DULIEU_BANGGIA_DGQSDD[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_DGQSDD>().AddRange(datadetail);

                // A file row is added only for a non-empty DATA_FILE, and the string is stored as
                // its ASCII bytes.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = datasave.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }

                // When isCapNhat is 0, the history text says the decision was added. Otherwise
                // LOAI_QUYET_DINH 1 selects the wording for supplemented and any other value the
                // wording for replaced. A null decision number becomes an empty string in each
                // case.
                var hmhis = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = datasave.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0
                        ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                        : (model.LOAI_QUYET_DINH == 1
                            ? "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                            : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : ""))
                };

                context.Set<HI_BANGGIA_QUYETDINH>().Add(hmhis);

                try
                {
                    // The notice text joins the service type name, the effective from and to dates
                    // when present (as day, month and year), the decision number when present, and
                    // the creation date. NGAY_TAO always has a value here because it was set at
                    // the start of the method.
                    var info = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = datasave.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaidichvu.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };

                    context.Set<C_THONGBAO_HETHONG>().Add(info);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Commits the details, file, history and notification added since the first save
                // in one call.
                context.SaveChanges();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateDauGiaQSDDat(int id, BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> model, int userId)
        {
            var context = _repository.GetDbContext<CSDLGIA2Entities>();
            // Loads the tracked header, so the mapping below changes that entity directly.
            var data = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

            // Copies the form values onto the loaded entity in place instead of creating a new
            // one.
            Mapper.Map(model, data);
            C_LOAI_DICHVU loaidichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
            // Uses the same visibility rule as creation: public only when the config value is 1
            // and the status is 1.
            if (loaidichvu.TRANG_THAI_CAU_HINH == 1)
            {
                if (model.TRANG_THAI == 1)
                    data.TRANG_THAI_CONG_KHAI = true;
                else
                    data.TRANG_THAI_CONG_KHAI = false;
            }
            else
            {
                data.TRANG_THAI_CONG_KHAI = false;
            }
            _repository.Update(data);

            // Every existing detail row for this id is removed and the list is added again from
            // the model. An empty ListBangGia therefore leaves the decision with no detail rows.
            _repository.Delete<D_DULIEU_BANGGIA_DGQSDD>(x => x.BANGGIA_QUYETDINH_ID == id);

            foreach (var item in model.ListBangGia)
            {
                //Đồng bộ khóa ngoại table detail
                item.BANGGIA_QUYETDINH_ID = id;
                // The creation time of each re-added detail is reset to now on every update.
                item.NGAY_TAO = DateTime.Now;
                item.NGUOI_TAO = userId;

            }
            var datadetail = Mapper.Map<DauGiaQSDDatDTO[], D_DULIEU_BANGGIA_DGQSDD[]>(model.ListBangGia.ToArray());
            context.Set<D_DULIEU_BANGGIA_DGQSDD>().AddRange(datadetail);

            // When a file already exists, FILE_CHANGED true with new data replaces it, and empty
            // data deletes it. New data without FILE_CHANGED set to true keeps the old file. When
            // no file exists, non-empty data adds one.
            if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
            {
                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    var file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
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
                    var file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }
            }


            // The history entry uses the current time and a generic update wording, unlike
            // creation, which uses model.NGAY_TAO.
            var hmhis = new HI_BANGGIA_QUYETDINH()
            {
                BANGGIA_QUYETDINH_ID = data.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
            };

            context.Set<HI_BANGGIA_QUYETDINH>().Add(hmhis);
            // The earlier notifications for this id are deleted, so exactly one rebuilt
            // notification is added below.
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            try
            {
                // This method never sets model.NGAY_TAO, so the form must supply it. The text
                // reads NGAY_TAO.Value.
                var info = new C_THONGBAO_HETHONG()
                {
                    BANGGIA_QUYETDINH_ID = data.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + loaidichvu.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year

                };

                context.Set<C_THONGBAO_HETHONG>().Add(info);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // This single save commits the header changes, the new details, the file change, the
            // history and the notification together.
            context.SaveChanges();
        }
    }
}
