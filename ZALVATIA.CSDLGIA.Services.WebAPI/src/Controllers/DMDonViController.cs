/*
 * Exposes HTTP endpoints that read and change rows of the C_DON_VI table, a tree of units where a
 * row may point to a parent id (DonViCha), carries a level (Cap) and a hierarchical code
 * (MaPhanCap). Most actions call the injected unit service, which projects rows into DTOs through
 * Filter, Find and Count. A few actions query the Entity Framework context directly through the
 * unit of work built from the injected repository. Dropdown actions return id/text pairs, and the
 * lookup actions return pages of 10 with a total count. Many actions read the signed-in user's
 * unit from CurrentUser, and list actions fill ChildrenCount with one CountChildren query per
 * returned row.
 */
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using System;
using System.Threading.Tasks;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using ZALVATIA.Utils.Common;
using System.Collections.Generic;
using ZALVATIA.CSDLGIA.Services.Base;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public class DMDonViController : BaseController
    {
        /// <summary>
        /// Built in the constructor from the injected repository; actions that need raw C_DON_VI
        /// rows get the CSDLGIA2Entities context from it.
        /// </summary>
        private UnitOfWork _unitOfWork;
        private IUserService _userService;
        private IDonViService _donViService;
        private IDMDiaBanService _diaBanService;
        public DMDonViController(IRepository<int> repository, IUserService userService,
            IDonViService donViService, IDMDiaBanService diabanService)
        {
            _userService = userService;
            _unitOfWork = new UnitOfWork(repository);
            _donViService = donViService;
            _diaBanService = diabanService;
        }
        /// <summary>
        /// Lấy danh sách đơn vị cấp một
        /// </summary>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpGet]
        public async Task<List<KeyValueClass>> GetDonViCapMot()
        {
            // Loads every C_DON_VI row into memory with no parent or level filter.
            var donViCapMot = _unitOfWork.GetDbContext<CSDLGIA2Entities>().C_DON_VI.OrderBy(x => x.TEN_DON_VI).OrderBy(x => x.MA_DON_VI).ToList();
            var donVis = new List<KeyValueClass>();
            foreach (var item in donViCapMot)
            {
                // Each row becomes a text/value pair: the name is the text and the numeric
                // DON_VI_ID, as a string, is the value.
                donVis.Add(new KeyValueClass
                {
                    Text = item.TEN_DON_VI,
                    Value = item.DON_VI_ID.ToString()
                });
            }
            return donVis;
        }
        /// <summary>
        /// Get DonVi by parent id
        /// </summary>
        /// <param name="DonViId"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IList<Select2Item<string>>> GetListDonVi(string DonViId = null)
        {

            // The literal text "undefined" is handled the same way as a missing id, so both return
            // the full list.
            if (DonViId == "undefined" || DonViId == null)
            {
                // With no parent given, every unit is listed, and DonViSelect's MaDV code is used
                // as the select id.
                return await _donViService.Filter<C_DON_VI, DonViSelect>()
                     .Select(x => new Select2Item<string>()
                     {
                         id = x.MaDV,
                         text = x.TenDonVi
                     })
                    .ToListAsync();
            }
            else
            {
                // Only direct children are returned: the parent id is turned into a string and
                // compared with the argument as text, so "12" matches rows whose parent is 12.
                return await _donViService.Filter<C_DON_VI, DonViDTO>(x => x.DonViCha.ToString() == DonViId)
                     .Select(x => new Select2Item<string>()
                     {
                         id = x.MaDonVi,
                         text = x.TenDonVi
                     })
                     .ToListAsync();
            }
        }

        /// <summary>
        /// Lấy những đơn vị cùng cha
        /// </summary>
        /// <param name="DonViId">Mã đơn vị hiện tại</param>
        /// <returns></returns>
        [HttpGet]
        public async Task<IList<Select2Item<string>>> GetListDonViCha(string DonViId = null)
        {

            // As in GetListDonVi, "undefined" and null both take the current-user branch.
            if (DonViId == "undefined" || DonViId == null)
            {
                // Starts from the signed-in user's unit. If it has no parent, its own id is used
                // as the parent. For example, a user in unit 7 whose parent is 3 gets unit 3, and
                // a user in top-level unit 5 gets unit 5 itself.
                int userDonViId = CurrentUser.DonViId;
                var donvi = _donViService.Find<DonViDTO>(x => x.Id == userDonViId);
                if (!donvi.DonViCha.HasValue)
                {
                    donvi.DonViCha = donvi.Id;
                }
                var donviCha = _donViService.Find<DonViDTO>(x => x.Id == donvi.DonViCha);

                // Matches on the unit's own id, so the result is the single parent unit found
                // above, not its siblings.
                return await _donViService.Filter<C_DON_VI, DonViSelect>()
                     .Where(x => x.DonViId == donviCha.Id).OrderBy(x => x.TenDonVi)
                     .Select(x => new Select2Item<string>()
                     {
                         id = x.MaDV,
                         text = x.TenDonVi
                     })
                    .ToListAsync();
            }
            else
            {
                // With an explicit id, returns the unit whose own id, compared as text, equals the
                // argument.
                return await _donViService.Filter<C_DON_VI, DonViSelect>()
                     .Where(x => x.DonViId.ToString() == DonViId)
                     .Select(x => new Select2Item<string>()
                     {
                         id = x.MaDV,
                         text = x.TenDonVi
                     })
                     .ToListAsync();
            }

        }

        /// <summary>
        /// Returns a page of top-level units: the client's paging params are converted with a
        /// filter that keeps only rows with no parent.
        /// </summary>
        [HttpPost]
        public async Task<PagingResult<DonViDTO>> GetAllDonVi(Models.PagingParams pagingParams)
        {
            var result = await _donViService.GetPagedAsync<DonViDTO>(pagingParams.ToDtoPagingParams<C_DON_VI, DonViDTO>(x => x.DonViCha == null));

            // One count query runs for each item on the page, so a page of 10 rows issues 10 extra
            // queries.
            foreach (var item in result.Items)
            {
                item.ChildrenCount = CountChildren(item.Id);
            }

            return result;
        }

        [HttpGet]
        public async Task<IList<DonViDTO>> GetAllByMaDonViCha(string id = null)
        {

            if (id == "undefined" || id == null)
            {
                // Root units are sorted by code. Each DTO is then rebuilt in memory with only
                // MaDonViCha and MaDonVi, so the other fields and ChildrenCount are left at their
                // defaults.
                return (await _donViService.Filter<C_DON_VI, DonViDTO>(x => x.DonViCha == null)
                    .OrderBy(x => x.MaDonVi)
                    .ToListAsync())
                    .Select(x => new DonViDTO
                    {
                        MaDonViCha = x.MaDonViCha,
                        MaDonVi = x.MaDonVi
                    })
                    .ToList();
            }
            else
            {
                // SQLite compares an int turned to text by EF (no CAST) as a number: compare the ids as numbers.
                int donViChaId = Convert.ToInt32(id);
                // Convert.ToInt32 throws FormatException for text that is not an integer. Direct
                // children of that parent are then loaded, sorted by code and given their own
                // child counts.
                var listDonVi = await _donViService.Filter<C_DON_VI, DonViDTO>(x => x.DonViCha == donViChaId)
                    .OrderBy(x => x.MaDonVi)
                    .ToListAsync();
                foreach (var donVi in listDonVi)
                {
                    donVi.ChildrenCount = CountChildren(donVi.Id);
                }
                return listDonVi;
            }
        }

        [HttpPut]
        public async Task UpdateDonVi(string id, DonViDTO donVi)
        {
            // The row to update is chosen by donVi.Id from the body. The current user's id is
            // passed along to the service.
            await _donViService.UpdateAsync<DonViDTO>(CurrentUser.UserId, donVi.Id, donVi);

        }

        [HttpDelete]
        public async Task DeleteDonVi(int Id)
        {
            // Deletes by integer id and passes the current user's id to the service.
            await _donViService.DeleteAsync(CurrentUser.UserId, Id);
        }

        [HttpGet]
        public DonViDTO GetMaDonViCha(string maDonVi)
        {
            // Looks up a unit by its code string and returns the whole DTO, not only the parent
            // code.
            var donvi = _donViService.Find<DonViDTO>(x => x.MaDonVi == maDonVi);
            return donvi;
        }

        [HttpPost]
        public async Task<string> CreateDonVi(DonViDTO donVi)
        {
            // Order matters: the create is awaited first, and only then does a new context run the
            // stored routine Sinh_ma_phan_cap_DON_VI. The code returned is the MaDonVi sent in the
            // request body; it is not read back from the database.
            await _donViService.CreateAsync(CurrentUser.UserId, donVi);
            using (CSDLGIA2Entities context = new CSDLGIA2Entities())
            {
                context.Sinh_ma_phan_cap_DON_VI();
            }
            return donVi.MaDonVi;
        }
        [HttpGet]
        public async Task<List<KeyValueClass>> GetDonVis(int cap, int donviId)
        {
            // The service rows for the requested level are mapped to name/id-string pairs.
            var donvis = _donViService.GetListDonVi(cap, CurrentUser.DonViId);
            var listData = new List<KeyValueClass>();
            foreach (var item in donvis)
            {
                listData.Add(new KeyValueClass
                {
                    Text = item.TEN_DON_VI,
                    Value = item.DON_VI_ID.ToString()
                });
            }
            return listData;
        }

        [HttpGet]
        public DonViInfo GetChaByConID()
        {
            // Reads the signed-in user's unit and returns its info.
            var donViId = CurrentUser.DonViId;

            var temp = _donViService.Filter<DonViInfo>(x => x.Id == donViId).OrderBy(x => x.TenDonVi).FirstOrDefault();

            // A unit without a parent code gets its own code as MaDonViCha, so callers can treat a
            // top-level unit as its own parent.
            if (temp.MaDonViCha == null)
            {
                temp.MaDonViCha = temp.MaDonVi;
            }
            return temp;
        }

        [HttpGet]
        public List<DonViInfo> GetListConById(int id)
        {
            // Direct children of the given parent id, sorted by name.
            return _donViService.Filter<DonViInfo>(x => x.DonViChaId == id).OrderBy(x => x.TenDonVi).ToList();
        }

        [HttpPost]
        public async Task<PagingResult<DonViInfo>> GetPageDonViByChaId(Models.PagingParams<Models.DonViAdvanceSearch,
            C_DON_VI, DonViInfo> pagingParams)
        {
            // The paging params carry the advanced-search model, and ToDtoPagingParams turns it
            // into the filter and paging the service applies.
            var result = await _donViService.GetPagedAsync<DonViInfo>(
                pagingParams.ToDtoPagingParams());
            return result;
        }



        [HttpGet]
        public async Task<Select2Result<DonViSelect2Item>> GetSelect2DonVi(string filter = null, int? page = 1)
        {
            // The base condition leaves out the user's own unit, matched by code.
            // CurrentUser.MaDonVi is read inside the expression.
            Expression<Func<DonViSelect2Item, bool>> predicate =
                x => x.MaDonVi != CurrentUser.MaDonVi;
            _donViService.Find<DonViInfo>(CurrentUser.DonViId);
            if (!string.IsNullOrEmpty(filter))
            {
                // The search text is lower-cased and trimmed. It matches a code prefix or a name
                // substring; for example, "  HN " becomes "hn" and matches code "HN01".
                filter = filter.ToLower().Trim();
                predicate = predicate.And(x => x.MaDonVi.ToLower().StartsWith(filter) || x.TenDonVi.ToLower().Contains(filter));
            }

            // The total uses the same predicate as the page, so total_count covers all matches,
            // not just the 10 returned.
            var count = await _donViService.CountAsync<DonViSelect2Item>(predicate);
            var listDonVi = _donViService.Filter<DonViSelect2Item>(predicate).OrderBy(x => x.MaDonVi).AsQueryable();
            // A null page compares as not greater than 1, so it gives the first page like page 1.
            // Page 3 skips 20 rows before taking 10.
            if (page > 1)
            {
                listDonVi = listDonVi.Skip((page.Value - 1) * 10);
            }

            var data = await listDonVi.Take(10).ToListAsync();

            return new Select2Result<DonViSelect2Item>()
            {
                items = data,
                total_count = count
            };

        }

        public string GetTenDonViById(int Id)
        {
            // Passes the name lookup straight to the service.
            return _donViService.getTenDonVi(Id);
        }

        /// <summary>
        /// Lấy tất cả những đơn vị có cấp ngay bên trên
        /// </summary>
        /// <param name="cap"></param>
        /// <returns></returns>
        [HttpGet]
        public Task<List<Select2Item<string>>> GetListDonViByCap(int cap)
        {
            // Targets the level directly above the given one: cap 3 gives level 2, and cap 0 or
            // any negative value gives level 0.
            int capC = cap >= 1 ? (cap - 1) : 0;
            return _donViService.Filter<C_DON_VI, DonViDTO>(x => x.Cap.Value == capC)
                .Select(x => new Select2Item<string>()
                {
                    id = x.Id.ToString(),
                    text = x.TenDonVi
                }).ToListAsync();
        }
        /// <summary>
        ///  Lay tat cac cai don vi cha và con ne
        /// </summary>
        /// <param name="donViId"></param>
        /// <returns></returns>
        [HttpGet]
        public Task<List<Select2Item<string>>> GetDonViChaVaDonViCon(int donViId)
        {
            // Selects by hierarchical code prefix. Every unit whose MaPhanCap starts with this
            // unit's code is included, which covers the unit itself and its descendants. The ids
            // are then mapped to id/name pairs.
            var maPhanCap = _donViService.Find<DonViDTO>(x => x.Id == donViId).MaPhanCap;
            var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPhanCap)).Select(x => x.Id);
            var listDonViId1 = listDonViId.ToList();
            return _donViService.Filter<C_DON_VI, DonViDTO>(x => listDonViId.Contains(x.Id))
                .Select(x => new Select2Item<string>()
                {
                    id = x.Id.ToString(),
                    text = x.TenDonVi
                }).ToListAsync();
        }
        /// <summary>
        /// Lay tat ca don vi
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public Task<List<Select2Item<string>>> GetDonViAll()
        {
            // Every unit, as numeric-id-string/name pairs, with no ordering applied.
            return _donViService.Filter<C_DON_VI, DonViDTO>()
                .Select(x => new Select2Item<string>()
                {
                    id = x.Id.ToString(),
                    text = x.TenDonVi
                }).ToListAsync();
        }
        /// <summary>
        /// Lay thong tin don vi theo ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public DonViDTO GetDonViById(int id)
        {
            // The unit's MaDiaBan is used to find its area record.
            var donViDTO = _donViService.Find<DonViDTO>(x => x.Id == id);
            var diaBan = _diaBanService.Find<DiaBanDTO>(x => x.Id == donViDTO.MaDiaBan);
            // When an area matches, its province, district and ward codes are copied onto the DTO;
            // otherwise those fields keep their loaded values.
            if (diaBan != null)
            {
                donViDTO.MaTinh = diaBan.MaTinh;
                donViDTO.MaQuanHuyen = diaBan.MaHuyen;
                donViDTO.MaXaPhuong = diaBan.MaXa;
            }
            return donViDTO;
        }

        /// <summary>
        /// Check whether the specified DonViId IsExist or not
        /// </summary>
        /// <param name="id">DonVi Id</param>
        /// <returns></returns>
        [HttpGet]
        public bool MaDonViIsExist(string id)
        {
            // True when at least one unit has this code; the matches are loaded into a list to
            // count them.
            return _donViService.Filter<DonViDTO>(x => x.MaDonVi == id).ToList().Count > 0;
        }

        /// <summary>
        /// Check whether the specified ParentId HasChild or not
        /// </summary>
        /// <param name="id">Co the la don vi cha</param>
        /// <returns></returns>
        [HttpGet]
        public bool HasChildren(int id)
        {
            // True when any unit names this id as its parent.
            return _donViService.Filter<DonViDTO>(x => x.DonViCha == id).ToList().Count > 0;
        }
        /// <summary>
        /// Lay ma don vi bang id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public string GetMaDonViById(int id)
        {
            return _donViService.getMaDonVi(id);
        }
        /// <summary>
        /// Dem so don vi con
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int CountChildren(int id)
        {
            // Counts direct children only, not deeper descendants; the list actions use this to
            // fill ChildrenCount.
            return _donViService.Count<DonViDTO>(x => x.DonViCha == id);
        }

        /// <summary>
        /// Tìm kiếm đơn vị parent hoặc child 
        /// </summary>
        /// <param name="pagingParams"></param>
        /// <returns></returns>
        [HttpPost]
        public List<DonViDTO> Search(Models.PagingParams<Models.DMDonViAdvanceSearch, C_DON_VI, DonViDTO> pagingParams)
        {
            // The service applies the advanced search, the results are sorted by code, and each
            // result is then given its direct-child count.
            var item = _donViService.GetAllDonVi(pagingParams.ToDtoPagingParams()).OrderBy(x => x.MaDonVi).ToList();
            foreach (var donVi in item)
            {
                donVi.ChildrenCount = CountChildren(donVi.Id);
            }
            return item;
        }

        [HttpPost]
        public int GetTotalDonVi(Models.Predicate<Models.DMDonViAdvanceSearch, DonViDTO> predicate)
        {
            // Turns the advanced-search model into a list of lambda predicates, passes them to
            // WhereMany over the full set and counts the result.
            var lisPredicate = predicate.GetLambdaExpressions().ToList();
            return _donViService.GetAll().WhereMany(lisPredicate.ToArray()).Count();
        }

        [HttpGet]
        public int GetCapDonViByDonViId(int id)
        {
            // Returns -1 when the unit is not found or has no level set.
            var donvi = _donViService.Find<DonViDTO>(id);
            if (donvi != null)
            {
                if (donvi.Cap != null)
                    return donvi.Cap.Value;
            }
            return -1;
        }

        [HttpGet]
        public List<DonViTreeNode> GetActiveDonViTreeByFilter(string filter = null, int? capDonVi = default, bool? fullLoad = false, int? expandLevel = default, bool? includeRoot = false)
        {
            // A null first argument cannot bind to the int overload, so this call goes to the
            // string-id overload and runs the tree query without a starting unit code.
            return GetActiveDonViTreeByFilter(null, filter, capDonVi, fullLoad, expandLevel, includeRoot);
        }

        [HttpGet]
        public List<DonViTreeNode> GetActiveDonViTreeByFilter(int donviId, string filter = null, int? capDonVi = default, bool? fullLoad = false, int? expandLevel = default, bool? includeRoot = false)
        {
            // Resolves the numeric id to the unit's code through the base Repository, because the
            // service's tree query takes a code.
            var donvi = Repository.Find<C_DON_VI>(donviId);
            var id = donvi.MA_DON_VI;
            return _donViService.GetActiveDonViTreeByFilter(id, filter, capDonVi, fullLoad, expandLevel, includeRoot);
        }

        [HttpGet]
        public List<DonViTreeNode> GetActiveDonViTreeByFilter(string id, string filter = null, int? capDonVi = default, bool? fullLoad = false, int? expandLevel = default, bool? includeRoot = false)
        {
            // Passes the code, filter, level and load options straight to the service.
            return _donViService.GetActiveDonViTreeByFilter(id, filter, capDonVi, fullLoad, expandLevel, includeRoot);
        }

        [HttpGet]
        public List<DonViTreeNode> GetActiveDonViTreeByParent(int? parentId, int? capDonVi = default)
        {
            // Loads one level of tree nodes under the given parent through the service.
            return _donViService.GetActiveDonViTreeByParent(parentId, capDonVi);
        }

        /// <summary>
        /// Lấy cây đơn vị cho cấu hình nhập liệu 
        /// </summary>
        /// <param name="filter">Tên đơn vị</param>
        /// <param name="capDonVi">Cấp đơn vị</param>
        /// <param name="fullLoad"></param>
        /// <param name="expandLevel"></param>
        /// <param name="includeRoot"></param>
        /// <returns></returns>
        [HttpGet]
        public List<DonViTreeNode> GetActiveDonViTreeByFilterForCauHinhNhapLieu(string filter = null, int? capDonVi = default, bool? fullLoad = false, int? expandLevel = default, bool? includeRoot = false)
        {
            // As above, null binds only to the string-id overload.
            return GetActiveDonViTreeByFilterForCauHinhNhapLieu(null, filter, capDonVi, fullLoad, expandLevel, includeRoot);
        }
        [HttpGet]
        public List<DonViTreeNode> GetActiveDonViTreeByFilterForCauHinhNhapLieu(string id, string filter = null, int? capDonVi = default, bool? fullLoad = false, int? expandLevel = default, bool? includeRoot = false)
        {
            // Delegates to the data-entry-configuration variant of the service's filtered tree
            // query.
            return _donViService.GetActiveDonViTreeByFilterForCauHinhNhapLieu(id, filter, capDonVi, fullLoad, expandLevel, includeRoot);
        }
        [HttpGet]
        public List<DonViTreeNode> GetActiveDonViTreeByParentForCauHinhNhapLieu(int? parentId, int? capDonVi = default)
        {
            // Delegates to the data-entry-configuration variant of the per-parent tree query.
            return _donViService.GetActiveDonViTreeByParentForCauHinhNhapLieu(parentId, capDonVi);
        }
        /// <summary>
        /// Lay Day don vi
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<Select2Result<DonViSelectLazyLoad>> GetAllDonViLazy(string filter = null, int? page = 1)
        {
            // Scope is set by the current user's unit. If that unit is not found, the prefix falls
            // back to an empty string.
            var donViHienTai = _donViService.Find<DonViDTO>(x => x.Id == CurrentUser.DonViId);
            string maPC = donViHienTai != null ? donViHienTai.MaPhanCap : "";
            var listDonViId = _donViService.Filter<DonViDTO>(x => x.MaPhanCap.StartsWith(maPC)).Select(x => x.Id);
            // The ids are loaded into memory so that the next query can use them in a Contains,
            // which Entity Framework sends as a list of values.
            var listDonViId1 = listDonViId.ToList();
            var context = _unitOfWork.GetDbContext<CSDLGIA2Entities>();
            // With no filter, rows with a non-null name pass. With a filter, the name must contain
            // it; in both cases the id must be inside the user's scope.
            var query = context.C_DON_VI.Where(donVi => (filter != null ? donVi.TEN_DON_VI.Contains(filter) : donVi.TEN_DON_VI != null) &&
            listDonViId1.Contains(donVi.DON_VI_ID)).Select(donVi => new DonViSelectLazyLoad
            {
                id = donVi.DON_VI_ID,
                text = donVi.TEN_DON_VI,
                TenDonVi = donVi.TEN_DON_VI,
                Cap = donVi.CAP,
                DonViId = donVi.DON_VI_ID
            });
            // Sorted by level, lowest Cap first, before counting and paging with the same 10-row
            // page size as GetSelect2DonVi.
            query = query.AsQueryable().OrderBy(x => x.Cap);
            var count = await query.CountAsync();
            if (page > 1)
            {
                query = query.Skip((page.Value - 1) * 10);
            }
            var data = await query.Take(10).ToListAsync();

            return new Select2Result<DonViSelectLazyLoad>()
            {
                items = data,
                total_count = count
            };
        }

        [HttpPost]
        public List<DonViSelectLazyLoad> GetMultipleDonViByIds(string[] ids)
        {
            // Duplicates are removed first, so each id gives at most one entry, and a null array
            // gives an empty list.
            ids = ids?.Distinct().ToArray();
            var result = new List<DonViSelectLazyLoad>();
            var context = _unitOfWork.GetDbContext<CSDLGIA2Entities>();
            if (ids != null)
            {
                foreach (var strDonViId in ids)
                {
                    // Non-numeric ids throw FormatException. Each id runs its own query, and ids
                    // with no matching row are skipped.
                    var donViId = Convert.ToInt32(strDonViId);
                    var query = context.C_DON_VI
                        .Where(donVi => donVi.DON_VI_ID == donViId)
                        .Select(donVi => new DonViSelectLazyLoad
                        {
                            id = donVi.DON_VI_ID,
                            text = donVi.TEN_DON_VI,
                            TenDonVi = donVi.TEN_DON_VI,
                            Cap = donVi.CAP,
                            DonViId = donVi.DON_VI_ID
                        }).FirstOrDefault();
                    if (query != null)
                    {
                        result.Add(query);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Get donvi de nghi
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<Select2Result<DonViSelectLazyLoad>> GetDonViDeNghi(string filter = null, int? page = 1)
        {
            var context = _unitOfWork.GetDbContext<CSDLGIA2Entities>();
            // Same shape as GetAllDonViLazy but across all units with no user scope, sorted by
            // name, 10 rows per page.
            var query = context.C_DON_VI.Where(donVi => filter != null ? donVi.TEN_DON_VI.Contains(filter) : donVi.TEN_DON_VI != null).Select(donVi => new DonViSelectLazyLoad
            {
                id = donVi.DON_VI_ID,
                text = donVi.TEN_DON_VI,
                TenDonVi = donVi.TEN_DON_VI,
                Cap = donVi.CAP,
                DonViId = donVi.DON_VI_ID
            });
            query = query.AsQueryable().OrderBy(x => x.TenDonVi);
            var count = await query.CountAsync();
            if (page > 1)
            {
                query = query.Skip((page.Value - 1) * 10);
            }
            var data = await query.Take(10).ToListAsync();

            return new Select2Result<DonViSelectLazyLoad>()
            {
                items = data,
                total_count = count
            };
        }
    }
}
