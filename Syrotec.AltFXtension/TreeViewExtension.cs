// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Syrotec.AltFXtension
{
    /// <summary>
    /// Compare WinForms trees and keep a selection across a rebuild, by node positions.
    /// </summary>
    public static class TreeViewExtension
    {
        /// <summary>Positions of the node and its parents, from the root down; empty for no node.</summary>
        public static int[] GetPathIndexes(this TreeNode node)
        {
            var path = new List<int>();
            for (var current = node; current != null; current = current.Parent)
                path.Insert(0, current.Index);
            return path.ToArray();
        }

        /// <summary>Selects the node at <paramref name="pathIndexes"/>, or the deepest node of the path that still exists.</summary>
        public static void RestoreSelectedNodeByPathIndexes(this TreeView treeView, int[] pathIndexes)
        {
            if (pathIndexes == null || pathIndexes.Length == 0) return;
            TreeNode found = null;
            var nodes = treeView.Nodes;
            foreach (var index in pathIndexes)
            {
                if (index < 0 || index >= nodes.Count) break;
                found = nodes[index];
                nodes = found.Nodes;
            }
            if (found != null) treeView.SelectedNode = found;
        }

        /// <summary>True when both trees have the same nodes (text and tag) in the same places.</summary>
        public static bool IsTreeEqual(this TreeView treeView, TreeView other)
        {
            return other != null && AreEqual(treeView.Nodes, other.Nodes);
        }

        private static bool AreEqual(TreeNodeCollection first, TreeNodeCollection second)
        {
            if (first.Count != second.Count) return false;
            return first.Cast<TreeNode>().Zip(second.Cast<TreeNode>(), (a, b) =>
                a.Text == b.Text && Equals(a.Tag, b.Tag) && AreEqual(a.Nodes, b.Nodes)).All(same => same);
        }
    }
}
