/*
 * Stores BC_TINHHINH_GIACA_TT report headers with their BC_BANG_GIA_HANG_HOA price rows and
 * BC_FILE attachments, and serves queries over those reports. Create and update take a
 * TinhHinhGCTTDTO, map it onto the entity with AutoMapper, and write child rows keyed by
 * BC_TINHHINH_GCTT_ID. IS_IMPORT tells file kinds apart: 1 for attachments from listFileBC, 2 for
 * the single import file used when HINH_THUC_TAO is 2. Writes mix _repository calls with direct
 * use of the CSDLGIA2Entities context it hands out. Read methods return unexecuted IQueryable
 * results that callers filter, sort and page further.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using AutoMapper;
using ZALVATIA.Utils.Cache;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Uses the int-keyed GenericService base, whose _repository supplies both the helper calls and
    /// the CSDLGIA2Entities context used below.
    /// </summary>
    public class ServiceTinhHinhGCTT : GenericService<BC_TINHHINH_GIACA_TT, int>, IServiceTinhHinhGCTT
    {
        public ServiceTinhHinhGCTT(IRepository<int> repository) : base(repository)
        {

        }
        /// <summary>
        /// Inserts one report with its price rows and files. userId is stamped as creator, and also
        /// as sender when TRANG_THAI is 1.
        /// </summary>
        public void CreateTinhHinhGCTT(TinhHinhGCTTDTO model, int userId)
        {
            try
            {
                if (model.TRANG_THAI == 1) //da phe duyet
                {
                    // The sender fields are filled only for status 1. For any other status they
                    // keep whatever the caller put in the model.
                    model.NGAY_GUI = DateTime.Now;
                    model.NGUOI_GUI = userId;
                }
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                // The header is saved on its own before any child is built, so the
                // BC_TINHHINH_GCTT_ID that the children copy from com is the value that was
                // stored.
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                var com = AutoMapper.Mapper.Map<BC_TINHHINH_GIACA_TT>(model);
                db.Set<BC_TINHHINH_GIACA_TT>().Add(com);
                db.SaveChanges();
                // listLoaiHangHoa must not be null, because it is enumerated without a check.
                // Categories with an empty listHangHoa add nothing.
                foreach (var item in model.listLoaiHangHoa)
                {
                    if (item.listHangHoa.Count > 0)
                    {
                        foreach (var itemHangHoa in item.listHangHoa)
                        {
                            // Only the fields assigned below are carried into the new price row.
                            // Any other values on the item are not copied.
                            BCBangGiaDTO bcBangGia = new BCBangGiaDTO();
                            bcBangGia.BC_TINHHINH_GCTT_ID = com.BC_TINHHINH_GCTT_ID;
                            bcBangGia.GIA_KY_TRUOC = itemHangHoa.GIA_KY_TRUOC;
                            bcBangGia.GIA_KY_SAU = itemHangHoa.GIA_KY_SAU;
                            bcBangGia.MUC_TANG = itemHangHoa.MUC_TANG;
                            bcBangGia.TY_LE_TANG = itemHangHoa.TY_LE_TANG;
                            bcBangGia.NGUON_THONG_TIN = itemHangHoa.NGUON_THONG_TIN;
                            bcBangGia.BC_HANG_HOA_ID = itemHangHoa.BC_HANG_HOA_ID;
                            bcBangGia.BC_LOAI_HANG_HOA_ID = itemHangHoa.BC_LOAI_HANG_HOA_ID;
                            bcBangGia.DON_VI_TINH_ID = itemHangHoa.DON_VI_TINH_ID;
                            bcBangGia.LOAI_GIA_ID = itemHangHoa.LOAI_GIA_ID;
                            bcBangGia.GHI_CHU = itemHangHoa.GHI_CHU;

                            var bc_hanghoa = AutoMapper.Mapper.Map<BCBangGiaDTO, BC_BANG_GIA_HANG_HOA>(bcBangGia);
                            db.Set<BC_BANG_GIA_HANG_HOA>().Add(bc_hanghoa);
                        }
                    }
                }

                // A null listFileBC adds no attachments. Each entry becomes an IS_IMPORT 1 file.
                if (model.listFileBC != null)
                {
                    foreach (var item in model.listFileBC)
                    {
                        var bc_file = new BC_FILE();
                        bc_file.BC_TINHHINH_GCTT_ID = com.BC_TINHHINH_GCTT_ID;
                        bc_file.TEN_FILE = item.TEN_FILE;
                        // The string is stored as Encoding.ASCII bytes, one byte per character.
                        // Characters outside ASCII become '?', and a null DATA_FILE throws.
                        bc_file.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(item.DATA_FILE);
                        bc_file.IS_IMPORT = 1;
                        db.Set<BC_FILE>().Add(bc_file);
                    }
                }

                // The import file is added only in creation mode 2 and only when it has content.
                // It is stored with IS_IMPORT 2.
                if (model.HINH_THUC_TAO == 2 && !String.IsNullOrEmpty(model.DATA_FILE_IMPORT))
                {
                    var bc_file = new BC_FILE();
                    bc_file.BC_TINHHINH_GCTT_ID = com.BC_TINHHINH_GCTT_ID;
                    bc_file.TEN_FILE = model.TEN_FILE_IMPORT;
                    bc_file.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE_IMPORT);
                    bc_file.IS_IMPORT = 2;
                    db.Set<BC_FILE>().Add(bc_file);
                }
                // Writes all children in one call. If this save fails, the header from the first
                // save stays in the database, and the catch only rethrows.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes a report together with its files and price rows, children first and the header
        /// last, then commits them in one SaveChanges.
        /// </summary>
        public void DeleteByBaoCaoId(int id, int userId)
        {
            var bangGiaCa = _repository.Find<BC_TINHHINH_GIACA_TT>(id);
            _repository.Delete<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == id);
            _repository.Delete<BC_BANG_GIA_HANG_HOA>(x => x.BC_TINHHINH_GCTT_ID == id);
            _repository.Delete<BC_TINHHINH_GIACA_TT>(x => x.BC_TINHHINH_GCTT_ID == id);
            _repository.SaveChanges();
        }

        /// <summary>
        /// Loads the report by id, overwrites it from the model, replaces its attachments,
        /// reconciles the import file, and upserts the price rows category by category.
        /// </summary>
        public void UpdateTinhHinhGCTT(TinhHinhGCTTDTO model, int userId, int id)
        {
            try
            {
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                if (model.TRANG_THAI == 1)
                {
                    model.NGUOI_GUI = userId;
                    model.NGAY_GUI = DateTime.Now;
                }
                // _goc is the entity the context tracks for this id. AutoMapper copies the model's
                // values into it before it is passed to Update.
                BC_TINHHINH_GIACA_TT _goc = (BC_TINHHINH_GIACA_TT)db.BC_TINHHINH_GIACA_TT.Where(x => x.BC_TINHHINH_GCTT_ID == id).FirstOrDefault();
                AutoMapper.Mapper.Map<TinhHinhGCTTDTO, BC_TINHHINH_GIACA_TT>(model, _goc);
                _repository.Update<BC_TINHHINH_GIACA_TT>(_goc);

                // Every IS_IMPORT 1 file is dropped and rebuilt from listFileBC. The caller must
                // therefore send the complete set, and a null list leaves the report with no
                // attachments.
                _repository.Delete<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == id && x.IS_IMPORT == 1);
                if (model.listFileBC != null)
                {
                    foreach (var item in model.listFileBC)
                    {
                        var bc_file = new BC_FILE();
                        bc_file.BC_TINHHINH_GCTT_ID = _goc.BC_TINHHINH_GCTT_ID;
                        bc_file.TEN_FILE = item.TEN_FILE;
                        bc_file.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(item.DATA_FILE);
                        bc_file.IS_IMPORT = 1;
                        db.Set<BC_FILE>().Add(bc_file);
                    }
                }

                if (model.HINH_THUC_TAO == 2)
                {
                    // When an import file already exists, a changed file with data replaces it. An
                    // empty DATA_FILE_IMPORT removes the import file instead.
                    // When no import file exists, one is added only if data was sent.
                    if (db.BC_FILE.Where(x => x.BC_TINHHINH_GCTT_ID == id && x.IS_IMPORT == 2).Count() > 0)
                    {
                        // If FILE_CHANGED_IMPORT is not true and data is present, the stored
                        // import file is left as it is.
                        if (model.FILE_CHANGED_IMPORT == true && !String.IsNullOrEmpty(model.DATA_FILE_IMPORT))
                        {
                            _repository.Delete<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == id && x.IS_IMPORT == 2);
                            var bc_file = new BC_FILE();
                            bc_file.BC_TINHHINH_GCTT_ID = id;
                            bc_file.TEN_FILE = model.TEN_FILE_IMPORT;
                            bc_file.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE_IMPORT);
                            bc_file.IS_IMPORT = 2;
                            db.Set<BC_FILE>().Add(bc_file);
                        }

                        if (String.IsNullOrEmpty(model.DATA_FILE_IMPORT))
                        {
                            _repository.Delete<BC_FILE>(x => x.BC_TINHHINH_GCTT_ID == id && x.IS_IMPORT == 2);
                        }
                    }
                    else if (!String.IsNullOrEmpty(model.DATA_FILE_IMPORT))
                    {
                        var bc_file = new BC_FILE();
                        bc_file.BC_TINHHINH_GCTT_ID = id;
                        bc_file.TEN_FILE = model.TEN_FILE_IMPORT;
                        bc_file.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE_IMPORT);
                        bc_file.IS_IMPORT = 2;
                        db.Set<BC_FILE>().Add(bc_file);
                    }
                }

                // Each category's rows are matched to stored rows on the triple
                // (BC_LOAI_HANG_HOA_ID, BC_HANG_HOA_ID, BC_TINHHINH_GCTT_ID).
                foreach (var item in model.listLoaiHangHoa)
                {
                    List<BC_BANG_GIA_HANG_HOA> saveListHH = new List<BC_BANG_GIA_HANG_HOA>();
                    var bc_hanghoa = AutoMapper.Mapper.Map<BC_BANG_GIA_HANG_HOA[]>(item.listHangHoa);
                    for (int i = 0; i < bc_hanghoa.Length; i++)
                    {
                        var curBCHH = bc_hanghoa[i];
                        // Example: an incoming row with report id 7, category 3 and item 12
                        // updates the stored row with that triple if one exists, and is inserted
                        // otherwise. A row whose report id is 0 or less is always inserted.
                        if (curBCHH.BC_TINHHINH_GCTT_ID > 0)
                        {
                            if (db.BC_BANG_GIA_HANG_HOA.Where(x => x.BC_LOAI_HANG_HOA_ID == curBCHH.BC_LOAI_HANG_HOA_ID && x.BC_HANG_HOA_ID == curBCHH.BC_HANG_HOA_ID && x.BC_TINHHINH_GCTT_ID == curBCHH.BC_TINHHINH_GCTT_ID).Any())
                            {
                                // SingleOrDefault throws when two stored rows share the same
                                // triple, so the triple must be unique per report.
                                var currenthh = db.BC_BANG_GIA_HANG_HOA.Where(x => x.BC_LOAI_HANG_HOA_ID == curBCHH.BC_LOAI_HANG_HOA_ID && x.BC_HANG_HOA_ID == curBCHH.BC_HANG_HOA_ID && x.BC_TINHHINH_GCTT_ID == curBCHH.BC_TINHHINH_GCTT_ID).SingleOrDefault();
                                currenthh.BC_HANG_HOA_ID = curBCHH.BC_HANG_HOA_ID;
                                currenthh.BC_LOAI_HANG_HOA_ID = curBCHH.BC_LOAI_HANG_HOA_ID;
                                currenthh.BC_TINHHINH_GCTT_ID = curBCHH.BC_TINHHINH_GCTT_ID;
                                currenthh.DD_KINHTE_QUYCACH = curBCHH.DD_KINHTE_QUYCACH;
                                currenthh.DON_VI_TINH_ID = curBCHH.DON_VI_TINH_ID;
                                currenthh.DON_VI_TINH = curBCHH.DON_VI_TINH;
                                currenthh.GHI_CHU = curBCHH.GHI_CHU;
                                currenthh.GIA_KY_SAU = curBCHH.GIA_KY_SAU;
                                currenthh.GIA_KY_TRUOC = curBCHH.GIA_KY_TRUOC;
                                currenthh.LOAI_GIA_ID = curBCHH.LOAI_GIA_ID;
                                currenthh.MUC_TANG = curBCHH.MUC_TANG;
                                currenthh.NGUON_THONG_TIN = curBCHH.NGUON_THONG_TIN;
                                currenthh.TY_LE_TANG = curBCHH.TY_LE_TANG;
                            }
                            else
                            {
                                // The row is inserted with the BC_TINHHINH_GCTT_ID it arrived
                                // with, not with the id parameter.
                                saveListHH.Add(curBCHH);
                            }
                        }
                        else
                        {
                            // Resetting BC_BANG_GIA_ID to 0 makes the row count as new. Any key
                            // carried over from the DTO is not reused.
                            curBCHH.BC_BANG_GIA_ID = 0;
                            saveListHH.Add(curBCHH);
                        }
                    }
                    db.BC_BANG_GIA_HANG_HOA.AddRange(saveListHH);
                    // The context saves after each category, so rows written for earlier
                    // categories remain if a later category fails.
                    db.SaveChanges();
                }
                // This save still runs when listLoaiHangHoa is empty, which commits the header and
                // file changes made through db.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when any report already uses ma as its KY_HIEU_TEP, and false otherwise.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            try
            {
                var objMa = _repository.Find<BC_TINHHINH_GIACA_TT>(x => x.KY_HIEU_TEP == ma);
                if (objMa != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a page over GetAll: predicates first, then sorting, then paging.
        /// </summary>
        public IQueryable<TinhHinhGCTTDTO> GetAllGiaCaThiTruong(PagingParams<BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO> pagingParams)
        {
            IQueryable<TinhHinhGCTTDTO> repository = this.GetAll();
            if (pagingParams.Predicates != null && pagingParams.Predicates.Any())
            {
                repository = repository.WhereMany(pagingParams.Predicates);
            }
            if (pagingParams.SortExpression != null)
            {
                repository = repository.OrderBy(pagingParams.SortExpression);
                // Skip is applied only when a sort expression is present. Example: with
                // StartingIndex 20 and PageSize 10, a sorted query returns items 21–30, while an
                // unsorted one returns the first 10.
                if (pagingParams.StartingIndex > 0)
                {
                    repository = repository.Skip(pagingParams.StartingIndex);
                }
            }
            if (pagingParams.PageSize > 0)
            {
                repository = repository.Take(pagingParams.PageSize);
            }
            return repository;
        }

        /// <summary>
        /// Merges status-1 rows from BC_TINHHINH_GIACA_TT and CSTD_BANG_GIA into one DTO shape. For
        /// CSTD_BANG_GIA rows the title is built from THANG and NAM, and a null
        /// TRANG_THAI_TRUYEN_NHAN becomes 0 in both parts.
        /// </summary>
        public IQueryable<TinhHinhGCTTDTO> GetAll()
        {
            var db = _repository.GetDbContext<CSDLGIA2Entities>();
            var data = db.BC_TINHHINH_GIACA_TT.Where(c => c.TRANG_THAI == 1)
                .Select(c => new TinhHinhGCTTDTO
                {
                    Id = c.BC_TINHHINH_GCTT_ID,
                    TRANG_THAI = c.TRANG_THAI,
                    TEN_BAO_CAO = c.TEN_BAO_CAO,
                    BANG_GIA_THANG = c.BANG_GIA_THANG,
                    NAM = c.NAM,
                    TRANG_THAI_TRUYEN_NHAN = c.TRANG_THAI_TRUYEN_NHAN != null ? c.TRANG_THAI_TRUYEN_NHAN : 0
                }).Union(
                    db.CSTD_BANG_GIA.Where(c => c.TRANG_THAI == 1)
                    .Select(c => new TinhHinhGCTTDTO
                    {
                        Id = c.ID,
                        TRANG_THAI = c.TRANG_THAI,
                        TEN_BAO_CAO = "Chỉ số giá tiêu dùng, chỉ số giá vàng và chỉ số giá Đô la Mỹ trong tỉnh Ví Dụ tháng " + c.THANG + " năm " + c.NAM,
                        BANG_GIA_THANG = c.THANG,
                        NAM = c.NAM,
                        TRANG_THAI_TRUYEN_NHAN = c.TRANG_THAI_TRUYEN_NHAN != null ? c.TRANG_THAI_TRUYEN_NHAN : 0
                    })
                    );
            return data;
        }

        /// <summary>
        /// Limits the result to status-1 reports from BC_TINHHINH_GIACA_TT whose
        /// TRANG_THAI_TRUYEN_NHAN is not 1. CSTD_BANG_GIA rows are not included.
        /// </summary>
        public IQueryable<TinhHinhGCTTDTO> GetAllBCTinhHinhGCTT()
        {
            var db = _repository.GetDbContext<CSDLGIA2Entities>();
            var data = db.BC_TINHHINH_GIACA_TT.Where(c => c.TRANG_THAI == 1 && c.TRANG_THAI_TRUYEN_NHAN != 1)
                .Select(c => new TinhHinhGCTTDTO
                {
                    Id = c.BC_TINHHINH_GCTT_ID,
                    TRANG_THAI = c.TRANG_THAI,
                    TEN_BAO_CAO = c.TEN_BAO_CAO,
                    BANG_GIA_THANG = c.BANG_GIA_THANG,
                    NAM = c.NAM,
                    TRANG_THAI_TRUYEN_NHAN = c.TRANG_THAI_TRUYEN_NHAN != null ? c.TRANG_THAI_TRUYEN_NHAN : 0
                });
            return data;
        }

        /// <summary>
        /// Returns reports dated strictly before the given month and year, with no status filter.
        /// Example: thang 3 and nam 5 match every NAM up to 4, plus NAM 5 with BANG_GIA_THANG 1 or
        /// 2.
        /// </summary>
        public IQueryable<BC_TINHHINH_GIACA_TT> GetSelectItemsBCGCTT(int thang, int nam)
        {
            var db = _repository.GetDbContext<CSDLGIA2Entities>();
            var data = db.BC_TINHHINH_GIACA_TT
                .Where(x => x.NAM < nam || (x.NAM == nam && x.BANG_GIA_THANG < thang));
            return data;
        }
    }
}
