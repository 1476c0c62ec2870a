/*
 * Looks up administrative area rows (C_DIA_BAN) and related unit rows through the inherited
 * _repository, which is the only state the class holds. Areas point to their parent by
 * MA_DIA_BAN_CHA and to higher-level rows through the MA_XA, MA_HUYEN and MA_TINH codes. The
 * address methods follow those codes and join the names into display strings. The tree methods
 * turn query results into flat DiaBanTreeNode lists and pass them to TreeBuilder.BuildTreeDiaBan.
 * Subtree searches match on a MA_PHAN_CAP prefix. The methods do not depend on one another's call
 * order; CountChildren adds one count query per node it fills.
 */
using System.Collections.Generic;
using System.Linq;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Services.Helper;
using System;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Cache;

namespace ZALVATIA.CSDLGIA.Services
{
    public class DMDiaBanService : GenericService<C_DIA_BAN, int>, IDMDiaBanService
    {
        public DMDiaBanService(IRepository<int> repository)
            : base(repository)
        { }

        /// <summary>
        /// Two lookups: first the area whose code is id, then the area whose code is that row's
        /// MA_DIA_BAN_CHA. The result is whatever the second Find yields, so it can be null when
        /// the area or its parent row is absent.
        /// </summary>
        public C_DIA_BAN GetDiaBanCha(string id)
        {
            string maDiaBan = "";
            var diaBanCon = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == id);
            if (diaBanCon != null)
            {
                maDiaBan = diaBanCon.MA_DIA_BAN_CHA;
            }
            return _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == maDiaBan);
        }

        /// <summary>
        /// Follows three links: the unit by primary key, then its area by MA_DIA_BAN, then the area
        /// named by that area's MA_TINH. Any missing link or empty unit area code falls through to
        /// the empty string.
        /// </summary>
        public string GetTenTinhByDonViId(int donviId)
        {
            var donvi = _repository.Find<C_DON_VI>(donviId);
            if (donvi != null && !string.IsNullOrEmpty(donvi.MA_DIA_BAN))
            {
                var diaBan = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == donvi.MA_DIA_BAN);
                if (diaBan != null)
                {
                    var tenTinh = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_TINH);
                    if (tenTinh != null)
                    {
                        return tenTinh.TEN_DIA_BAN;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Parts are added in a fixed order: house number, then the MA_XA, MA_HUYEN and MA_TINH
        /// names. Each part is skipped when its code is empty or its row is not found, so
        /// separators never double up. For example, soNha "12" with all three rows found gives "12,
        /// X, H, T"; an unknown maDiaBan gives just "12".
        /// </summary>
        public string GetDiaDiem(string soNha, string maDiaBan)
        {
            List<string> diaDiem = new List<string>();
            if (!string.IsNullOrEmpty(soNha))
            {
                diaDiem.Add(soNha);
            }
            var diaBan = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == maDiaBan);
            if (diaBan != null)
            {
                if (!string.IsNullOrEmpty(diaBan.MA_XA))
                {
                    var xa = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_XA);
                    if (xa != null)
                    {
                        diaDiem.Add(xa.TEN_DIA_BAN);
                    }
                }
                if (!string.IsNullOrEmpty(diaBan.MA_HUYEN))
                {
                    var huyen = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_HUYEN);
                    if (huyen != null)
                    {
                        diaDiem.Add(huyen.TEN_DIA_BAN);
                    }
                }
                if (!string.IsNullOrEmpty(diaBan.MA_TINH))
                {
                    var tinh = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_TINH);
                    if (tinh != null)
                    {
                        diaDiem.Add(tinh.TEN_DIA_BAN);
                    }
                }
            }
            return string.Join(", ", diaDiem.ToArray());
        }

        /// <summary>
        /// Builds the most specific form available. If the MA_XA name is non-empty it returns three
        /// parts, else two with the MA_HUYEN name, else the province name alone. The province
        /// lookup tolerates a missing row through ?. and ??.
        /// </summary>
        public string GetTenTinhHuyenByMaXa(string maDiaBan)
        {
            if (!string.IsNullOrEmpty(maDiaBan))
            {
                var diaBan = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == maDiaBan);
                if (diaBan != null)
                {
                    string tinh = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_TINH)?.TEN_DIA_BAN ?? string.Empty;

                    string huyen = string.Empty;
                    string xa = string.Empty;

                    if (diaBan.MA_HUYEN != null)
                    {
                        huyen = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_HUYEN).TEN_DIA_BAN;
                    }
                    if (diaBan.MA_XA != null)
                    {
                        xa = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_XA).TEN_DIA_BAN;
                    }
                    if (!string.IsNullOrEmpty(xa))
                    {
                        // The province name is not checked here, so a missing province leaves a
                        // trailing separator; xa "X" and huyen "H" give "X, H, ".
                        return string.Format("{0}, {1}, {2}", xa, huyen, tinh);
                    }
                    if (!string.IsNullOrEmpty(huyen))
                    {
                        return string.Format("{0}, {1}", huyen, tinh);
                    }
                    return tinh;
                }
            }
            return "";
        }

        /// <summary>
        /// Chooses among four queries by whether filter and id are empty; of the optional
        /// parameters, only expandLevel reaches TreeBuilder.
        /// </summary>
        public List<DiaBanTreeNode> GetActiveDonViTreeByFilter(string id, string filter = null, int? capDonVi = null, bool? fullLoad = false, int? expandLevel = null, bool? includeRoot = false)
        {
            fullLoad = false;
            if (string.IsNullOrEmpty(filter))
            {
                if (string.IsNullOrEmpty(id))
                {
                    // No filter and no id: only rows without a parent are loaded, and the tree is
                    // built from string.Empty as the root key.
                    var data = _repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN_CHA == null).ToList();
                    var dataNode = new List<DiaBanTreeNode>();
                    foreach (var item in data)
                    {
                        var node = new DiaBanTreeNode
                        {
                            Value = item.MA_DIA_BAN,
                            Text = item.TEN_DIA_BAN,
                            ParentId = item.MA_DIA_BAN_CHA,
                            HasChildren = CountChildren(item.MA_DIA_BAN),
                            Tooltip = item.TEN_DIA_BAN
                        };
                        dataNode.Add(node);
                    }
                    return TreeBuilder.BuildTreeDiaBan(dataNode, string.Empty);
                }
                else
                {
                    // No filter, id given: the list holds just the matching area, with HasChildren
                    // telling the client whether it can expand further.
                    var data = _repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN == id).ToList();
                    var dataNode = new List<DiaBanTreeNode>();
                    foreach (var item in data)
                    {
                        var node = new DiaBanTreeNode
                        {
                            Value = item.MA_DIA_BAN,
                            Text = item.TEN_DIA_BAN,
                            ParentId = item.MA_DIA_BAN_CHA,
                            HasChildren = CountChildren(item.MA_DIA_BAN),
                            Tooltip = item.TEN_DIA_BAN
                        };
                        dataNode.Add(node);
                    }
                    // Find matches on the same code it then reads back, so when a row exists
                    // parentId equals id; an unknown id makes this dereference a null result.
                    var parentId =
                        _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == id).MA_DIA_BAN;
                    return TreeBuilder.BuildTreeDiaBan(dataNode, parentId, expandLevel);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(id))
                {
                    // Filter without id: a plain Contains on the name across all areas. These
                    // nodes get no ParentId or HasChildren, so no child count queries run.
                    var data = _repository.Filter<C_DIA_BAN>(x =>
                        x.TEN_DIA_BAN.Contains(filter)).ToList();
                    var dataNode = new List<DiaBanTreeNode>();
                    foreach (var item in data)
                    {
                        var node = new DiaBanTreeNode
                        {
                            Value = item.MA_DIA_BAN,
                            Text = item.TEN_DIA_BAN,
                            Tooltip = item.TEN_DIA_BAN
                        };
                        dataNode.Add(node);
                    }
                    return TreeBuilder.BuildTreeDiaBan(dataNode, string.Empty);
                }
                // Filter with id: the search is limited to the subtree whose MA_PHAN_CAP starts
                // with the chosen area's. For example, prefix "AB" matches "AB" and "AB7" but not
                // "A". The name match is lower-cased and uses the trimmed filter.
                var donvi = _repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == id);
                var maPhanCap = donvi.MA_PHAN_CAP;
                var filter2 = filter.Trim().ToLower();
                var data2 = _repository.Filter<C_DIA_BAN>(x =>
                    x.MA_PHAN_CAP.StartsWith(maPhanCap) &&
                    x.TEN_DIA_BAN.ToLower().Contains(filter2)).ToList();
                var dataNode2 = new List<DiaBanTreeNode>();
                foreach (var item in data2)
                {
                    var node = new DiaBanTreeNode
                    {
                        Value = item.MA_DIA_BAN,
                        Text = item.TEN_DIA_BAN,
                        ParentId = item.MA_DIA_BAN_CHA,
                        HasChildren = CountChildren(item.MA_DIA_BAN),
                        Tooltip = item.TEN_DIA_BAN
                    };
                    dataNode2.Add(node);
                }
                return TreeBuilder.BuildTreeDiaBan(dataNode2, string.Empty);
            }
        }

        /// <summary>
        /// Returns direct children only, sorted by display text. HasChildren is set true for every
        /// node without counting, so leaves also appear expandable.
        /// </summary>
        public List<DiaBanTreeNode> GetActiveDonViTreeByParent(string parentId, int? capDonVi = null)
        {
            var data = _repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN_CHA == parentId);
            return data.Select(x => new DiaBanTreeNode
            {
                Value = x.MA_DIA_BAN,
                Text = x.TEN_DIA_BAN,
                ParentId = x.MA_DIA_BAN_CHA,
                HasChildren = true,
                Tooltip = x.TEN_DIA_BAN
            }).OrderBy(x => x.Text).ToList();
        }

        /// <summary>
        /// Only performs a query when the given code is non-empty. For a null or empty code the
        /// result is false.
        /// </summary>
        private bool CountChildren(string Ma_Dia_Ban_Cha)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(Ma_Dia_Ban_Cha))
            {
                // Counts every child row of the code just to test for at least one.
                if (_repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN_CHA == Ma_Dia_Ban_Cha).Count() > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Looks up the area by primary key, then returns every area whose MA_PHAN_CAP starts with
        /// its own, including the area itself. An unknown key yields an empty list rather than
        /// null.
        /// </summary>
        public List<C_DIA_BAN> GetListDiaBanChildByMaDiaBan(string maDiaBan)
        {
            var currentDiaBan = _repository.Find<C_DIA_BAN>(maDiaBan);
            if (currentDiaBan != null)
            {
                return _repository.Filter<C_DIA_BAN>(x => x.MA_PHAN_CAP.StartsWith(currentDiaBan.MA_PHAN_CAP)).ToList();
            }
            return new List<C_DIA_BAN>();
        }
    }
}
