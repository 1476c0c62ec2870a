/*
 * Turns flat node lists, where each node holds its key in Value and its parent's key in ParentId,
 * into either a root key plus a list of (parent, child) edges or a nested node tree. The edge
 * builders find a root, then recurse: they emit every direct child of a node before descending
 * into each child in list order. So root A with children B and C, and D under B, gives (A,B),
 * (A,C), (B,D). Overload groups cover generic struct keys, string keys, DonViTreeNode int? keys
 * and TreeNodeDataDiaBan string keys; Nest builds the nested form for the last two.
 */
using System.Collections.Generic;
using System.Linq;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System;

namespace ZALVATIA.CSDLGIA.Services.Helper
{
    public class TreeBuilder
    {

        #region TreeNodeData<TKey>

        /// <summary>
        /// Tự tìm gốc
        /// </summary>
        public static Tuple<TKey, List<Tuple<TKey, TKey>>> BuildTree<T, TKey>(List<T> data)
            where T : TreeNodeData<TKey>
            where TKey : struct
        {
            return getNodePaths<T, TKey>(data);
        }

        /// <summary>
        /// A root that is null or absent from the list yields an empty edge list, not null. The
        /// returned key is root, or default(TKey) such as 0 for int when root is null.
        /// </summary>
        public static Tuple<TKey, List<Tuple<TKey, TKey>>> BuildTree<T, TKey>(List<T> data, TKey? root)
            where T : TreeNodeData<TKey>
            where TKey : struct
        {
            var rootNode = data.FirstOrDefault(x => x.Value.Equals(root));
            List<Tuple<TKey, TKey>> paths = new List<Tuple<TKey, TKey>>();
            if (rootNode != null)
            {
                paths = GetTree<T, TKey>(rootNode, data);
            }
            return new Tuple<TKey, List<Tuple<TKey, TKey>>>(root.GetValueOrDefault(), paths);
        }

        /// <summary>
        /// Uses the first node without a ParentId and ignores other parentless nodes and their
        /// subtrees. Returns null when every node has a parent, so results of the one-argument
        /// BuildTree need a null check.
        /// </summary>
        private static Tuple<TKey, List<Tuple<TKey, TKey>>> getNodePaths<T, TKey>(List<T> data)
            where T : TreeNodeData<TKey>
            where TKey : struct
        {
            var rootNode = data.FirstOrDefault(x => !x.ParentId.HasValue);
            if (rootNode != null)
            {
                var paths = GetTree<T, TKey>(rootNode, data);
                return new Tuple<TKey, List<Tuple<TKey, TKey>>>(rootNode.Value, paths);
            }
            return null;
        }

        /// <summary>
        /// convert cây hệ thống về dạng bảng
        /// </summary>
        private static List<Tuple<TKey, TKey>> GetTree<T, TKey>(T currentNode, List<T> data)
            where T : TreeNodeData<TKey>
            where TKey : struct
        {
            List<Tuple<TKey, TKey>> vs = new List<Tuple<TKey, TKey>>();
            // A node is a child only when it has a ParentId equal to currentNode.Value, and the
            // filter is re-run by both loops. Recursion stops at nodes nothing points to, which
            // requires the parent links below the root to hold no loop.
            Func<T, bool> f = x => x.ParentId.HasValue && x.ParentId.Value.Equals(currentNode.Value);
            foreach (var item in data.Where(f))
            {
                vs.Add(new Tuple<TKey, TKey>(currentNode.Value, item.Value));
            }

            foreach (var item in data.Where(f))
            {
                vs.AddRange(GetTree<T, TKey>(item, data));
            }

            return vs;
        }

        #endregion

        #region TreeNodeData

        /// <summary>
        /// Tự tìm gốc
        /// </summary>
        public static Tuple<string, List<Tuple<string, string>>> BuildTree<T>(List<T> data)
            where T : TreeNodeData
        {
            return getNodePaths(data);
        }

        public static Tuple<string, List<Tuple<string, string>>> BuildTree<T>(List<T> data, string root)
            where T : TreeNodeData
        {
            // Matches with string ==, an ordinal case-sensitive comparison, and returns the
            // requested root string even when no node has that Value.
            var rootNode = data.FirstOrDefault(x => x.Value == root);
            List<Tuple<string, string>> paths = new List<Tuple<string, string>>();
            if (rootNode != null)
            {
                paths = GetTree(rootNode, data);
            }
            return new Tuple<string, List<Tuple<string, string>>>(root, paths);
        }

        private static Tuple<string, List<Tuple<string, string>>> getNodePaths<T>(List<T> data)
            where T : TreeNodeData
        {
            // Only a null ParentId marks the root here; an empty string does not.
            var rootNode = data.FirstOrDefault(x => x.ParentId == null);
            if (rootNode != null)
            {
                var paths = GetTree(rootNode, data);
                return new Tuple<string, List<Tuple<string, string>>>(rootNode.Value, paths);
            }
            return null;
        }

        /// <summary>
        /// convert cây hệ thống về dạng bảng
        /// </summary>
        private static List<Tuple<string, string>> GetTree<T>(T currentNode, List<T> data)
            where T : TreeNodeData
        {
            List<Tuple<string, string>> vs = new List<Tuple<string, string>>();
            Func<T, bool> f = x => x.ParentId == currentNode.Value;
            foreach (var item in data.Where(f))
            {
                vs.Add(new Tuple<string, string>(currentNode.Value, item.Value));
            }

            foreach (var item in data.Where(f))
            {
                vs.AddRange(GetTree(item, data));
            }

            return vs;
        }

