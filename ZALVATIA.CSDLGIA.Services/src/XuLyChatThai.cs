/*
 * Saves, updates and deletes a price-table decision (D_BANGGIA_QUYETDINH) together with the rows
 * linked to it by BANGGIA_QUYETDINH_ID: an optional attached file, the D_DULIEU_BANGGIA_XLVCR
 * price rows, a history entry and a system notification. Create and Update both map the form DTO
 * onto the decision and derive its public flag from the service type's configuration and the form
 * status. They then add the dependent rows to the same EF context and commit them with
 * SaveChanges. Update replaces the price rows and the notification outright instead of merging
 * them, while history entries pile up. DeleteByQuyetDinhId removes the four dependent row types
 * before the decision itself.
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

namespace ZALVATIA.CSDLGIA.Services
{
    public class XuLyChatThai : GenericService<D_DULIEU_BANGGIA_XLVCR, int>, IXuLyChatThai
    {

        public XuLyChatThai(IRepository<int> repository)
            : base(repository)
        {
           

        }



        /// <summary>
        /// Stamps the creation time and user on the form, then saves the decision on its own. After
        /// that it adds the file, price rows, history and notification and saves a second time.
        /// Nothing is returned, so the new key is only available on the saved entity.
        /// </summary>
        public async Task Create(BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> model, int userId)
        {
            model.NGAY_TAO = DateTime.Now;
            model.NGUOI_TAO = userId;
            try
            {
                // A status of 1 marks the decision as sent. NGAY_GUI is stamped here, before the
                // mapping below, so the value is copied onto the entity.
                if (model.TRANG_THAI == 1)
                {
                    model.NGAY_GUI = DateTime.Now;
                }

                CSDLGIA2Entities context = _repository.GetDbContext<CSDLGIA2Entities>();
                D_BANGGIA_QUYETDINH quyetDinh = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                var loaidv = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                // The decision is public only when both the service type's TRANG_THAI_CAU_HINH and
                // the form's TRANG_THAI equal 1. For example, config 1 with status 0 gives false,
                // and config 0 with status 1 also gives false.
                if (loaidv.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1)
                    {
                        quyetDinh.TRANG_THAI_CONG_KHAI = true;
                    }
                    else
                    {
                        quyetDinh.TRANG_THAI_CONG_KHAI = false;
                    }
                }
                else
                {
                    quyetDinh.TRANG_THAI_CONG_KHAI = false;
                }
                context.Set<D_BANGGIA_QUYETDINH>().Add(quyetDinh);
                // This first save lets EF fill in the decision's generated BANGGIA_QUYETDINH_ID,
                // which every child row below copies. Adding the children before this save would
                // copy the key before it is assigned.
                context.SaveChanges();



                // A file row is written only when file content was sent. The string's characters
                // are stored as ASCII bytes as they stand, without any decoding.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),

                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }


                // The key, time and user are stamped on the DTOs before the mapping below, because
                // the mapped entities take their values from these fields.
                foreach (var xuLyRac in model.ListBangGia)
                {

                    xuLyRac.BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID;
                    xuLyRac.NGAY_TAO = DateTime.Now;
                    xuLyRac.NGUOI_TAO = userId;



                }

                // Each price-row DTO becomes one entity, and the whole array is added in one call.
                var arrDelete = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_XLVCR[]>(model.ListBangGia.ToArray());

                context.Set<D_DULIEU_BANGGIA_XLVCR>().AddRange(arrDelete);
                

                // The history text is a fixed phrase followed by the decision number, or by
                // nothing when SO_QUYET_DINH is null.
                HI_BANGGIA_QUYETDINH oHI_BANGGIA_QUYETDINH = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(oHI_BANGGIA_QUYETDINH);

                //thông báo cho người dùng
                try
                {
                    // The message joins the service type name, an optional effective-from and
                    // effective-to date, the optional decision number and the creation date. Each
                    // date is written as separate day, month and year integers, so day 5 appears
                    // as "5", not "05". NGAY_TAO.Value is safe here because Create set it at the
                    // top.
                    C_THONGBAO_HETHONG noti = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaidv.TEN_LOAI_DICHVU +
                                    (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") +
                                    (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") +
                                    " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") +
                                    " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(noti);
                }
                catch (Exception noti)
                {
                    throw noti;
                }

                // Every catch rethrows, so validation and update errors from this second save
                // reach the caller.
                try
                {
                    context.SaveChanges();

                }
                catch (System.Data.Entity.Validation.DbEntityValidationException)
                {
                    throw;
                }
                catch (System.Data.Entity.Infrastructure.DbUpdateException)
                {

                    throw;
                }
                catch (Exception)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }



        }

        /// <summary>
        /// Returns the id it was given. The decision must already exist, because its loaded entity
        /// is overwritten in place with the form's values.
        /// </summary>
        public int Update(int id, BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> model, int userId)
        {
            try
            {
                //cập nhật quyết định bảng giá

                CSDLGIA2Entities context = _repository.GetDbContext<CSDLGIA2Entities>();
                D_BANGGIA_QUYETDINH quyetdinh = _repository.FirstOrDefault<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);

                // NGAY_GUI is set before the mapping so that sending the form with status 1 moves
                // the new time onto the entity.
                if (model.TRANG_THAI == 1)
                {
                    model.NGAY_GUI = DateTime.Now;
                }

                // Copies the form onto the tracked entity in place, instead of creating a new
                // instance.
                AutoMapper.Mapper.Map(model, quyetdinh);
                var loaidv = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                // Uses the same public-flag rule as Create: the flag is true only when both the
                // configuration value and the status are 1.
                if (loaidv.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1)
                    {
                        quyetdinh.TRANG_THAI_CONG_KHAI = true;
                    }
                    else
                    {
                        quyetdinh.TRANG_THAI_CONG_KHAI = false;
                    }
                }
                else
                {
                    quyetdinh.TRANG_THAI_CONG_KHAI = false;
                }
                _repository.Update<D_BANGGIA_QUYETDINH>(quyetdinh);

                //cập nhật file đính kèm

                if (_repository.Count<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id) > 0)
                {
                    // When the decision already has a file, there are three cases. A changed file
                    // with content deletes the old one and adds the new one. Empty content deletes
                    // the file. Content that is not flagged as changed keeps the file untouched.
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),

                        };
                        context.Set<D_BANGGIA_FILE>().Add(file);
                    }


                    // This check runs after the one above. An empty DATA_FILE removes the
                    // attachment whether or not FILE_CHANGED is set.
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else
                {
                    // With no stored file yet, any content sent is added without checking
                    // FILE_CHANGED.
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),

                        };
                        context.Set<D_BANGGIA_FILE>().Add(file);
                    }
                }


                //cập nhật bảng giá

                _repository.Delete<D_DULIEU_BANGGIA_XLVCR>(x => x.BANGGIA_QUYETDINH_ID == id);

                // The price rows are fully replaced. All old rows for this decision were deleted
                // just above, and every row in the form is inserted fresh with a new creation time
                // and user.
                foreach (var xuLyRac in model.ListBangGia)
                {

                    xuLyRac.BANGGIA_QUYETDINH_ID = id;
                    xuLyRac.NGAY_TAO = DateTime.Now;
                    xuLyRac.NGUOI_TAO = userId;

                }


                var arrDelete = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_XLVCR[]>(model.ListBangGia.ToArray());

                context.Set<D_DULIEU_BANGGIA_XLVCR>().AddRange(arrDelete);
               

                //lịch sử
                HI_BANGGIA_QUYETDINH oHI_BANGGIA_QUYETDINH = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(oHI_BANGGIA_QUYETDINH);

                //thông báo cho người dùng
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                try
                {
                    C_THONGBAO_HETHONG noti = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaidv.TEN_LOAI_DICHVU +
                                    (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") +
                                    (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") +
                                    " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") +
                                    " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(noti);
                }
                catch (Exception noti)
                {
                    throw noti;
                }



                // A single save commits everything this method added to the context.
                context.SaveChanges();


                return id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The file, history, price rows and notifications are deleted before the decision row that
        /// they reference. One SaveChanges at the end commits all of it.
        /// </summary>
        public void DeleteByQuyetDinhId(int id, int userId)
        {
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_XLVCR>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);

            _repository.SaveChanges();
        }

       
    }
}
