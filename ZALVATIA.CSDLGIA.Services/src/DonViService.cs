/*
 * Reads the organisational-unit table (C_DON_VI) through the shared repository and answers
 * hierarchy questions about it: which unit ids sit under a given unit, which units a user at a
 * given level may pick, and the node lists for a unit tree picker. Hierarchy is reached in three
 * ways: by the DON_VI_CHA_ID parent link, by prefix match on MA_PHAN_CAP, or by recursion over
 * parent links. The tree methods project rows into DonViTreeNode and hand them to
 * TreeBuilder.BuildTree. GetAll builds a deferred joined query that GetAllDonVi narrows, sorts and
 * pages.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using ZALVATIA.Utils.Common;
using System.Linq;
using System.Linq.Dynamic;
using ZALVATIA.CSDLGIA.Data.Dto.User;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Data.Entity.Infrastructure;

namespace ZALVATIA.CSDLGIA.Services
{
    public class DonViService : GenericService<C_DON_VI, int>, IDonViService
    {
        public DonViService(IRepository<int> repository)
             : base(repository)
        {
        }
        /// <summary>
        /// Returns the ids of the given unit's direct children plus the unit's own id. Only one
        /// level is returned, not the whole subtree.
        /// </summary>
        public List<int> GetListDonViChildIds(int nhomDonVi)
        {
            var donVis = _repository.Filter<C_DON_VI>(x => x.DON_VI_CHA_ID == nhomDonVi || x.DON_VI_ID == nhomDonVi).Select(x => x.DON_VI_ID).ToList();
            return donVis;
        }

        public List<int> GetListDonViCon(int donViId)
        {
            // Starts empty so an unknown id yields an empty list rather than null.
            var listDonVi = new List<int>();
            var DonVi = _repository.Find<C_DON_VI>(donViId);
            if (DonVi != null)
            {
                // Any unit whose MA_PHAN_CAP begins with this unit's code counts as a descendant,
                // at any depth. The unit itself also matches its own prefix.
                listDonVi = _repository.Filter<C_DON_VI>(x => x.MA_PHAN_CAP.StartsWith(DonVi.MA_PHAN_CAP)).Select(x => x.DON_VI_ID).ToList();
            }
            return listDonVi;
        }

        /// <summary>
        /// Picks the units a caller at donViId's level may see; a negative cap means no level
        /// filter. Level 0 sees every unit, or every unit of the given level. Level 1 sees all
        /// level-0 units plus itself and its direct children. Any deeper level sees only its parent
        /// and itself.
        /// </summary>
        public List<C_DON_VI> GetListDonVi(int cap, int donViId)
        {
            var listDonVi = new List<C_DON_VI>();
            var donVi = _repository.Find<C_DON_VI>(donViId);
            if (donVi.CAP == 0)
            {
                if (cap >= 0)
                {
                    listDonVi = _repository.Filter<C_DON_VI>(x => x.CAP == cap).ToList();
                }
                else
                {
                    listDonVi = _repository.All<C_DON_VI>().ToList();
                }

            }
            else if (donVi.CAP == 1)
            {
                List<C_DON_VI> listDonViGoc = _repository.Filter<C_DON_VI>(x => x.CAP == 0).ToList();
                List<C_DON_VI> listDonViCon = _repository.Filter<C_DON_VI>(x => x.DON_VI_CHA_ID == donViId || x.DON_VI_ID == donViId).ToList();
                listDonVi.AddRange(listDonViGoc);
                listDonVi.AddRange(listDonViCon);
                if (cap >= 0)
                {
                    // The level filter runs in memory, after both lists are merged.
                    listDonVi = listDonVi.Where(x => x.CAP == cap).ToList();
                }
            }
            else
            {
                var listDonViCon = _repository.Find<C_DON_VI>(donVi.DON_VI_CHA_ID);
                listDonVi.Add(listDonViCon);
                listDonVi.Add(donVi);
                if (cap >= 0)
                {
                    listDonVi = listDonVi.Where(x => x.CAP == cap).ToList();
                }
            }

            return listDonVi;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the unit itself is always returned whatever cap is
        /// given. Its direct children are returned only when their CAP is at least cap.
        /// </summary>
        public List<C_DON_VI> GetListDonViByCap(int cap, int donViId)
        {
            return _repository.Filter<C_DON_VI>(x => x.CAP >= cap && x.DON_VI_CHA_ID == donViId || x.DON_VI_ID == donViId).ToList();
        }

        public List<int> GetListDonViById(int currentDonViId)
        {
            // Loads the unit first and then filters on its DON_VI_ID, giving the same
            // direct-children-plus-self result as GetListDonViChildIds.
            var donViCurrent = _repository.Find<C_DON_VI>(currentDonViId);
            return _repository.Filter<C_DON_VI>(x => x.DON_VI_CHA_ID == donViCurrent.DON_VI_ID || x.DON_VI_ID == donViCurrent.DON_VI_ID).Select(x => x.DON_VI_ID).ToList();
        }
        /// <summary>
        /// Looks the unit up by predicate and returns only its name; a null Id is compared as
        /// given.
        /// </summary>
        public string getTenDonVi(int? Id)
        {
            return _repository.Find<C_DON_VI>(x => x.DON_VI_ID == Id).TEN_DON_VI;
        }

        public string getMaDonVi(int Id)
        {
            return _repository.Find<C_DON_VI>(x => x.DON_VI_ID == Id).MA_DON_VI;
        }

        /// <summary>
        /// Builds tree nodes for the unit picker in four cases, set by whether a search filter and
        /// a root unit code (id) are given. fullLoad is overwritten with false before any use.
        /// capDonVi and includeRoot have no effect on the result.
        /// </summary>
        public List<DonViTreeNode> GetActiveDonViTreeByFilter(string id, string filter = null, int? capDonVi = null, bool? fullLoad = false, int? expandLevel = null, bool? includeRoot = false)
        {
            fullLoad = false;
            if (string.IsNullOrEmpty(filter))
            {
                if (string.IsNullOrEmpty(id))
                {
                    // No filter and no root code: loads only top-level units (no parent).
                    // HasChildren tells the client whether C_DON_VI1 holds any rows, so deeper
                    // levels can be fetched later through GetActiveDonViTreeByParent.
                    var donvis = _repository.Filter<C_DON_VI>(x => x.DON_VI_CHA_ID == null).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        ParentId = x.DON_VI_CHA_ID,
                        MaDonVi = x.MA_DON_VI,
                        HasChildren = x.C_DON_VI1.Any(),
                        Tooltip = x.TEN_DON_VI
                    }).ToList();
                    return TreeBuilder.BuildTree(donvis, NullValue.Int, expandLevel);
                }
                else
                {
                    var donvis = _repository.Filter<C_DON_VI>(x => x.MA_DON_VI == id).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        ParentId = x.DON_VI_CHA_ID,
                        MaDonVi = x.MA_DON_VI,
                        HasChildren = x.C_DON_VI1.Any(),
                        Tooltip = x.TEN_DON_VI
                    }).ToList();
                    // A second lookup by the same code supplies the id passed to BuildTree as the
                    // root. This throws if no unit has that MA_DON_VI.
                    var donvi = _repository.Find<C_DON_VI>(x => x.MA_DON_VI == id);
                    int? donViId = donvi.DON_VI_ID;
                    return TreeBuilder.BuildTree(donvis, donViId, expandLevel);


                }
            }
            else
            {
                if (string.IsNullOrEmpty(id))
                {
                    // Search without a root: matches the raw filter against name or code with no
                    // trimming or lower-casing. ParentId is not set on these nodes, and
                    // int.MaxValue is passed as the expand level.
                    var donviAll = _repository.Filter<C_DON_VI>(x =>x.TEN_DON_VI.Contains(filter) || x.MA_DON_VI.Contains(filter)).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        MaDonVi = x.MA_DON_VI,
                        Tooltip = x.TEN_DON_VI
                    }).ToList();
                    return TreeBuilder.BuildTree(donviAll, NullValue.Int, int.MaxValue);
                }
                else
                {
                    // Search under a root: the MA_PHAN_CAP prefix limits matches to the root's
                    // subtree.
                    var donvi = _repository.Find<C_DON_VI>(x => x.MA_DON_VI == id);
                    string maPhanCap = donvi.MA_PHAN_CAP;
                    // Filter and columns are both lower-cased, so for example " HN " becomes "hn"
                    // and matches codes containing "HN" or "hn".
                    string filterLower = filter.Trim().ToLower();
                    var donvis = _repository.Filter<C_DON_VI>(x => x.MA_PHAN_CAP.StartsWith(maPhanCap) && (x.TEN_DON_VI.ToLower().Contains(filterLower) || x.MA_DON_VI.ToLower().Contains(filterLower))).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        MaDonVi = x.MA_DON_VI,
                        Tooltip = x.TEN_DON_VI
                    }).ToList();
                    return TreeBuilder.BuildTree(donvis, NullValue.Int, int.MaxValue);
                }
            }
        }

        /// <summary>
        /// Returns a single level of children for lazy expansion, sorted by the displayed "code -
        /// name" text. capDonVi does not change the result.
        /// </summary>
        public List<DonViTreeNode> GetActiveDonViTreeByParent(int? parentId, int? capDonVi = null)
        {
            var cate = _repository.Filter<C_DON_VI>(x => x.DON_VI_CHA_ID == parentId).Select(x => new DonViTreeNode
            {
                Value = x.DON_VI_ID,
                Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                ParentId = x.DON_VI_CHA_ID,
                MaDonVi = x.MA_DON_VI,
                HasChildren = x.C_DON_VI1.Any(),
                Tooltip = x.TEN_DON_VI
            }).OrderBy(x => x.Text).ToList();
            return cate;
        }


        /// <summary>
        /// Works like GetActiveDonViTreeByFilter, except when neither filter nor root code is
        /// given.
        /// </summary>
        public List<DonViTreeNode> GetActiveDonViTreeByFilterForCauHinhNhapLieu(string id, string filter, int? capDonVi, bool? fullLoad, int? expandLevel, bool? includeRoot)
        {
            fullLoad = false;
            if (string.IsNullOrEmpty(filter))
            {
                if (string.IsNullOrEmpty(id))
                {
                    // The root is restricted to the top-level unit whose code equals the MaTongCuc
                    // app setting. If the setting is missing or matches nothing, the list is
                    // empty.
                    string maTongCuc = System.Web.Configuration.WebConfigurationManager.AppSettings["MaTongCuc"];
                    var donvis = _repository.Filter<C_DON_VI>(x => x.DON_VI_CHA_ID == null && x.MA_DON_VI == maTongCuc).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        ParentId = x.DON_VI_CHA_ID,
                        MaDonVi = x.MA_DON_VI,
                        HasChildren = x.C_DON_VI1.Any(),
                        Tooltip = x.TEN_DON_VI
                    }).ToList();

                    foreach (var donViTreeNode in donvis)
                    {
                        // Attaches the first child level ahead of time. Each child is marked
                        // HasChildren = false, so this view does not expand below it.
                        donViTreeNode.Children = GetActiveDonViTreeByParentForCauHinhNhapLieu(donViTreeNode.Value).Select(e => new TreeNodeDataBase<int>
                        {
                            Value = e.Value,
                            Text = e.Text,
                            Parent = donViTreeNode,
                            HasChildren = false
                        }).ToList();
                    }

                    return TreeBuilder.BuildTree(donvis, NullValue.Int, expandLevel);
                }
                else
                {
                    var donvis = _repository.Filter<C_DON_VI>(x => x.MA_DON_VI == id).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        ParentId = x.DON_VI_CHA_ID,
                        MaDonVi = x.MA_DON_VI,
                        HasChildren = x.C_DON_VI1.Any(),
                        Tooltip = x.TEN_DON_VI
                    }).ToList();
                    var donvi = _repository.Find<C_DON_VI>(x => x.MA_DON_VI == id);
                    int? donViId = donvi.DON_VI_ID;
                    return TreeBuilder.BuildTree(donvis, donViId, expandLevel);


                }
            }
            else
            {
                if (string.IsNullOrEmpty(id))
                {
                    var donviAll = _repository.Filter<C_DON_VI>(x => x.TEN_DON_VI.Contains(filter) || x.MA_DON_VI.Contains(filter)).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        MaDonVi = x.MA_DON_VI,
                        Tooltip = x.TEN_DON_VI
                    }).ToList();
                    return TreeBuilder.BuildTree(donviAll, NullValue.Int, int.MaxValue);
                }
                else
                {
                    var donvi = _repository.Find<C_DON_VI>(x => x.MA_DON_VI == id);
                    string maPhanCap = donvi.MA_PHAN_CAP;
                    string filterLower = filter.Trim().ToLower();
                    var donvis = _repository.Filter<C_DON_VI>(x => x.MA_PHAN_CAP.StartsWith(maPhanCap) && (x.TEN_DON_VI.ToLower().Contains(filterLower) || x.MA_DON_VI.ToLower().Contains(filterLower))).Select(x => new DonViTreeNode
                    {
                        Value = x.DON_VI_ID,
                        Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                        MaDonVi = x.MA_DON_VI,
                        Tooltip = x.TEN_DON_VI
                    }).ToList();
                    return TreeBuilder.BuildTree(donvis, NullValue.Int, int.MaxValue);
                }
            }
        }

        /// <summary>
        /// Same lazy child listing as GetActiveDonViTreeByParent, but a node is reported as having
        /// children only when at least one child has a CAP above 2.
        /// </summary>
        public List<DonViTreeNode> GetActiveDonViTreeByParentForCauHinhNhapLieu(int? parentId, int? capDonVi = null)
        {
            var cate = _repository.Filter<C_DON_VI>(x => x.DON_VI_CHA_ID == parentId).Select(x => new DonViTreeNode
            {
                Value = x.DON_VI_ID,
                Text = x.MA_DON_VI + " - " + x.TEN_DON_VI,
                ParentId = x.DON_VI_CHA_ID,
                MaDonVi = x.MA_DON_VI,
                HasChildren = x.C_DON_VI1.Any(y => y.CAP.HasValue && y.CAP.Value > 2),
                Tooltip = x.TEN_DON_VI
            }).OrderBy(x => x.Text).ToList();
            return cate;
        }

        public C_DON_VI GetDonViById(int id)
        {
            return _repository.Find<C_DON_VI>(id);
        }
        /// <summary>
        /// Adds the paging options to the joined query from GetAll. Nothing runs against the
        /// database until the caller enumerates the result.
        /// </summary>
        public IQueryable<DonViDTO> GetAllDonVi(PagingParams<C_DON_VI, DonViDTO> pagingParams)
        {
            var donvis = GetAll();
            if (pagingParams.Predicates != null && pagingParams.Predicates.Any())
            {
                // Every predicate in the list is applied through WhereMany.
                donvis = donvis.WhereMany(pagingParams.Predicates);
            }
            if (pagingParams.SortExpression != null)
            {
                donvis = donvis.OrderBy(pagingParams.SortExpression);
                // Skip is applied only inside the sort branch, because LINQ to Entities needs an
                // ordered query before Skip. With no SortExpression, StartingIndex is ignored and
                // only Take applies.
                if (pagingParams.StartingIndex> 0)
                {
                    donvis = donvis.Skip(pagingParams.StartingIndex);
                }
            }
            // A PageSize of 0 or less returns every matching row.
            if (pagingParams.PageSize > 0)
            {
                donvis = donvis.Take(pagingParams.PageSize);
            }
            
            return donvis;

        }

        /// <summary>
        /// Joins units to C_DIA_BAN on MA_DIA_BAN, an inner join, so units with no matching area
        /// row are left out. This fills the province, district and ward codes. ChildrenCount is
        /// always 0 here.
        /// </summary>
        public IQueryable<DonViDTO> GetAll()
        {
            var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
            return dbContext.C_DON_VI.Join(dbContext.C_DIA_BAN, (dv => dv.MA_DIA_BAN), (diaban => diaban.MA_DIA_BAN), (dv, diaban) => new DonViDTO
            {
                Id = dv.DON_VI_ID,
                MaDonVi = dv.MA_DON_VI,
                TenDonVi = dv.TEN_DON_VI,
                Cap=dv.CAP,
                DiaChi=dv.DIA_CHI,
                MaDiaBan = dv.MA_DIA_BAN,
                ApDungTu = dv.AP_DUNG_TU,
                ApDungDen = dv.AP_DUNG_DEN,
                MaDonViCha = dv.MA_DON_VI_CHA,
                DonViCha = dv.DON_VI_CHA_ID,
                ChildrenCount = 0,
                MaTinh = diaban.MA_TINH,
                MaQuanHuyen = diaban.MA_HUYEN,
                MaXaPhuong = diaban.MA_XA
            });

        }
        /// <summary>
        /// Collects the ids of every descendant by recursing over DON_VI_CHA_ID; the starting unit
        /// is not included. Example: if unit 1 has children 2 and 3, and 2 has child 4, the list
        /// starts as [2,3], grows to [2,3,4] after recursing on 2, and stays the same after
        /// recursing on 3.
        /// </summary>
        public List<int> GetAllByDonViId(int donViId)
        {
            List<int> listIdMaDonVi = new List<int>();
            listIdMaDonVi = _repository.GetDbContext<CSDLGIA2Entities>().C_DON_VI.Where(i => i.DON_VI_CHA_ID == donViId).Select(i => i.DON_VI_ID).ToList();
            // count is captured before the loop, so only the original direct children are visited
            // here. Ids appended by recursion already include their own descendants, so visiting
            // them again would add duplicates.
            for (int i = 0, count = listIdMaDonVi.Count(); i < count; i++)
            {

                listIdMaDonVi.AddRange(GetAllByDonViId(listIdMaDonVi[i]).ToList());
            }
            return listIdMaDonVi;
        }
    }
}
