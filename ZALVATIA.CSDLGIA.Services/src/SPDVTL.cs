/*
 * Saves a price decision (D_BANGGIA_QUYETDINH) together with an optional attached file, two lists
 * of price rows, a history entry and a system notice. Create first inserts and saves the decision
 * so that its key exists. Only then does it attach child rows that carry BANGGIA_QUYETDINH_ID.
 * Update overwrites the tracked decision, replaces its file, rows and notice, and appends a new
 * history entry. DeleteByQuyetDinhId removes every dependent table before the decision itself.
 * Create and Update both set TRANG_THAI_CONG_KHAI to true only when the service type's
 * TRANG_THAI_CAU_HINH and the model's TRANG_THAI are both 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Diagnostics;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Context;
using AutoMapper;
using System.Data.Entity;
using System.Data.Entity.Validation;
using ZALVATIA.Utils.Service;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Generic service keyed by int over D_DULIEU_BANGGIA_SPDVTL_LUA, adding decision-level
    /// operations for ISPDVTL on top of the inherited repository operations.
    /// </summary>
    public class SPDVTL : GenericService<D_DULIEU_BANGGIA_SPDVTL_LUA, int>, ISPDVTL
    {
        /// <summary>
        /// The repository goes to GenericService, which exposes it as _repository for all methods
        /// below.
        /// </summary>
        public SPDVTL(IRepository<int> repository)
            : base(repository) { }

        /// <summary>
        /// Thêm mới quyết định bảng giá
        /// </summary>
        public async Task Create(BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> model, int userId)
        {
            try
            {
                // Every entity added to this context in Create is written by the SaveChanges calls
                // further down, not when Add is called.
                var context = _repository.GetDbContext<CSDLGIA2Entities>();

                // These are set on the model before Mapper.Map so the mapping can carry them.
                // NGAY_TAO is read later with .Value for the history and notice, so this
                // assignment keeps it non-null there.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;

                // NGAY_GUI is stamped only for status 1; any other status keeps whatever the
                // caller sent.
                if (model.TRANG_THAI == 1)
                {
                    model.NGAY_GUI = DateTime.Now;
                }

                var quyetDinh = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                // The service type record supplies both the configuration flag checked below and
                // TEN_LOAI_DICHVU used in the notice text.
                var lpdv = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);

                // Publication needs both flags at 1. For example, config 1 with status 1 gives
                // true, config 1 with status 0 gives false, and config 0 gives false whatever the
                // status.
                if (lpdv.TRANG_THAI_CAU_HINH == 1)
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
                // This first save writes the decision on its own, so the key it receives on insert
                // can be copied into the file, rows, history and notice below. The children are
                // then committed by a separate, later save.
                context.SaveChanges();

                // A file row is added only when DATA_FILE is non-empty; the string is stored as
                // its ASCII-encoded bytes.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE fileData = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(fileData);
                }
                // Each DTO is stamped with the parent key, time and user before mapping.
                // DateTime.Now is read per row, so timestamps within one call may differ slightly.
                // An empty list adds nothing.
                foreach (var spdvtl in model.ListBangGia)
                {
                    spdvtl.BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID;
                    spdvtl.NGAY_TAO = DateTime.Now;
                    spdvtl.NGUOI_TAO = userId;
                }

                // The whole DTO array is mapped to entities in one call and added as a batch.
                // ListBangGia1 follows the same steps into the KHAC table.
                var rs = Mapper.Map<D_DULIEU_BANGGIA_SPDVTL_LUA[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_SPDVTL_LUA>().AddRange(rs);

                foreach (var spdvtl in model.ListBangGia1)
                {
                    spdvtl.BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID;
                    spdvtl.NGAY_TAO = DateTime.Now;
                    spdvtl.NGUOI_TAO = userId;
                }

                var rs1 = Mapper.Map<D_DULIEU_BANGGIA_SPDVTL_KHAC[]>(model.ListBangGia1.ToArray());
                context.Set<D_DULIEU_BANGGIA_SPDVTL_KHAC>().AddRange(rs1);

                //Thêm vào lich su
                var schSPDVTL = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };

                // The history entry reuses model.NGAY_TAO, so its time matches the decision's
                // creation stamp exactly.
                context.Set<HI_BANGGIA_QUYETDINH>().Add(schSPDVTL);

                //Thêm đề xuất
                try
                {
                    // The notice text is built from the service type name, then the optional
                    // HIEU_LUC_TU and HIEU_LUC_DEN dates, the optional SO_QUYET_DINH, and finally
                    // the NGAY_TAO date. Each date is written as separate day, month and year
                    // numbers with no zero padding, so day 5 of month 3 appears as 5 and 3.
                    var item = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + lpdv.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + string.Format("{0}", model.HIEU_LUC_TU.Value.Day) + " tháng " + string.Format("{0}", model.HIEU_LUC_TU.Value.Month) + " năm " + string.Format("{0}", model.HIEU_LUC_TU.Value.Year) : "")
                                       + (model.HIEU_LUC_DEN != null ? " đến ngày " + string.Format("{0}", model.HIEU_LUC_DEN.Value.Day) + " tháng " + string.Format("{0}", model.HIEU_LUC_DEN.Value.Month) + " năm " + string.Format("{0}", model.HIEU_LUC_DEN.Value.Year) : "")
                                        + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "")
                                       + " ngày " + string.Format("{0}", model.NGAY_TAO.Value.Day) + " Tháng " + string.Format("{0}", model.NGAY_TAO.Value.Month) + " năm " + string.Format("{0}", model.NGAY_TAO.Value.Year)
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(item);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                try
                {
                    // The second save commits the file, both row sets, the history entry and the
                    // notice together.
                    context.SaveChanges();
                }
                catch (DbEntityValidationException dbEx)
                {
                    // Every validation failure is traced with its property name and message before
                    // the original exception is rethrown unchanged.
                    foreach (var validationErrors in dbEx.EntityValidationErrors)
                        foreach (var validationError in validationErrors.ValidationErrors)
                            Trace.TraceInformation("Property: {0} Error: {1}", validationError.PropertyName, validationError.ErrorMessage);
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
        /// Cập nhật spdvtl
        /// </summary>
        public int Update(int id, BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                // The decision is loaded from this context, so the mapping below changes a tracked
                // entity.
                var quyetDinh = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                // A status of 1 refreshes NGAY_GUI on each update; unlike Create, NGAY_TAO and
                // NGUOI_TAO are not restamped here.
                if (model.TRANG_THAI == 1)
                {
                    model.NGAY_GUI = DateTime.Now;
                }
                // This overload copies the model onto the existing entity in place instead of
                // creating a new one.
                Mapper.Map(model, quyetDinh);
                var lpdv = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
                // The same publication rule as Create applies: both TRANG_THAI_CAU_HINH and
                // TRANG_THAI must equal 1.
                if (lpdv.TRANG_THAI_CAU_HINH == 1)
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

                _repository.Update(quyetDinh);
                // File cases are as follows. If a file exists, FILE_CHANGED is true and data is
                // present, the old file is deleted and a new one added. If a file exists and the
                // data is empty, it is deleted. If a file exists and data is present but
                // FILE_CHANGED is not true, the file is kept. If no file exists, one is added only
                // when data is present.
                if (context.Set<D_BANGGIA_FILE>().Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0) // da ton tai.
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        D_BANGGIA_FILE fileData = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(fileData);
                    }
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else // chua ton tai
                {
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        D_BANGGIA_FILE fileData = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(fileData);
                    }

                }
                // Rows are replaced wholesale: all existing rows for this decision are deleted and
                // the model's rows re-added. Every row's NGAY_TAO therefore becomes the current
                // time, and earlier row creation times are not kept.
                this._repository.Delete<D_DULIEU_BANGGIA_SPDVTL_LUA>(x => x.BANGGIA_QUYETDINH_ID == id);
                foreach (var spdvtl in model.ListBangGia)
                {
                    spdvtl.BANGGIA_QUYETDINH_ID = id;
                    spdvtl.NGAY_TAO = DateTime.Now;
                    spdvtl.NGUOI_TAO = userId;
                }
                var rs = Mapper.Map<D_DULIEU_BANGGIA_SPDVTL_LUA[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_SPDVTL_LUA>().AddRange(rs);

                this._repository.Delete<D_DULIEU_BANGGIA_SPDVTL_KHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
                foreach (var spdvtl in model.ListBangGia1)
                {
                    spdvtl.BANGGIA_QUYETDINH_ID = id;
                    spdvtl.NGAY_TAO = DateTime.Now;
                    spdvtl.NGUOI_TAO = userId;
                }
                var rs1 = Mapper.Map<D_DULIEU_BANGGIA_SPDVTL_KHAC[]>(model.ListBangGia1.ToArray());
                context.Set<D_DULIEU_BANGGIA_SPDVTL_KHAC>().AddRange(rs1);

                //Thêm vào lich su
                var schSPDVTL = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : ""),
                };

                // History is only appended, so each Update adds one more entry for the decision.
                context.Set<HI_BANGGIA_QUYETDINH>().Add(schSPDVTL);

                //Cập nhật đề xuất
                this._repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                // Earlier notices for the decision are deleted just above, and one is rebuilt with
                // Create's text rule. NGAY_TAO comes from the incoming model and is read with
                // .Value, so the caller must supply it.
                try
                {
                    var item = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + lpdv.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + string.Format("{0}", model.HIEU_LUC_TU.Value.Day) + " tháng " + string.Format("{0}", model.HIEU_LUC_TU.Value.Month) + " năm " + string.Format("{0}", model.HIEU_LUC_TU.Value.Year) : "")
                                       + (model.HIEU_LUC_DEN != null ? " đến ngày " + string.Format("{0}", model.HIEU_LUC_DEN.Value.Day) + " tháng " + string.Format("{0}", model.HIEU_LUC_DEN.Value.Month) + " năm " + string.Format("{0}", model.HIEU_LUC_DEN.Value.Year) : "")
                                        + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "")
                                       + " ngày " + string.Format("{0}", model.NGAY_TAO.Value.Day) + " Tháng " + string.Format("{0}", model.NGAY_TAO.Value.Month) + " năm " + string.Format("{0}", model.NGAY_TAO.Value.Year)
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(item);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // A single save commits the decision changes, file changes, row replacement,
                // history and notice; the same id is returned.
                context.SaveChanges();
                return id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Xóa dữ liệu theo mã quyết định
        /// </summary>
        public void DeleteByQuyetDinhId(int id, int userId)
        {
            // Dependent tables keyed by BANGGIA_QUYETDINH_ID are deleted first and the decision
            // itself last. One SaveChanges at the end then commits all the deletions.
            this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            this._repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            this._repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            this._repository.Delete<D_DULIEU_BANGGIA_SPDVTL_LUA>(x => x.BANGGIA_QUYETDINH_ID == id);
            this._repository.Delete<D_DULIEU_BANGGIA_SPDVTL_KHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
            this._repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            this._repository.SaveChanges();
        }
    }
}
