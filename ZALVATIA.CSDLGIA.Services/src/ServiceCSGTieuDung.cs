/*
 * Writes a CSTD_BANG_GIA table together with its CSTD_DU_LIEU_BANG_GIA data rows and CSTD_FILE
 * attachments. Create saves the table row first so that its ID can be written into every child
 * row, and only then adds the children. Update copies the DTO onto the stored row, deletes all of
 * its data rows and files, and rebuilds them from the model. Both load the whole CSTD_DM_CHI_SO
 * list once per call and turn each row's MA_CHI_SO into an ID in memory. Delete removes only the
 * table row.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceCSGTieuDung : GenericService<CSTD_BANG_GIA, int>, IServiceCSGTieuDung
    {
        public ServiceCSGTieuDung(IRepository<int> repository)
            : base(repository)
        {

        }

        #region region Self
        public void CreateCSGTieuDung(CSGTieuDungDTO model, int userId, int donviID)
        {
            try
            {
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                // Loading the list once means each data row's code lookup runs in memory and
                // issues no query of its own.
                List<CSTD_DM_CHI_SO> listDMChiso = db.CSTD_DM_CHI_SO.ToList();
                // Unit, creation time and user are set on the DTO before mapping, so they reach
                // the entity through the mapper.
                model.DON_VI_ID = donviID;
                model.NGAY_TAO = DateTime.Now;
                model.USER_ID = userId;
                var _item = Mapper.Map<CSTD_BANG_GIA>(model);
                db.Set<CSTD_BANG_GIA>().Add(_item);
                // This save must come before the loop, because _item.ID is read as BANG_GIA_ID for
                // every child row.
                db.SaveChanges();
                // listDuLieuBangGia must not be null here, whereas listFileBC is checked below.
                foreach (var item in model.listDuLieuBangGia)
                {
                    // A row is kept if any one of its five values is set, so fully blank lines
                    // produce no data row.
                    if (item.CUNG_THANG_NAM_TRUOC != null || item.KY_GOC_NAM != null || item.THANG_12_NAM_TRUOC != null || item.THANG_TRUOC != null || item.BINH_QUAN_CUNG_KY != null)
                    {
                        // If MA_CHI_SO matches no catalog entry, FirstOrDefault over the int IDs
                        // returns 0, and the row is stored with DM_CHI_SO_ID = 0.
                        CSTD_DU_LIEU_BANG_GIA _itemBg = new CSTD_DU_LIEU_BANG_GIA()
                        {
                            CUNG_THANG_NAM_TRUOC = item.CUNG_THANG_NAM_TRUOC,
                            KY_GOC_NAM = item.KY_GOC_NAM,
                            THANG_12_NAM_TRUOC = item.THANG_12_NAM_TRUOC,
                            THANG_TRUOC = item.THANG_TRUOC,
                            BINH_QUAN_CUNG_KY = item.BINH_QUAN_CUNG_KY,
                            DM_CHI_SO_ID = listDMChiso.Where(s => s.MA_CHI_SO == item.MA_CHI_SO).Select(s => s.ID).FirstOrDefault(),
                            BANG_GIA_ID = _item.ID,
                        };
                        _repository.Create<CSTD_DU_LIEU_BANG_GIA>(_itemBg);
                    }
                }
                if (model.listFileBC != null)
                {
                    foreach (var item in model.listFileBC)
                    {
                        CSTD_FILE _itemFile = new CSTD_FILE()
                        {
                            BANG_GIA_ID = _item.ID,
                            TEN_FILE = item.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(item.DATA_FILE),
                            IS_IMPORT = true
                        };
                        db.Set<CSTD_FILE>().Add(_itemFile);
                    }
                }
                // Commits the file rows that were added to the context above.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Only the CSTD_BANG_GIA row with this ID is deleted; this method leaves data rows and
        /// files keyed to it untouched, and userId is not read.
        /// </summary>
        public void DeleteByBaoCaoId(int id, int userId)
        {
            _repository.Delete<CSTD_BANG_GIA>(x => x.ID == id);
            _repository.SaveChanges();
        }
        public void UpdateCSGTieuDung(CSGTieuDungDTO model, int userId, int id)
        {
            try
            {
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                // If no row has this ID, item is null, and the later item.ID reads fail.
                var item = db.CSTD_BANG_GIA.Where(x => x.ID == id).FirstOrDefault();
                // Maps into the already loaded entity instead of creating a new one, so the
                // existing row is changed in place.
                Mapper.Map<CSGTieuDungDTO, CSTD_BANG_GIA>(model, item);
                _repository.Update<CSTD_BANG_GIA>(item);
                List<CSTD_DM_CHI_SO> listDMChiso = db.CSTD_DM_CHI_SO.ToList();
                // All old data rows are removed before the new ones are added, so any row missing
                // from the model is gone after the save.
                _repository.Delete<CSTD_DU_LIEU_BANG_GIA>(x => x.BANG_GIA_ID == id);
                foreach (var item1 in model.listDuLieuBangGia)
                {
                    if (item1.CUNG_THANG_NAM_TRUOC != null || item1.KY_GOC_NAM != null || item1.THANG_12_NAM_TRUOC != null || item1.THANG_TRUOC != null || item1.BINH_QUAN_CUNG_KY != null)
                    {
                        CSTD_DU_LIEU_BANG_GIA _itemBg = new CSTD_DU_LIEU_BANG_GIA()
                        {
                            CUNG_THANG_NAM_TRUOC = item1.CUNG_THANG_NAM_TRUOC,
                            KY_GOC_NAM = item1.KY_GOC_NAM,
                            THANG_12_NAM_TRUOC = item1.THANG_12_NAM_TRUOC,
                            THANG_TRUOC = item1.THANG_TRUOC,
                            BINH_QUAN_CUNG_KY = item1.BINH_QUAN_CUNG_KY,
                            DM_CHI_SO_ID = listDMChiso.Where(s => s.MA_CHI_SO == item1.MA_CHI_SO).Select(s => s.ID).FirstOrDefault(),
                            BANG_GIA_ID = item.ID
                        };
                        _repository.Create<CSTD_DU_LIEU_BANG_GIA>(_itemBg);
                    }
                }
                // Files are replaced in the same way, so a null listFileBC leaves the table with
                // no files.
                _repository.Delete<CSTD_FILE>(x => x.BANG_GIA_ID == id);
                if (model.listFileBC != null)
                {
                    foreach (var item2 in model.listFileBC)
                    {

                        CSTD_FILE _itemFile = new CSTD_FILE()
                        {
                            BANG_GIA_ID = item.ID,
                            TEN_FILE = item2.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(item2.DATA_FILE),
                            IS_IMPORT = true
                        };
                        db.Set<CSTD_FILE>().Add(_itemFile);
                    }
                }
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
