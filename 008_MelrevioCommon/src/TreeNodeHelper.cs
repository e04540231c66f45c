/*
 * Tree view helpers that move a node one place among its siblings and find nodes by tag or text
 * with a depth-first, preorder search. The move methods work on the parent's child collection or,
 * for a root node, on the TreeView's roots.
 */
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.Common
{
    public static class TreeNodeHelper
    {
        public static void MoveUp(this TreeNode node, bool selected = true)
        {
            TreeNode parentNode = node.Parent;
            // The tree view is read before the move, because a node removed from its collection is
            // detached and reports no tree view.
            TreeView tv = node.TreeView;
            if (parentNode != null)
            {
                int index = parentNode.Nodes.IndexOf(node);
                // The first node stays in place; the move is a remove and a reinsert one index
                // earlier.
                if (index > 0)
                {
                    parentNode.Nodes.RemoveAt(index);
                    parentNode.Nodes.Insert(index - 1, node);
                }
            }
            else
            {
                // A node with no parent and no tree view is not moved.
                if (tv != null && node.TreeView.Nodes.Contains(node))
                {
                    int index = tv.Nodes.IndexOf(node);
                    if (index > 0)
                    {
                        tv.Nodes.RemoveAt(index);
                        tv.Nodes.Insert(index - 1, node);
                    }
                }
            }
            if(tv != null & selected) tv.SelectedNode = node;
        }

        public static void MoveDown(this TreeNode node, bool selected = true)
        {
            TreeNode parentNode = node.Parent;
            TreeView tv = node.TreeView;
            if (parentNode != null)
            {
                int index = parentNode.Nodes.IndexOf(node);
                if (index < parentNode.Nodes.Count - 1)
                {
                    parentNode.Nodes.RemoveAt(index);
                    parentNode.Nodes.Insert(index + 1, node);
                }
            }
            else
            {
                if (tv != null && tv.Nodes.Contains(node))
                {
                    int index = tv.Nodes.IndexOf(node);
                    if (index < tv.Nodes.Count - 1)
                    {
                        tv.Nodes.RemoveAt(index);
                        tv.Nodes.Insert(index + 1, node);
                    }
                }
            }
            if (tv != null & selected) tv.SelectedNode = node;
        }

        /// <summary>
        /// Выделяем ноду по Tag. Вызов после загрузки дерева.
        /// </summary>
        public static void SelectNodeByTag(TreeView tv, object tag)
        {
            // Roots are searched in order, and the first match in preorder is selected and
            // focused; later matches are ignored.
            if (tv == null || tag == null) return;
            foreach (var node in tv.Nodes.Cast<TreeNode>().ToList())
            {
                TreeNode childNode = GetNode(node, tag);
                if (childNode != null)
                {
                    tv.SelectedNode = childNode;
                    tv.Focus();
                    return;
                }
            }
        }

        public static TreeNode GetNode(TreeNode parent, object tag)
        {
            // Did we find the Node?
            if (parent == null) return null;
            // Tag is compared by reference, so a tag equal in value but held in a different
            // object, such as a separately boxed int, does not match.
            if (parent.Tag == tag) return parent;

            foreach (var node in parent.Nodes.Cast<TreeNode>().ToList())
            {
                TreeNode n = GetNode(node, tag);
                if (n != null) return n;
            }
            return null;
        }

        /// <summary>
        /// Searches only the descendants of rootNode, not rootNode itself, and matches text exactly
        /// and case-sensitively.
        /// </summary>
        public static TreeNode GetNodeByText(this TreeNode rootNode, string name)
        {
            foreach (TreeNode inNode in rootNode.Nodes)
            {
                if (inNode.Text.Equals(name)) return inNode;

                TreeNode outNode = GetNodeByText(inNode, name);
                if (outNode != null) return outNode;
            }
            return null;
        }



    }
}
