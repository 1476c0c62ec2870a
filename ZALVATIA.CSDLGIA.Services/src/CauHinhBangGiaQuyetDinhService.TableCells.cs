/*
 * Reads and writes the cells of a price table laid out as a grid: columns come from
 * CH_BANG_GIA_COT, rows from CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA, and cell values from
 * CH_BANG_GIA_HANG_DULIEU. Most reads go through GetAllBangGiaDuLieus, which loads a table's cells
 * once so callers can group them by row in memory. The search methods load a table's cells and
 * filter them in memory by text, by numeric bounds or by column-name matches.
 * GetBangGiaDuLieuInRegion and ApplyGiaDatToRegion map one input onto matching cells and add or
 * update each cell, saving after every cell.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        /// <summary>
        /// Returns the table's rows ordered by STT, each carrying its non-label cells ordered by
        /// VI_TRI and mapped to BangGiaDuLieuHang.
        /// </summary>
        public List<BangGiaHangDTO> GetBangGiaHang(int bangGiaId)
        {
            // Conditions passed to GetAll select active rows with a non-null, non-zero STT that
            // are not sub-rows (HANG_DULIEU_ID null) and not tied to a decision
            // (BANGGIA_QUYETDINH_ID null).
            List<BangGiaHangDTO> output = ContextRepository.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA.GetAll(new Expression<Func<CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA, bool>>[6]
                {
                    x => x.RECORD_STATUS,
                    x => x.STT != null,
                    x => x.STT != 0,
                    x => x.HANG_DULIEU_ID == null,
                    x => x.BANGGIA_QUYETDINH_ID== null,
                    x => x.CH_BANG_GIA_ID == bangGiaId
                }, null)
                .OrderBy(x => x.STT)
                .Select(x => new BangGiaHangDTO
                {
                    BANGGIA_HANG_ID = x.ID,
                    BANGGIA_ID = x.CH_BANG_GIA_ID,
                    STT = x.STT
                }).ToList();
            // Cells are loaded once for the whole table and split per row in memory below, instead
            // of querying once per row.
            List<BangGiaDuLieuDTO> datafulls = GetAllBangGiaDuLieus(bangGiaId, null);
            output.ForEach(Hang =>
            {
                // A row with no matching cells gets an empty list rather than null, because ToList
                // on an empty sequence still yields a list.
                Hang.DuLieuBangGia = datafulls.Where(x => x.BANGGIA_HANG_ID== Hang.BANGGIA_HANG_ID && x.KIEU_GIA_TRI!="label").OrderBy(x=>x.VI_TRI).Select(x => MappingEngine.Map<BangGiaDuLieuHang>(x)).ToList();
            });

            return output;
        }

        /// <summary>
        /// Builds the form model in three parts: visible condition columns, visible value columns,
        /// and rows with their cells.
        /// </summary>
        public BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> GetBangGiaQuyetDinh
            (int bangGiaId, List<decimal?> quyetDinhId)
        {
            // Condition columns are those with LA_DIEU_KIEN_GIA equal to 1. They become
            // ColumDefinition in the result.
            List<BangGiaCotDTO> output = ContextRepository.CH_BANG_GIA_COT.GetAll(new Expression<Func<CH_BANG_GIA_COT, bool>>[2]
                {
                    x =>  x.LA_DIEU_KIEN_GIA == 1 && x.CH_BANG_GIA_ID == bangGiaId,
                    x => x.LA_HIEN_THI == 1})
                .OrderBy(x => x.SORT_ORDER)
                .Select(x => new BangGiaCotDTO
                {
                    COT_ID = x.ID,
                    COT_CHA_ID = x.CH_COT.COT_CHA_ID,
                    SORT_ORDER = x.SORT_ORDER,
                    TEN_COT = x.TEN_COT,
                    KIEU_COT = x.KIEU_COT
                }).ToList();
            // Value columns are those with LA_DIEU_KIEN_GIA equal to 0. A null SORT_ORDER sorts as
            // 0, so orders null, 2, 1 come out as null, 1, 2.
            List<BangGiaCotDTO> output1 = ContextRepository.CH_BANG_GIA_COT.GetAll(new Expression<Func<CH_BANG_GIA_COT, bool>>[3]
                {
                    x => x.LA_DIEU_KIEN_GIA == 0,
                    x => x.LA_HIEN_THI == 1,
                    x => x.CH_BANG_GIA_ID == bangGiaId})
                .OrderBy(x => x.SORT_ORDER ?? 0)
                .Select(x => new BangGiaCotDTO
                {
                    COT_ID = x.ID,
                    COT_CHA_ID = x.CH_COT.COT_CHA_ID,
                    SORT_ORDER = x.SORT_ORDER,
                    TEN_COT = x.TEN_COT,
                    KIEU_COT = x.KIEU_COT
                }).ToList();
            // Same row selection as GetBangGiaHang, so both methods return rows in the same order.
            List<BangGiaHangDTO> output2 = ContextRepository.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA.GetAll(new Expression<Func<CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA, bool>>[6]
                {
                    x => x.RECORD_STATUS,
                    x => x.STT != null,
                    x => x.STT != 0,
                    x => x.HANG_DULIEU_ID == null,
                    x => x.BANGGIA_QUYETDINH_ID == null,
                    x => x.CH_BANG_GIA_ID == bangGiaId
                }, null)
                .OrderBy(x => x.STT)
                .Select(x => new BangGiaHangDTO
                {
                    BANGGIA_HANG_ID = x.ID,
                    BANGGIA_ID = x.CH_BANG_GIA_ID,
                    STT = x.STT
                }).ToList();
            // quyetDinhId is passed through here, unlike GetBangGiaHang, which passes null.
            List<BangGiaDuLieuDTO> datafulls = GetAllBangGiaDuLieus(bangGiaId, quyetDinhId);
            output2.ForEach(Hang =>
            {
                Hang.DuLieuBangGia = datafulls.Where(x => x.BANGGIA_HANG_ID == Hang.BANGGIA_HANG_ID
                && x.KIEU_GIA_TRI != "label").OrderBy(x=>x.VI_TRI).Select(x => MappingEngine.Map<BangGiaDuLieuHang>(x)).ToList();
            });

            // ColumDefinition holds the condition columns, ColumDefinition2 the value columns, and
            // RowDefinition the rows with their cells.
            return new BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO>
            {
                ColumDefinition = output,
                ColumDefinition2 = output1,
                RowDefinition = output2
            };
        }
        /// <summary>
        /// Loads the table's cells with LA_COT_GIA_TRI equal to 1, projects them to DTOs,
        /// materializes them, then applies the FindAll rules in memory.
        /// </summary>
        public List<BangGiaDuLieuDTO> GetAllBangGiaDuLieus(int bangGiaId, List<decimal?> quyetDinhId)
        {
            // The query stays unexecuted until ToList, so the LA_COT_GIA_TRI condition below is
            // applied in the database.
            IQueryable<CH_BANG_GIA_HANG_DULIEU> datas = ContextRepository.CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.CH_BANG_GIA_ID == bangGiaId);
            return (from bg in datas.Where(x => x.LA_COT_GIA_TRI == 1)
                select new BangGiaDuLieuDTO
                {
                    // A null CH_BANG_GIA_ID on the entity becomes 0 in the DTO.
                    GIA_TRI = bg.GIA_TRI,
                    KIEU_GIA_TRI = bg.KIEU_GIA_TRI,
                    NHOM_BANG_GIA_ID = bg.NHOM_BANG_GIA_ID,
                    BANGGIA_HANG_ID = bg.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID,
                    TRANG_THAI = bg.TRANG_THAI,
                    MA_DIA_BAN = bg.MA_DIA_BAN,
                    LA_COT_GIA_TRI = bg.LA_COT_GIA_TRI,
                    STT = bg.STT,
                    BIEU_MAU_ID = bg.BIEU_MAU_ID,
                    LA_CHA = bg.LA_CHA,
                    VI_TRI = bg.VI_TRI,
                    GEOJSON = bg.GEOJSON,
                    CH_BANG_GIA_ID = bg.CH_BANG_GIA_ID ?? 0,
                    COT_ID = bg.COT_ID,
                    COT_CHA_ID = bg.COT_CHA_ID,
                    HANG_DULIEU_ID = bg.HANG_DULIEU_ID
                }).ToList().FindAll(x =>
                {
                // Any non-null GIA_TRI keeps the cell, including an empty string.
                if (x.GIA_TRI != null && x.LA_COT_GIA_TRI == 1)
                {
                    return true;
                }
                // With no value, a cell survives only when LA_CHA is set and LA_COT_GIA_TRI is 0.
                // A null LA_CHA drops it.
                if (x.LA_CHA.HasValue)
                {
                    return x.LA_COT_GIA_TRI.Value == 0;
                }
                return false;
                });
        }

        /// <summary>
        /// Uses the same projection as GetAllBangGiaDuLieus but skips the in-memory filter, so
        /// value cells with a null GIA_TRI are returned too. The table comes from
        /// advanceSearch.CH_BANG_GIA_ID.
        /// </summary>
        public List<BangGiaDuLieuDTO> GetAllBangGiaDuLieusRegionDept(BangGiaDuLieuSearchDTO advanceSearch, string MaDiaBan, int UserId, int bangGiaBacHangId)
        {
            var datas = ContextRepository
                .CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.CH_BANG_GIA_ID == advanceSearch.CH_BANG_GIA_ID);
            return (from bg in datas.Where(x => x.LA_COT_GIA_TRI == 1).Where(x=>x.CH_BANG_GIA_ID== advanceSearch.CH_BANG_GIA_ID)
                    select new BangGiaDuLieuDTO
                    {
                        GIA_TRI = bg.GIA_TRI,
                        KIEU_GIA_TRI = bg.KIEU_GIA_TRI,
                        NHOM_BANG_GIA_ID = bg.NHOM_BANG_GIA_ID,
                        BANGGIA_HANG_ID = bg.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID,
                        TRANG_THAI = bg.TRANG_THAI,
                        MA_DIA_BAN = bg.MA_DIA_BAN,
                        LA_COT_GIA_TRI = bg.LA_COT_GIA_TRI,
                        STT = bg.STT,
                        BIEU_MAU_ID = bg.BIEU_MAU_ID,
                        LA_CHA = bg.LA_CHA,
                        VI_TRI = bg.VI_TRI,
                        GEOJSON = bg.GEOJSON,
                        CH_BANG_GIA_ID = bg.CH_BANG_GIA_ID ?? 0,
                        COT_ID = bg.COT_ID,
                        COT_CHA_ID = bg.COT_CHA_ID,
                        HANG_DULIEU_ID = bg.HANG_DULIEU_ID
                    }).ToList();
        }

        /// <summary>
        /// Returns the table's value cells in Queryparams.COT_ID whose GIA_TRI contains
        /// GIA_TRI_SEARCH, compared case-insensitively after trimming both sides.
        /// </summary>
        public List<BangGiaDuLieuDTO> GetBangGiaDuLieu(BangGiaCotDTO Queryparams)
        {
            return (from bg in ContextRepository.CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.CH_BANG_GIA_ID == Queryparams.CH_BANG_GIA_ID)
                    where bg.LA_COT_GIA_TRI == 1
                            select new BangGiaDuLieuDTO
                    {
                        GIA_TRI = bg.GIA_TRI,
                        KIEU_GIA_TRI = bg.KIEU_GIA_TRI,
                        NHOM_BANG_GIA_ID = bg.NHOM_BANG_GIA_ID,
                        BANGGIA_HANG_ID = bg.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID,
                        TRANG_THAI = bg.TRANG_THAI,
                        MA_DIA_BAN = bg.MA_DIA_BAN,
                        LA_COT_GIA_TRI = bg.LA_COT_GIA_TRI,
                        STT = bg.STT,
                        BIEU_MAU_ID = bg.BIEU_MAU_ID,
                        LA_CHA = bg.LA_CHA,
                        VI_TRI = bg.VI_TRI,
                        GEOJSON = bg.GEOJSON,
                        CH_BANG_GIA_ID = bg.CH_BANG_GIA_ID ?? 0,
                        COT_ID = bg.COT_ID,
                        COT_CHA_ID = bg.COT_CHA_ID,
                        HANG_DULIEU_ID = bg.HANG_DULIEU_ID
                    }).ToList<BangGiaDuLieuDTO>().FindAll(c =>
                    {
                        // GIA_TRI_SEARCH must not be null, because it is lowered for each
                        // non-empty cell. Example: cell " Loai 1 " and search "loai" become "loai
                        // 1" and "loai", so the cell matches if its column also matches.
                        if (!string.IsNullOrEmpty(c.GIA_TRI) && c.GIA_TRI.ToLower().Trim()
                             .Contains(Queryparams.GIA_TRI_SEARCH.ToLower().Trim()))
                        {
                            return c.COT_ID == Queryparams.COT_ID;
                        }
                        return false;
                    });
        }


        /// <summary>
        /// Same text match as GetBangGiaDuLieu, but only over active cells and without the
        /// LA_COT_GIA_TRI restriction. DTOs are built through the BangGiaDuLieuDTO constructor
        /// after AsEnumerable, so the projection runs in memory.
        /// </summary>
        public List<BangGiaDuLieuDTO> GetBangGiaDuLieuByGiaTri(BangGiaCotDTO Queryparams)
        {
            return ContextRepository.CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.RECORD_STATUS == true && x.CH_BANG_GIA_ID == Queryparams.CH_BANG_GIA_ID)
                .AsEnumerable().Select(x => new BangGiaDuLieuDTO(x)).ToList().FindAll(c => !string.IsNullOrEmpty(c.GIA_TRI)
                    && c.GIA_TRI.ToLower().Trim().Contains(Queryparams.GIA_TRI_SEARCH.ToLower().Trim())
                    && c.COT_ID == Queryparams.COT_ID);
        }

        /// <summary>
        /// Lower-bound search: keeps active value cells in COT_ID whose GIA_TRI parses as a decimal
        /// that is at least GIA_TRI_SEARCH_TU.
        /// </summary>
        public List<BangGiaDuLieuHang> GetBangGiaDuLieuByGiaTriNhoNhat(BangGiaCotDTO Queryparams)
        {
            // Only receives the TryParse output. Non-numeric values such as "abc" fail TryParse
            // and are dropped before decimal.Parse is reached.
            decimal nullableDecimal;
            // GIA_TRI_SEARCH_TU is parsed again for each numeric candidate and must be a valid
            // decimal in the current culture, or Parse throws. Example: cell "1500" with bound
            // "1000" is kept.
            return ContextRepository.CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.RECORD_STATUS == true
            && x.LA_COT_GIA_TRI == 1 && x.CH_BANG_GIA_ID == Queryparams.CH_BANG_GIA_ID)
                .AsEnumerable().Select(x => new BangGiaDuLieuHang(x)).ToList().FindAll(c =>
                         !string.IsNullOrEmpty(c.GIA_TRI) && c.COT_ID == Queryparams.COT_ID
                 && decimal.TryParse(c.GIA_TRI, out nullableDecimal) && decimal.Parse(c.GIA_TRI)
                 >= decimal.Parse(Queryparams.GIA_TRI_SEARCH_TU));
        }

        /// <summary>
        /// Upper-bound search, mirroring the lower-bound one. Keeps numeric cells whose value is at
        /// most GIA_TRI_SEARCH_DEN.
        /// </summary>
        public List<BangGiaDuLieuHang> GetBangGiaDuLieuByGiaTriLonNhat(BangGiaCotDTO Queryparams)
        {
            // Only receives the TryParse output, so an unparsable cell short-circuits before
            // decimal.Parse.
            decimal nullableDecimal;
            return ContextRepository.CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.RECORD_STATUS == true && x.LA_COT_GIA_TRI == 1 
            && x.CH_BANG_GIA_ID == Queryparams.CH_BANG_GIA_ID)
                .AsEnumerable().Select(x => new BangGiaDuLieuHang(x)).ToList().FindAll(c => !string.IsNullOrEmpty(c.GIA_TRI) 
                && c.COT_ID == Queryparams.COT_ID
                && decimal.TryParse(c.GIA_TRI, out nullableDecimal)
                && decimal.Parse(c.GIA_TRI) <= decimal.Parse(Queryparams.GIA_TRI_SEARCH_DEN));
        }

        /// <summary>
        /// Produces one item per active value cell of a table whose related CH_BANG_GIA has
        /// CH_BANG_GIA_ID 0. In each item the cell value moves into KIEU_GIA_TRI and the column
        /// name into GIA_TRI. An item survives when its column name is non-empty and a matching
        /// condition-column pair exists.
        /// </summary>
        public List<BangGiaDuLieuHang> GetBangGiaDuLieuByBacHang(BangGiaCotDTO Queryparams)
        {
            // Never reassigned, so every result carries Guid.Empty as COT_CHA_ID.
            Guid giaTriHesoBacHang = Guid.Empty;
            // The column name is null when the cell has no CH_COT, and such items are dropped by
            // the non-empty check. A null COT_ID becomes Guid.Empty, and HANG_DULIEU_ID is set to
            // a fixed GUID on every item.
            return ContextRepository.CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.RECORD_STATUS == true &&
            x.CH_BANG_GIA.CH_BANG_GIA_ID == 0 && x.LA_COT_GIA_TRI == 1 && x.CH_BANG_GIA_ID == Queryparams.CH_BANG_GIA_ID)
                .Select(x => new
                {
                    x.COT_ID,
                    x.GIA_TRI,
                    ten_cot = ((x.CH_COT != null) ? x.CH_COT.TEN_COT : null),
                    id_rowCha = (int?)4,
                    id_contCha = 1
                })
                .OrderByDescending(x => x.id_rowCha).ToList().ConvertAll(x => new BangGiaDuLieuHang
                {
                    KIEU_GIA_TRI = x.GIA_TRI,
                    GIA_TRI = x.ten_cot,
                    COT_ID = (x.COT_ID ?? Guid.Empty),
                    COT_CHA_ID = giaTriHesoBacHang,
                    HANG_DULIEU_ID = new Guid("11111111-1111-1111-1111-111111111111")
                }).FindAll(c => !string.IsNullOrEmpty(c.GIA_TRI) &&
            (from x in ContextRepository
               .CH_BANG_GIA_HANG_DULIEU.GetAll(x => x.RECORD_STATUS == true
                && x.LA_COT_GIA_TRI == 1 && x.CH_BANG_GIA_ID == Queryparams.CH_BANG_GIA_ID).AsEnumerable()
             join cot in ContextRepository
             .CH_BANG_GIA_COT.GetAll(x => x.LA_DIEU_KIEN_GIA == 1 && x.CH_BANG_GIA_ID == Queryparams.CH_BANG_GIA_ID)
                 on x.COT_ID equals cot.ID
             select new
             {
                 // Pairs each active value cell with the condition column (LA_DIEU_KIEN_GIA 1) of
                 // the same ID. The join is rebuilt and loaded again for every candidate, because
                 // it sits inside the FindAll predicate. A candidate passes when some pair with
                 // its COT_ID has a lowercased, trimmed column name containing the cell's value.
                 // Example: "loai 1" contains "loai".
                 c = new BangGiaDuLieuHang(x),
                 cot = new BangGiaCotDTO(cot)
             })
                .ToList().Any(x => x.c.COT_ID == c.COT_ID && x.c.GIA_TRI != null && ((x.cot != null) ? x.cot.TEN_COT : null)
                .ToLower().Trim().Contains(x.c.GIA_TRI.ToString().ToLower().Trim())));
        }

        /// <summary>
        /// Collects the start region and all of its descendants, then updates or adds the given
        /// row's cells that lie in any of those regions.
        /// </summary>
        public List<BangGiaDuLieuDTO> GetBangGiaDuLieuInRegion(BangGiaQuyetDinhDto giaDatIn)
        {
            // Holds every region code already visited, starting with MA_DIA_BAN itself.
            List<string> dsMaDiaBanCon = new List<string>();
            // Holds the codes waiting to be expanded in the next round, seeded with the start
            // region.
            List<string> diaBanConChoThem = new List<string>();
            diaBanConChoThem.Add(giaDatIn.MA_DIA_BAN);
            while (diaBanConChoThem.Count > 0)
            {
                // Drops codes that were already visited, plus duplicates, so a cycle in the parent
                // links cannot loop forever. Example: A has children B and C, and B has child D.
                // The rounds are [A], [B, C], [D], then an empty round ends the loop.
                List<string> dotHienTai = diaBanConChoThem.Where(g => !dsMaDiaBanCon.Contains(g)).Distinct().ToList();
                dsMaDiaBanCon.AddRange(dotHienTai);
                // Empties the pending list before it is refilled with the children of this round's
                // codes.
                diaBanConChoThem.RemoveAll(g => true);
                foreach (string ma_dia_ban_cha in dotHienTai)
                {
                    // Children must be active, belong to the same price table, and must not be the
                    // start region itself.
                    IQueryable<string> RegionsMatchParent = ContextRepository.C_DIA_BAN.GetAll(x =>
                    x.RECORD_STATUS && x.MA_DIA_BAN != giaDatIn.MA_DIA_BAN &&
                    x.CH_BANG_GIA_ID == giaDatIn.BANG_GIA_ID
                    && x.MA_DIA_BAN_CHA == ma_dia_ban_cha).Select(c=>c.MA_DIA_BAN);
                    diaBanConChoThem.AddRange(RegionsMatchParent.ToList());
                }
            }
            // Loads every value cell of the table once, then keeps the requested row's cells whose
            // region was collected above.
            List<BangGiaDuLieuDTO> output = GetAllBangGiaDuLieus(giaDatIn.BANG_GIA_ID,null);
            foreach (BangGiaDuLieuDTO item in output.FindAll(
                x=>x.BANGGIA_HANG_ID==giaDatIn.BANGGIA_HANG_ID && dsMaDiaBanCon.Contains(x.MA_DIA_BAN)).ToList())
            {
                BangGiaDuLieuDTO BangGiaDuLieu = item;
                // Copies the input onto the loaded DTO according to the AutoMapper configuration.
                // The DTO is the same instance held in output, so the returned list reflects the
                // mapped values.
                MappingEngine.Map(giaDatIn, BangGiaDuLieu);
                // A cell with an empty ID gets a new GUID and is added; any other cell is passed
                // to Edit. Each cell is saved on its own, so cells saved earlier stay saved if a
                // later one fails.
                if (item.ID == Guid.Empty)
                {
                    BangGiaDuLieu.ID = Guid.NewGuid();
                    ContextRepository.CH_BANG_GIA_HANG_DULIEU.Add(MappingEngine.Map(BangGiaDuLieu, new CH_BANG_GIA_HANG_DULIEU()));
                    SaveChanges();
                }
                else
                {
                    ContextRepository.CH_BANG_GIA_HANG_DULIEU.Edit(MappingEngine.Map(BangGiaDuLieu, new CH_BANG_GIA_HANG_DULIEU()));
                    SaveChanges();
                }
            }
            // Returns all cells of the table, not only the ones that were written.
            return output;
        }

        /// <summary>
        /// Writes the input onto every cell of the one region named by MA_DIA_BAN, across all rows
        /// and without descendants, then returns a freshly built form model.
        /// </summary>
        public BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> ApplyGiaDatToRegion(int donViId, BangGiaQuyetDinhDto giaDatIn)
        {
            // The region must exist, because its MA_DIA_BAN is read for each loaded cell.
            C_DIA_BAN DiaBan = ContextRepository.C_DIA_BAN.Get(giaDatIn.MA_DIA_BAN);
            List<BangGiaDuLieuDTO> output = GetAllBangGiaDuLieus(giaDatIn.BANG_GIA_ID, null).ToList().FindAll(x => x.MA_DIA_BAN != null && x.MA_DIA_BAN.Equals(DiaBan.MA_DIA_BAN));
            foreach (BangGiaDuLieuDTO item in output)
            {
                BangGiaDuLieuDTO BangGiaDuLieu = item;
                // Same in-place mapping as in GetBangGiaDuLieuInRegion, so item and BangGiaDuLieu
                // are the same object.
                MappingEngine.Map(giaDatIn, BangGiaDuLieu);
                if (item.ID == Guid.Empty)
                {
                    BangGiaDuLieu.ID = Guid.NewGuid();
                    int? donViId2 = donViId;
                    if (!donViId2.HasValue)
                    {
                        ContextRepository.CH_BANG_GIA_HANG_DULIEU.Add(MappingEngine.Map(BangGiaDuLieu, new CH_BANG_GIA_HANG_DULIEU()));
                    }
                    else
                    {
                        // The new entity starts with DONVI_XAC_NHAN_ID set before the DTO is
                        // mapped onto it.
                        ContextRepository.CH_BANG_GIA_HANG_DULIEU.Add(MappingEngine.Map(BangGiaDuLieu, new CH_BANG_GIA_HANG_DULIEU
                        {
                            DONVI_XAC_NHAN_ID = donViId2
                        }));
                    }
                    SaveChanges();
                    // Skips the update path, since the cell was just added.
                    continue;
                }
                CH_BANG_GIA_HANG_DULIEU model = MappingEngine.Map(BangGiaDuLieu, new CH_BANG_GIA_HANG_DULIEU());
                // Existing cells are updated by loading the entity from the context by ID and
                // copying the mapped values onto it. Without a stored entity the cell is left
                // unsaved.
                CH_BANG_GIA_HANG_DULIEU dbEntity = ContextRepository.CH_BANG_GIA_HANG_DULIEU.Context.CH_BANG_GIA_HANG_DULIEU.FirstOrDefault(a => a.ID == BangGiaDuLieu.ID);
                if (dbEntity != null)
                {
                    // SetValues copies the model's matching property values onto the entity, so
                    // only changed values are marked modified.
                    ContextRepository.CH_BANG_GIA_HANG_DULIEU.Context.Entry(dbEntity).CurrentValues.SetValues(model);
                    SaveChanges();
                }
            }
            // Rebuilds the form like GetBangGiaQuyetDinh, but value columns are ordered by
            // SORT_ORDER directly, without treating null as 0.
            return new BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO>
            {
                ColumDefinition = ContextRepository.CH_BANG_GIA_COT.GetAll(x => x.CH_BANG_GIA_ID == giaDatIn.BANG_GIA_ID && (x.LA_DIEU_KIEN_GIA == 1) && (x.LA_HIEN_THI == 1)).OrderBy(x => x.SORT_ORDER).Select(x => new BangGiaCotDTO
                {
                    COT_ID = x.ID,
                    COT_CHA_ID = x.CH_COT.COT_CHA_ID,
                    SORT_ORDER = x.SORT_ORDER,
                    TEN_COT = x.TEN_COT,
                    KIEU_COT = x.KIEU_COT
                }).ToList(),
                ColumDefinition2 = ContextRepository.CH_BANG_GIA_COT.GetAll(x => x.CH_BANG_GIA_ID == giaDatIn.BANG_GIA_ID && (x.LA_DIEU_KIEN_GIA == 0) && (x.LA_HIEN_THI == 1)).OrderBy(x => x.SORT_ORDER).Select(x => new BangGiaCotDTO
                {
                    COT_ID = x.ID,
                    COT_CHA_ID = x.CH_COT.COT_CHA_ID,
                    SORT_ORDER = x.SORT_ORDER,
                    TEN_COT = x.TEN_COT,
                    KIEU_COT = x.KIEU_COT
                }).ToList(),
                RowDefinition = ContextRepository.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA.GetAll(x => x.CH_BANG_GIA_ID == giaDatIn.BANG_GIA_ID && (x.HANG_DULIEU_ID == null) && (x.BANGGIA_QUYETDINH_ID == null) && x.RECORD_STATUS && x.STT != null && x.STT != 0).OrderBy(x => x.STT).Select(x => new BangGiaHangDTO
                {
                    BANGGIA_HANG_ID = x.ID,
                    BANGGIA_ID = x.CH_BANG_GIA_ID,
                    STT = x.STT
                }).ToList()
                .ConvertAll(c => {
                    // Each row gets every cell of the table that has a COT_CHA_ID, with no row or
                    // label filter. The cells are reloaded once per row, and a null BANGGIA_ID
                    // loads table 0.
                    c.DuLieuBangGia = GetAllBangGiaDuLieus(c.BANGGIA_ID ?? 0, null)
                    .Where(x => x.COT_CHA_ID != null).Select(x => MappingEngine.Map<BangGiaDuLieuHang>(x)).ToList();
                    return c;
                })
            };
        }

    }
}
