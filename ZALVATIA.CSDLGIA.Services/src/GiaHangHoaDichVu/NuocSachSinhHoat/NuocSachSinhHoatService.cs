/*
 * Creates and updates public water-price decisions for domestic clean water, and deletes them
 * along with every dependent row. Each write goes through the Entity Framework context taken from
 * the shared repository. A decision row carries the related records keyed by its ID: a supply-area
 * row, an optional attached file, the price rows, a history entry and a system notice. Create must
 * save the decision first to get its ID. Update and delete work on an existing ID.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.BangGiaQuyetDinh;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.NuocSachSinhHoat
{
    /// <summary>
    /// Service over D_DULIEU_BANGGIA_NSSH price rows with int keys; the inherited _repository is
    /// the only state its methods share.
    /// </summary>
    public class NuocSachSinhHoatService : GenericService<D_DULIEU_BANGGIA_NSSH, int>, INuocSachSinhHoatService
    {
        /// <summary>
        /// Hands the repository to the base service, which exposes it as _repository for the
        /// context lookups and deletes below.
        /// </summary>
        public NuocSachSinhHoatService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Stamps the model with the current time and user, then maps it to a decision entity.
        /// </summary>
        public async Task CreateNuocSachSinhHoat(BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO> model,int userId)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                var mapper = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                // The decision is public only when both the service type's TRANG_THAI_CAU_HINH and
                // the model's TRANG_THAI equal 1. For example, config 1 with status 2 gives false.
                // If no service type matches, loaidichvu is null and reading its property throws.
                var loaidichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                if (loaidichvu.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1)
                    {
                        mapper.TRANG_THAI_CONG_KHAI = true;
                    }
                    else mapper.TRANG_THAI_CONG_KHAI = false;
                }
                else mapper.TRANG_THAI_CONG_KHAI = false;
                dbContext.D_BANGGIA_QUYETDINH.Add(mapper);
                // The decision is saved on its own first so the key assigned on insert is present
                // in BANGGIA_QUYETDINH_ID before the child rows reference it.
                dbContext.SaveChanges();

                dbContext.D_BANGGIA_QUYETDINH_NSSH.Add(new D_BANGGIA_QUYETDINH_NSSH
                {
                    ID = Guid.NewGuid(),
                    D_BANGGIA_QUYETDINH_ID = mapper.BANGGIA_QUYETDINH_ID,
                    KHU_VUC_CAP_NUOC = model.KHU_VUC_CAP_NUOC,
                    DON_VI_CAP_NUOC = model.DON_VI_CAP_NUOC
                });
                dbContext.SaveChanges();

                // A file row is added only for a non-empty DATA_FILE. The string is stored as its
                // ASCII byte form, as received.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var files = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = mapper.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    dbContext.Set<D_BANGGIA_FILE>().Add(files);
                }

                // Each price DTO is stamped with the new decision ID, time and user before
                // mapping, so the mapped entities carry those values. A null ListBangGia throws
                // here.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = mapper.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var listBangGia = Mapper.Map<D_DULIEU_BANGGIA_NSSH[]>(model.ListBangGia.ToArray());
                dbContext.Set<D_DULIEU_BANGGIA_NSSH>().AddRange(listBangGia);

                // History text is "Thêm mới quyết định" plus the decision number, or nothing when
                // the number is null.
                var lichSuCapNhatBangGia = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = mapper.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                dbContext.Set<HI_BANGGIA_QUYETDINH>().Add(lichSuCapNhatBangGia);

                try
                {
                    // The notice gives the validity start and end as unpadded day, month and year
                    // numbers, each part omitted when its date has no value. The issue date comes
                    // from NGAY_TAO, which this method has just set, so .Value cannot fail here.
                    dbContext.Set<C_THONGBAO_HETHONG>().Add(new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = mapper.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaidichvu.TEN_LOAI_DICHVU +
                        (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") +
                         (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") +
                         " được ban hành " + (model.SO_QUYET_DINH != null ? " kèm theo Quyết định " +  model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    });
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // This save commits the file, price rows, history and notice together. The
                // decision and supply-area rows were already committed by the two earlier saves
                // and stay if it fails.
                dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites the decision and its related data in place, then returns the same id it was
        /// given.
        /// </summary>
        public int UpdateNuocSachSinhHoat(int id, BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO> model,int userId)
        {
            try
            {
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();

                var quyetDinh = dbContext.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                // AutoMapper copies the model onto the tracked entity. If no decision has this id,
                // quyetDinh is null and the calls after this fail.
                Mapper.Map(model, quyetDinh);

                var loaidichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                if (loaidichvu.TRANG_THAI_CAU_HINH == 1)
                {
                    if (model.TRANG_THAI == 1)
                    {
                        quyetDinh.TRANG_THAI_CONG_KHAI = true;
                    }
                    else quyetDinh.TRANG_THAI_CONG_KHAI = false;
                }
                else quyetDinh.TRANG_THAI_CONG_KHAI = false;
                _repository.Update(quyetDinh);

                // Keeps a single supply-area row per decision: it updates the existing one or
                // creates it when missing.
                var detail = dbContext.D_BANGGIA_QUYETDINH_NSSH.Where(x => x.D_BANGGIA_QUYETDINH_ID == quyetDinh.BANGGIA_QUYETDINH_ID).FirstOrDefault();
                if (detail != null)
                {
                    detail.DON_VI_CAP_NUOC = model.DON_VI_CAP_NUOC;
                    detail.KHU_VUC_CAP_NUOC = model.KHU_VUC_CAP_NUOC;
                }
                else
                {
                    dbContext.D_BANGGIA_QUYETDINH_NSSH.Add(new D_BANGGIA_QUYETDINH_NSSH
                    {
                        ID = Guid.NewGuid(),
                        D_BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        DON_VI_CAP_NUOC = model.DON_VI_CAP_NUOC,
                        KHU_VUC_CAP_NUOC = model.KHU_VUC_CAP_NUOC
                    });
                }

                // When a file exists, it is replaced only if FILE_CHANGED is true and new data is
                // present. It is removed when DATA_FILE is empty. It is left untouched when data
                // arrives but FILE_CHANGED is not true. When no file exists, one is added only for
                // non-empty data.
                if (dbContext.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        var files = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        dbContext.Set<D_BANGGIA_FILE>().Add(files);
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
                        var files = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        dbContext.Set<D_BANGGIA_FILE>().Add(files);
                    }
                }

                // Price rows are replaced wholesale: all existing rows for the decision are
                // deleted and the submitted list is inserted. An empty list therefore leaves the
                // decision with no prices.
                _repository.Delete<D_DULIEU_BANGGIA_NSSH>(x => x.BANGGIA_QUYETDINH_ID == id);

                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                var listBangGia = Mapper.Map<D_DULIEU_BANGGIA_NSSH[]>(model.ListBangGia.ToArray());
                dbContext.Set<D_DULIEU_BANGGIA_NSSH>().AddRange(listBangGia);

                // Unlike create, the history timestamp is the current time rather than the model's
                // NGAY_TAO.
                var lichSuCapNhatBangGia = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                dbContext.Set<HI_BANGGIA_QUYETDINH>().Add(lichSuCapNhatBangGia);
                // The old notice is removed before a new one is built, so the rows added here
                // leave one notice for this decision.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                try
                {
                    // The notice is built the same way as in create, but NGAY_TAO comes from the
                    // incoming model. A model without it makes .Value throw.
                    dbContext.Set<C_THONGBAO_HETHONG>().Add(new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaidichvu.TEN_LOAI_DICHVU +
                        (model.HIEU_LUC_TU.HasValue ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") +
                         (model.HIEU_LUC_DEN.HasValue ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") +
                         " được ban hành " + (model.SO_QUYET_DINH != null ? " kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    });
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // The file, supply-area, price, history and notice changes added to the context
                // are committed by this one call.
                dbContext.SaveChanges();
                return id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the decision after its file, history, price rows, supply-area row and notice, so the child rows are
        /// removed first and all deletions are saved in a single call.
        /// </summary>
        public void DeleteByQuyetDinhId(int id, int userId)
        {
            // The file, history, price and notice rows are matched on BANGGIA_QUYETDINH_ID. The
            // supply-area row is matched on D_BANGGIA_QUYETDINH_ID. An id with no rows simply
            // matches nothing.
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_NSSH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH_NSSH>(x => x.D_BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.SaveChanges();
        }

        public void GetAllNuocSachSinhHoat()
        {
        }

        public void GetNuocSachSinhHoatById()
        {
        }
    }
}