        #endregion

        #region DonViTreeNode

        public static Tuple<int?, List<Tuple<int?, int?>>> BuildTree<T>(List<T> data, int? root)
            where T : DonViTreeNode
        {
            // The int? comparison is lifted, so a null root selects the first node whose Value is
            // null when one exists.
            var rootNode = data.FirstOrDefault(x => x.Value == root);
            List<Tuple<int?, int?>> paths = new List<Tuple<int?, int?>>();
            if (rootNode != null)
            {
                paths = GetTreeDonVi(rootNode, data);
            }
            return new Tuple<int?, List<Tuple<int?, int?>>>(root, paths);
        }

        /// <summary>
        /// convert cây hệ thống về dạng bảng
        /// </summary>
        private static List<Tuple<int?, int?>> GetTreeDonVi<T>(T currentNode, List<T> data)
            where T : DonViTreeNode
        {
            List<Tuple<int?, int?>> vs = new List<Tuple<int?, int?>>();
            Func<T, bool> f = x => x.ParentId == currentNode.Value;
            foreach (var item in data.Where(f))
            {
                vs.Add(new Tuple<int?, int?>(currentNode.Value, item.Value));
            }

            foreach (var item in data.Where(f))
            {
                vs.AddRange(GetTreeDonVi(item, data));
            }

            return vs;
        }

        #endregion

        #region Cây lồng nhau

        /// <summary>
        /// Returns the top nodes with Children filled in; a null expandLevel counts as 0, leaving
        /// every node collapsed.
        /// </summary>
        public static List<T> BuildTree<T>(List<T> data, int? root, int? expandLevel)
            where T : DonViTreeNode
        {
            return Nest(data, x => x.Value, x => x.ParentId, root, (p, c) => p.Children.Add(c), (n, e) => n.IsExpanded = e, expandLevel ?? 0);
        }

        public static List<T> BuildTreeDiaBan<T>(List<T> data, string root, int? expandLevel = null)
            where T : TreeNodeDataDiaBan
        {
            return Nest(data, x => x.Value, x => x.ParentId, root, (p, c) => p.Children.Add(c), (n, e) => n.IsExpanded = e, expandLevel ?? 0);
        }

        /// <summary>
        /// Nests a flat list: a node whose key is root, or whose parent is not in the list, is a top
        /// node; every other node goes under its parent. Levels above expandLevel are expanded.
        /// </summary>
        private static List<T> Nest<T>(List<T> data, Func<T, object> key, Func<T, object> parent, object root,
            Action<T, T> addChild, Action<T, bool> expand, int expandLevel)
        {
            // Keys are compared with object.Equals on boxed values, so int? and string keys
            // compare by value and two nulls are equal. The walk is breadth first, one level per
            // pass. A node inside a parent loop with no top above it is never reached and appears
            // nowhere in the result.
            var tops = data.Where(x => Equals(key(x), root) || !data.Any(p => Equals(key(p), parent(x)))).ToList();
            var level = tops;
            for (int i = 0; level.Count > 0; i++)
            {
                var next = new List<T>();
                foreach (var node in level)
                {
                    // i is the depth below the tops, so expandLevel 2 expands depths 0 and 1 and
                    // collapses the rest.
                    expand(node, i < expandLevel);
                    // Tops are skipped, so a node picked as root whose parent is also listed is
                    // not attached again under that parent. addChild appends, so nodes must arrive
                    // with empty Children or earlier children stay.
                    foreach (var child in data.Where(x => !tops.Contains(x) && Equals(parent(x), key(node))))
                    {
                        addChild(node, child);
                        next.Add(child);
                    }
                }
                level = next;
            }
            return tops;
        }

        #endregion

        #region TreeNodeDataDiaBan

        /// <summary>
        /// The root must match both its Value and its ParentId, so a Value that appears under two
        /// parents is told apart. With no match, the edge list is empty and the requested root is
        /// returned.
        /// </summary>
        public static Tuple<string, List<Tuple<string, string>>> BuildTreeTreeNodeDataDiaBan<T>(List<T> data, string parentOfRoot, string root)
            where T : TreeNodeDataDiaBan
        {
            var rootNode = data.FirstOrDefault(x => x.ParentId == parentOfRoot && x.Value == root);
            List<Tuple<string, string>> paths = new List<Tuple<string, string>>();
            if (rootNode != null)
            {
                paths = GetTreeDiaBan(rootNode, data);
            }
            return new Tuple<string, List<Tuple<string, string>>>(rootNode != null ? rootNode.Value : root, paths);
        }

        /// <summary>
        /// convert cây hệ thống về dạng bảng
        /// </summary>
        private static List<Tuple<string, string>> GetTreeDiaBan<T>(T currentNode, List<T> data)
            where T : TreeNodeDataDiaBan
        {
            List<Tuple<string, string>> vs = new List<Tuple<string, string>>();
            // A null or empty ParentId never makes a node a child, so a node whose Value is empty
            // does not collect parentless nodes.
            Func<T, bool> f = x => !String.IsNullOrEmpty(x.ParentId) && x.ParentId == currentNode.Value;
            foreach (var item in data.Where(f))
            {
                vs.Add(new Tuple<string, string>(currentNode.Value, item.Value));
            }

            foreach (var item in data.Where(f))
            {
                vs.AddRange(GetTreeDiaBan(item, data));
            }

            return vs;
        }

        #endregion
    }
}
