/*
 * Stores price decisions of the HHDVQDPL kind and their price lines through Entity Framework,
 * behind the generic service for D_DULIEU_BANGGIA_HHDVKHAC rows. Creation inserts the decision and
 * saves first, so that its generated key can be stamped onto the price lines, the optional
 * attached file, a history entry and a system notification, which a second SaveChanges commits.
 * Updating maps the form onto the stored decision, reconciles the attached file, replaces all
 * price lines and the notification, and appends a history entry. Deletion removes a decision's
 * file, history and price lines before the decision row, with one save at the end.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.HHDVQDPL
{
    /// <summary>
    /// Besides the generic repository calls, each method gets the CSDLGIA2Entities context directly
    /// to stage several entity types before saving.
    /// </summary>
    public class ServiceHHDVQDPL : GenericService<D_DULIEU_BANGGIA_HHDVKHAC, int>, IServiceHHDVQDPL
    {
        public ServiceHHDVQDPL(IRepository<int> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Stamps userId and the current time on the decision and on every price line. The form's
        /// isCapNhat flag chooses between a brand-new decision and one that supplements or replaces
        /// the earlier decision named by SO_QUYETDINH_TTBS.
        /// </summary>
        public async Task CreateHHDVQDPL(BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> model, int userId)
        {
            model.NGAY_TAO = DateTime.Now;
            model.NGUOI_TAO = userId;
            model.LOAI_DICH_VU = "HHDVQDPL";
            // The service-type name is read straight off the Find result, so a C_LOAI_DICHVU row
            // whose ID is the fixed code must exist. The name is used later in the notification
            // text.
            var tenLoaiDv = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
            if(model.isCapNhat == 1)
            {
                // Zeroing the incoming key makes the mapped decision a new row with its own
                // generated key, rather than a row carrying the id sent with the form.
                model.BANGGIA_QUYETDINH_ID = 0;
            }

            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var decisionData = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                context.Set<D_BANGGIA_QUYETDINH>().Add(decisionData);
                // This first save is what fills decisionData.BANGGIA_QUYETDINH_ID. The price
                // lines, file, history and notification below all copy that key, so they must be
                // built after this call.
                context.SaveChanges();
                foreach(var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = decisionData.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                    item.LOAI_DICH_VU = "HHDVQDPL";
                }
                // Mapping runs only after the loop, so the stamped key, creator, date and type are
                // copied into the entities.
                var bgData = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_HHDVKHAC[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDVKHAC>().AddRange(bgData);

                // The file content is stored as the ASCII bytes of the string, one byte per
                // character. The caller must therefore send it as ASCII text, because other
                // characters would become '?'.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var dataFile = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = decisionData.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(dataFile);
                }

                // The history text has three forms. When isCapNhat is 0 it records a new decision.
                // When isCapNhat is 1 and LOAI_QUYET_DINH is 1 it uses the supplemented wording,
                // and any other LOAI_QUYET_DINH uses the replaced wording. Null decision numbers
                // print as empty strings.
                var hiData = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = decisionData.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") :
                                                      model.LOAI_QUYET_DINH == 1 ? "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") :
                                                      "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hiData);
                try
                {
                    // Each effective-date clause appears only when its date has a value, and the
                    // decision-number clause only when SO_QUYET_DINH is not null. Dates print as
                    // unpadded numbers, so day 5 of month 3 shows as "5" and "3". NGAY_TAO.Value
                    // is safe here because it was set at the start of the method.
                    var tbData = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = decisionData.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + tenLoaiDv + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " " + "tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " " + "năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") + (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " " + "tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " " + "năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " " + "Tháng " + model.NGAY_TAO.Value.Month.ToString() + " " + "năm " + model.NGAY_TAO.Value.Year.ToString() + ""
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tbData);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // The second save commits the price lines, file, history and notification
                // together.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike creation, this keeps the decision's existing key. It rebuilds the price lines,
        /// file and notification around that key.
        /// </summary>
        public void UpdateHHDVQDPL(int id, BangGiaQuyetDinhFormDTO<HHDVQDPLDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var entity = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                // Maps the form onto the loaded entity in place, so the id stays the same. A
                // decision with this id has to exist for the mapping and the later entity reads.
                AutoMapper.Mapper.Map<BangGiaQuyetDinhFormDTO<HHDVQDPLDTO>, D_BANGGIA_QUYETDINH>(model, entity);
                _repository.Update(entity);


                // An existing file is only replaced when FILE_CHANGED is true. A separate check
                // deletes it when TEN_FILE is empty and the file was not changed.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true)
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        if (!string.IsNullOrEmpty(model.DATA_FILE))
                        {
                            var dataFile = new D_BANGGIA_FILE()
                            {
                                BANGGIA_QUYETDINH_ID = id,
                                TEN_FILE = model.TEN_FILE,
                                DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                            };
                            context.Set<D_BANGGIA_FILE>().Add(dataFile);
                        }
                    }
                    else if (string.IsNullOrEmpty(model.TEN_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var dataFile = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(dataFile);
                }

                // All stored price lines for the decision are removed and the whole submitted list
                // is added again, so any line left out of the form is dropped.
                _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);

                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    // Every line gets the current time as its creation date on each update.
                    // Earlier creation times of lines are not carried over.
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var bgData = AutoMapper.Mapper.Map<HHDVQDPLDTO[], D_DULIEU_BANGGIA_HHDVKHAC[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDVKHAC>().AddRange(bgData);

                // History entries are appended, so earlier entries stay in place.
                var hiData = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Chỉnh sửa quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hiData);

                var tenLoaiDv = _repository.Find<C_LOAI_DICHVU>(x => x.ID ==  model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                // The old notification is removed and rebuilt so that its text matches the new
                // dates and decision number. Unlike creation, NGAY_TAO comes from the form as
                // sent, so the caller must fill it for .Value to succeed.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                try
                {
                    var tbData = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = entity.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + tenLoaiDv + (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " " + "tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " " + "năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") + (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " " + "tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " " + "năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " " + "Tháng " + model.NGAY_TAO.Value.Month.ToString() + " " + "năm " + model.NGAY_TAO.Value.Year.ToString() + ""
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tbData);
                }
                catch (Exception ex)
                {
                    throw ex;
                }


                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes dependent rows before the decision row they reference.
        /// </summary>
        public void DeleteByQuyetDinhId(int id, int userId)
        {
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            // One save commits the queued changes of the preceding deletes.
            _repository.SaveChanges();
        }

        public void GetAllHHDVQDPL()
        {

        }

        public void GetHHDVQDPLById()
        {

        }
    }
}
