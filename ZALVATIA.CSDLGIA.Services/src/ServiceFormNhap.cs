/*
 * Stores data-entry form definitions with their column layouts, and reads column trees for a
 * price-table group. CreateFormNhap saves the form row first to get its id, then adds column rows
 * and form-to-column link rows numbered in one running position sequence. UpdateFormCot rebuilds a
 * form's links inside a database transaction and upserts columns by key as it goes.
 * UpdateTrangThai flips a form's status. GetListCotByNhomBangGia returns either a flat list of
 * position-based columns or land-type columns with one level of children. None of the async
 * methods awaits anything, so each runs synchronously and returns an already completed task.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Data.Entity.Migrations;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Form rows are keyed by int; the repository passed to the base class serves both its own
    /// Find, Filter and Delete calls and the typed context from GetDbContext.
    /// </summary>
    public class ServiceFormNhap : GenericService<CH_FORM_NHAP, int>, IServiceFormNhap
    {
        public ServiceFormNhap(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Display columns always become new label columns. Data-entry columns are either created
        /// new or are existing rows renumbered, depending on the price-type and service-type test.
        /// </summary>
        public async Task CreateFormNhap(int userId, FormNhapDTO model)
        {
            try
            {
                // The DTO is stamped before mapping, so the form row carries this time and user,
                // and the same timestamp is reused for every new column.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                string listLoaiDichVu = "DAT,DATUBNN,DATCL";
                var dbContext = this._repository.GetDbContext<CSDLGIA2Entities>();
                var formNhap = AutoMapper.Mapper.Map<CH_FORM_NHAP>(model);
                dbContext.Set<CH_FORM_NHAP>().Add(formNhap);
                // The first save gives the form row the id read back here, which the link rows
                // below need; the form is therefore stored before any column or link rows are
                // added, and the caller's model gets the new id.
                dbContext.SaveChanges();
                model.FORM_NHAP_ID = formNhap.FORM_NHAP_ID;

                // Positions run across both lists. With three display columns and two data-entry
                // columns, the display ones get VI_TRI 1 to 3 and the data-entry ones 4 and 5.
                int viTriHienThi = 1;
                foreach (var item in model.ListCotHienThi)
                {
                    CH_COT cot = new CH_COT
                    {
                        COT_ID = Guid.Parse(item.key),
                        TEN_COT = item.title,
                        TEN_HIEN_THI = item.title,
                        NGUOI_TAO = userId,
                        NGAY_TAO = model.NGAY_TAO,
                        KIEU_GIA_TRI = "label",
                        VI_TRI = viTriHienThi,
                        TRANG_THAI = 1,
                        CO_TRA_CUU = item.istracuu
                    };

                    // Only columns below the top level carry a parent, and item.parent must then
                    // hold a Guid string, or Guid.Parse throws before the final save.
                    if (item.level > 1)
                    {
                        cot.COT_CHA_ID = Guid.Parse(item.parent);
                    }
                    dbContext.Set<CH_COT>().Add(cot);
                    CH_FORM_NHAP_COT formNhapCot = new CH_FORM_NHAP_COT
                    {
                        COT_ID = Guid.Parse(item.key),
                        FORM_NHAP_ID = formNhap.FORM_NHAP_ID
                    };
                    dbContext.Set<CH_FORM_NHAP_COT>().Add(formNhapCot);
                    viTriHienThi++;
                }

                // The service test is a substring check on the joined list, so "DATCL" passes, and
                // so does a fragment such as "CL". For the listed price types, columns that
                // already exist are reused instead of created.
                if ((model.THEO_LOAI_GIA == 1 || model.THEO_LOAI_GIA == 2) && listLoaiDichVu.Contains(model.LOAI_DICH_VU))
                {
                    foreach (var item in model.ListCotNhapDuLieu)
                    {
                        var cotEntity = new CH_COT();
                        Guid guidId = Guid.Parse(item.key);
                        // The existing column is looked up by key and only its VI_TRI is changed;
                        // AddOrUpdate matches on the entity key and writes the row back.
                        cotEntity = this._repository.Find<CH_COT>(x => x.COT_ID == guidId);
                        cotEntity.VI_TRI = viTriHienThi;
                        dbContext.CH_COT.AddOrUpdate(cotEntity);

                        CH_FORM_NHAP_COT formNhapCot = new CH_FORM_NHAP_COT
                        {
                            COT_ID = Guid.Parse(item.key),
                            FORM_NHAP_ID = formNhap.FORM_NHAP_ID
                        };
                        dbContext.Set<CH_FORM_NHAP_COT>().Add(formNhapCot);
                        viTriHienThi++;
                    }
                }
                else
                {
                    // Otherwise each data-entry column is created with its own value type and
                    // component name instead of the fixed label type.
                    foreach (var item in model.ListCotNhapDuLieu)
                    {
                        CH_COT cot = new CH_COT
                        {
                            COT_ID = Guid.Parse(item.key),
                            TEN_COT = item.title,
                            TEN_HIEN_THI = item.title,
                            NGUOI_TAO = userId,
                            NGAY_TAO = model.NGAY_TAO,
                            KIEU_GIA_TRI = item.datatype,
                            COMPONENT_NAME = item.component,
                            VI_TRI = viTriHienThi,
                            TRANG_THAI = 1,
                            CO_TRA_CUU = item.istracuu
                        };

                        if (item.level > 1)
                        {
                            cot.COT_CHA_ID = Guid.Parse(item.parent);
                        }
                        dbContext.Set<CH_COT>().Add(cot);
                        CH_FORM_NHAP_COT formNhapCot = new CH_FORM_NHAP_COT
                        {
                            COT_ID = Guid.Parse(item.key),
                            FORM_NHAP_ID = formNhap.FORM_NHAP_ID
                        };
                        dbContext.Set<CH_FORM_NHAP_COT>().Add(formNhapCot);
                        viTriHienThi++;
                    }
                }
                // This second save stores the column and link rows added in either branch
                // together.
                dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike creation, columns are upserted rather than inserted, so keys already in the table
        /// are overwritten; the form row itself is not saved here.
        /// </summary>
        public async Task UpdateFormCot(int userId, FormNhapDTO model)
        {
            try
            {
                // The current time and user go into every upserted column, replacing the creation
                // fields stored on existing rows.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                var dbContext = this._repository.GetDbContext<CSDLGIA2Entities>();
                // If anything throws before Commit, disposing the transaction rolls back
                // everything, including the link deletion that was already saved.
                using (var transaction = dbContext.Database.BeginTransaction())
                {
                // All of the form's links are removed first, so the links added below replace the
                // old set instead of extending it.
                this._repository.Delete<CH_FORM_NHAP_COT>(x => x.FORM_NHAP_ID == model.FORM_NHAP_ID);
                dbContext.SaveChanges();
                int viTriHienThi = 1;
                foreach (var item in model.ListCotHienThi)
                {
                    CH_COT cot = new CH_COT
                    {
                        COT_ID = Guid.Parse(item.key),
                        TEN_COT = item.title,
                        TEN_HIEN_THI = item.title,
                        NGUOI_TAO = userId,
                        NGAY_TAO = model.NGAY_TAO,
                        KIEU_GIA_TRI = "label",
                        VI_TRI = viTriHienThi,
                        TRANG_THAI = 1,
                        CO_TRA_CUU = item.istracuu
                    };

                    if (item.level > 1)
                    {
                        cot.COT_CHA_ID = Guid.Parse(item.parent);
                    }
                    // AddOrUpdate keys on COT_ID. An existing column takes this object's values,
                    // and a missing one is inserted.
                    dbContext.CH_COT.AddOrUpdate(cot);
                    CH_FORM_NHAP_COT formNhapCot = new CH_FORM_NHAP_COT
                    {
                        COT_ID = Guid.Parse(item.key),
                        FORM_NHAP_ID = model.FORM_NHAP_ID
                    };
                    dbContext.Set<CH_FORM_NHAP_COT>().Add(formNhapCot);
                    viTriHienThi++;
                }

                foreach (var item in model.ListCotNhapDuLieu)
                {
                    // For price-type 1 or 2 on a listed service the column rows are left as they are and only
                    // relinked, so their stored VI_TRI is not updated here, although viTriHienThi
                    // still advances. As in creation, the service-type check applies.
                    if (!((model.THEO_LOAI_GIA == 1 || model.THEO_LOAI_GIA == 2) && "DAT,DATUBNN,DATCL".Contains(model.LOAI_DICH_VU)))
                    {
                        CH_COT cot = new CH_COT
                        {
                            COT_ID = Guid.Parse(item.key),
                            TEN_COT = item.title,
                            TEN_HIEN_THI = item.title,
                            NGUOI_TAO = userId,
                            NGAY_TAO = model.NGAY_TAO,
                            KIEU_GIA_TRI = item.datatype,
                            COMPONENT_NAME = item.component,
                            VI_TRI = viTriHienThi,
                            TRANG_THAI = 1,
                            CO_TRA_CUU = item.istracuu
                        };

                        if (item.level > 1)
                        {
                            cot.COT_CHA_ID = Guid.Parse(item.parent);
                        }
                        dbContext.Set<CH_COT>().AddOrUpdate(cot);
                    }
                    // The link is re-added for every data-entry column, whether or not its column
                    // row was upserted.
                    CH_FORM_NHAP_COT formNhapCot = new CH_FORM_NHAP_COT
                    {
                        COT_ID = Guid.Parse(item.key),
                        FORM_NHAP_ID = model.FORM_NHAP_ID
                    };
                    dbContext.Set<CH_FORM_NHAP_COT>().Add(formNhapCot);
                    viTriHienThi++;
                }
                dbContext.SaveChanges();
                // Commit follows the final save, so the deleted links, new links and column
                // changes take effect together.
                transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Cập nhật trạng thái lên form nhập
        /// </summary>
        public async Task UpdateTrangThai(int id)
        {
            try
            {
                var dbContext = this._repository.GetDbContext<CSDLGIA2Entities>();
                var formNhap = this._repository.Find<CH_FORM_NHAP>(x => x.FORM_NHAP_ID == id);
                // Status 1 becomes 0, and any other value, including 0, becomes 1.
                formNhap.TRANG_THAI = formNhap.TRANG_THAI == 1 ? 0 : 1;
                dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The type argument selects what is loaded: 1 for columns bound to the group's positions,
        /// 2 for columns bound to its active land types. Any other value, including the default 0,
        /// returns an empty list.
        /// </summary>
        public async Task<List<CotTreeNodeDataDTO>> GetListCotByNhomBangGia(Guid id, int type = 0)
        {
            List<CotTreeNodeDataDTO> lstItems = new List<CotTreeNodeDataDTO>();
            var nhomBangGia = this._repository.Find<C_NHOM_BANG_GIA>(x => x.NHOM_BANG_GIA_ID == id);
            var listLoaiDat = nhomBangGia.C_PHAN_LOAI_DAT.ToList();
            if (type == 1)
            {
                List<int> listViTri = nhomBangGia.C_VI_TRI.Select(x => x.VI_TRI_ID).ToList();
                // Only columns tied to a position and not to a land type are taken; they are
                // ordered by VI_TRI and returned flat, without children.
                var firstData = this._repository.Filter<CH_COT>(x => listViTri.Contains((int)x.VI_TRI_DAT_ID) && x.LOAI_DAT_ID == null).OrderBy(x => x.VI_TRI).Select(x => new CotTreeNodeDataDTO
                {
                    VI_TRI_DAT_ID = x.VI_TRI_DAT_ID,
                    LOAI_DAT_ID = x.LOAI_DAT_ID,
                    key = x.COT_ID.ToString(),
                    title = x.TEN_COT,
                    parent = x.COT_CHA_ID.ToString(),
                    datatype = x.KIEU_GIA_TRI,
                    istracuu = x.CO_TRA_CUU,
                    component = x.COMPONENT_NAME,
                });
                lstItems = firstData.ToList();
            }
            if (type == 2)
            {
                // Only land types with TRANG_THAI 1 count, and only columns with no position id
                // are matched.
                List<int> listLoaiDatId = nhomBangGia.C_PHAN_LOAI_DAT.Where(x => x.TRANG_THAI == 1).Select(x => x.LOAI_DAT_ID).ToList();
                List<int> listViTri = nhomBangGia.C_VI_TRI.Select(x => x.VI_TRI_ID).ToList();
                var result = this._repository.Filter<CH_COT>(x => listLoaiDatId.Contains((int)x.LOAI_DAT_ID) && x.VI_TRI_DAT_ID == null).OrderBy(x => x.VI_TRI).Select(x => new CotTreeNodeDataDTO
                {
                    VI_TRI_DAT_ID = x.VI_TRI_DAT_ID,
                    LOAI_DAT_ID = x.LOAI_DAT_ID,
                    key = x.COT_ID.ToString(),
                    title = x.TEN_COT,
                    parent = x.COT_CHA_ID.ToString(),
                    datatype = x.KIEU_GIA_TRI,
                    istracuu = x.CO_TRA_CUU,
                    component = x.COMPONENT_NAME,
                    expanded = true
                }).ToList();
                foreach (var item in result)
                {
                    Guid keyItem = Guid.Parse(item.key);
                    // One extra query runs for each top-level column to fetch its direct children,
                    // ordered by VI_TRI. These children get no children of their own and are not
                    // marked expanded.
                    var listCotCon = this._repository.Filter<CH_COT>(x => x.COT_CHA_ID == keyItem).OrderBy(x => x.VI_TRI).ToList();
                    item.children = listCotCon.Select(c => new CotTreeNodeDataDTO
                    {
                        VI_TRI_DAT_ID = c.VI_TRI_DAT_ID,
                        LOAI_DAT_ID = c.LOAI_DAT_ID,
                        key = c.COT_ID.ToString(),
                        title = c.TEN_COT,
                        parent = c.COT_CHA_ID.ToString(),
                        datatype = c.KIEU_GIA_TRI,
                        istracuu = c.CO_TRA_CUU,
                        component = c.COMPONENT_NAME
                    }).ToList();
                }
                // Since type holds a single value, lstItems is still empty here, and the result
                // becomes the whole list.
                lstItems.AddRange(result);
            }
            return lstItems;
        }
    }
}
