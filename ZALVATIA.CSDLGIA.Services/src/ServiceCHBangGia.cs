/*
 * Maintains a price table (CH_BANG_GIA) with its column links, rows and per-row cell values, all
 * through one Entity Framework context taken from the repository. Creating a table saves the
 * header first so its key can go into the column links. Updating the form columns replaces every
 * column link of an existing table. Updating the rows matches the submitted rows against the
 * stored ones and then writes the cell values, and a last method flips the status between 0 and 1.
 * Each method that takes a DTO stamps the current time and user onto it first.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceCHBangGia : GenericService<CH_BANG_GIA, int>, IServiceCHBangGia
    {
        public ServiceCHBangGia(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Adds the header row, then one CH_BANG_GIA_COT link for each column id in
        /// ListMaCotHienThi, in list order.
        /// </summary>
        public async Task CreateCHBangGia(int userId, CHBangGiaDTO model)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                var newEntity = Mapper.Map<CH_BANG_GIA>(model);
              
                dbContext.CH_BANG_GIA.Add(newEntity);
                // This first save lets the context fill newEntity.CH_BANG_GIA_ID when the database
                // generates the key, so the links below point at the stored header.
                dbContext.SaveChanges();

                var stt = 1;
                foreach (Guid item in model.ListMaCotHienThi)
                {
                    var cotItem = new CH_BANG_GIA_COT()
                    {
                        COT_ID = item,
                        CH_BANG_GIA_ID = newEntity.CH_BANG_GIA_ID
                    };
                    dbContext.CH_BANG_GIA_COT.Add(cotItem);
                    stt++;
                };
                
                // The two saves are separate, so a failure here leaves the header stored without
                // its column links.
                dbContext.SaveChanges();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes all links whose CH_BANG_GIA_ID matches the model, then adds one link for each id
        /// in ListMaCotHienThi. An empty list leaves the table with no columns.
        /// </summary>
        public async Task UpdateFormCot(int userId, CHBangGiaDTO model)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                // The delete is saved before the new links are added, so a column id that stays in
                // the list is recreated rather than kept.
                _repository.Delete<CH_BANG_GIA_COT>(x => x.CH_BANG_GIA_ID == model.CH_BANG_GIA_ID);
                dbContext.SaveChanges();

                var stt = 1;
                foreach (Guid item in model.ListMaCotHienThi)
                {
                    var cotItem = new CH_BANG_GIA_COT()
                    {
                        COT_ID = item,
                        CH_BANG_GIA_ID = model.CH_BANG_GIA_ID
                    };
                    dbContext.CH_BANG_GIA_COT.Add(cotItem);
                    stt++;
                };

                dbContext.SaveChanges();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Stored rows are loaded by the id argument, while new rows take model.CH_BANG_GIA_ID.
        /// Rows are matched on BANG_GIA_HANG_ID across the three passes: removing, upserting and
        /// writing cells.
        /// </summary>
        public async Task UpdateDuLieuHang(int id, int userId, CHBangGiaDTO model)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();

                //Delete items on form
                var existedHangList = dbContext.CH_BANG_GIA_HANG.Where(x => x.CH_BANG_GIA_ID == id).ToList();
                var hangTaoMoiIDList = model.ListData.Select(x => x.BANG_GIA_HANG_ID).ToList();

                foreach (var hangExisted in existedHangList)
                {
                    // A stored row whose id is missing from the submission is removed together
                    // with its cell values. The cells go first so that none still references the
                    // row. For example, with stored A, B, C and submitted B plus a new row, A and
                    // C are removed.
                    if (!hangTaoMoiIDList.Contains(hangExisted.BANG_GIA_HANG_ID))
                    {
                        var hang = dbContext.CH_BANG_GIA_HANG.Find(hangExisted.BANG_GIA_HANG_ID);
                        
                        var childList = hang.CH_BANG_GIA_HANG_DULIEU.ToList();
                        dbContext.CH_BANG_GIA_HANG_DULIEU.RemoveRange(childList);
                        
                        dbContext.CH_BANG_GIA_HANG.Remove(hang);
                    }
                }

                // stt is the 1-based position in ListData, so STT follows the submitted order. The
                // third item gets 3 whether it is new or existing.
                var stt = 1;
                foreach (var item in model.ListData)
                {
                    // An item with no id is a new row. The fresh Guid is written back onto the
                    // item so the cell pass below can attach values to it.
                    if (!item.BANG_GIA_HANG_ID.HasValue)
                    {
                        item.BANG_GIA_HANG_ID = Guid.NewGuid();
                        var hang = new CH_BANG_GIA_HANG()
                        {
                            BANG_GIA_HANG_ID = item.BANG_GIA_HANG_ID.Value,
                            CH_BANG_GIA_ID = model.CH_BANG_GIA_ID,
                            STT = stt,
                            NGAY_TAO = model.NGAY_TAO,
                            NGUOI_TAO = model.NGUOI_TAO,
                            LA_CHA = item.LA_CHA
                        };
                        dbContext.CH_BANG_GIA_HANG.Add(hang);
                    }
                    else
                    {
                        var hang = dbContext.CH_BANG_GIA_HANG.Find(item.BANG_GIA_HANG_ID);
                        // LA_CHA is only copied when it has a value, so a null keeps the stored
                        // flag.
                        if (item.LA_CHA == true || item.LA_CHA == false)
                            hang.LA_CHA = item.LA_CHA;
                        hang.STT = stt;
                    }
                    stt++;
                }
                // Rows are saved before any cells are added, so new rows exist when their cells
                // reference them.
                dbContext.SaveChanges();

                foreach (var item in model.ListData)
                {
                    // An empty key marks an item whose cells are not stored yet. Each displayed
                    // and each input column gets a new cell, with COT_ID parsed from the column
                    // key; a key that is not a Guid makes Guid.Parse throw.
                    if (string.IsNullOrEmpty(item.key))
                    {
                        foreach (var hienThi in item.ListCotHienThi)
                        {
                            var dataHang = new CH_BANG_GIA_HANG_DULIEU()
                            {
                                HANG_DULIEU_ID = Guid.NewGuid(),
                                BANG_GIA_HANG_ID = item.BANG_GIA_HANG_ID,
                                GIA_TRI = hienThi.GiaTri,
                                COT_ID = Guid.Parse(hienThi.key),
                                NGAY_TAO = model.NGAY_TAO,
                                NGUOI_TAO = model.NGUOI_TAO
                            };
                            dbContext.CH_BANG_GIA_HANG_DULIEU.Add(dataHang);
                        }

                        foreach (var nhapLieu in item.ListCotNhapDuLieu)
                        {
                            var dataHang = new CH_BANG_GIA_HANG_DULIEU()
                            {
                                HANG_DULIEU_ID = Guid.NewGuid(),
                                BANG_GIA_HANG_ID = item.BANG_GIA_HANG_ID,
                                GIA_TRI = nhapLieu.GiaTri,
                                COT_ID = Guid.Parse(nhapLieu.key),
                                NGAY_TAO = model.NGAY_TAO,
                                NGUOI_TAO = model.NGUOI_TAO
                            };
                            dbContext.CH_BANG_GIA_HANG_DULIEU.Add(dataHang);
                        }
                    }
                    else
                    {
                        // Existing items only update displayed-column cells in place, by
                        // HANG_DU_LIEU_ID; ListCotNhapDuLieu is not read on this path.
                        foreach (var hienThi in item.ListCotHienThi)
                        {
                            var dataHang = dbContext.CH_BANG_GIA_HANG_DULIEU.Find(hienThi.HANG_DU_LIEU_ID);
                            dataHang.GIA_TRI = hienThi.GiaTri;
                        }
                    }
                }
                dbContext.SaveChanges();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Toggles TRANG_THAI: 1 becomes 0, and any other value, 0 included, becomes 1.
        /// </summary>
        public async Task UpdateTrangThai(int id)
        {
            try
            {
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                var dsCap = _repository.Find<CH_BANG_GIA>(x => x.CH_BANG_GIA_ID == id);

                dsCap.TRANG_THAI = dsCap.TRANG_THAI == 1 ? 0 : 1;

                dbContext.SaveChanges();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
