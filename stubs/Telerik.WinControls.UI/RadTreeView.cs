// Stand-in for Telerik UI for WinForms (not served by any registry): RadTreeView is a TreeView of
// RadTreeNode, with node lookup by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        private readonly TreeNodeCollection nodes;

        internal RadTreeNodeCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count => nodes.Count;
        public RadTreeNode this[int index] => (RadTreeNode)nodes[index];
        public void Add(RadTreeNode node) { nodes.Add(node); }
        public void Clear() { nodes.Clear(); }
        public IEnumerator<RadTreeNode> GetEnumerator() { return nodes.Cast<RadTreeNode>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RadTreeNode : TreeNode
    {
        public RadTreeNode()
        {
            Nodes = new RadTreeNodeCollection(base.Nodes);
        }

        public RadTreeNode(string text) : this()
        {
            Text = text;
        }

        public new RadTreeNodeCollection Nodes { get; }
    }

    public class RadTreeView : TreeView
    {
        public RadTreeView()
        {
            Nodes = new RadTreeNodeCollection(base.Nodes);
        }

        public new RadTreeNodeCollection Nodes { get; }

        /// <summary>First node, at any depth, whose Name is the given one; null if none.</summary>
        public RadTreeNode GetNodeByName(string name)
        {
            return base.Nodes.Find(name, true).FirstOrDefault() as RadTreeNode;
        }
    }
}
