/*
 * Keeps a WinForms TreeView in step with a DevContainer as a three-level tree of IEDs, their
 * logical devices, and the datasets that reports use. SyncTree works level by level. At each level
 * it first removes nodes whose Tag object is gone from the model. It then finds each model
 * object's node by Tag reference, creating the node or only refreshing its text. Every tree change
 * runs through ControlUtils.InvokeControlAction with the tree view. Icons come from the shared
 * static imgIndexes map.
 */
using Melrevio.UUtils;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    public class IEDContainerTreeBuilder
    {
        /// <summary>
        /// Maps node kind to image-list index. The indexer throws KeyNotFoundException for any
        /// Node61850Type other than IED, LD or DS, so showing a new node kind needs an entry here.
        /// </summary>
        private static Dictionary<Node61850Type, int> imgIndexes =
            new Dictionary<Node61850Type, int>
            {
                {Node61850Type.IED, 0},
                {Node61850Type.LD, 1},
                {Node61850Type.DS, 2},
            };

        public static void SyncTree(TreeView treeView, DevContainer cont)
        {
            // A null view or container leaves the tree untouched.
            if (treeView == null || cont == null)
            { return; }

            var iedList = cont.IEDs.ToList();
            // Reports are gathered from all IEDs up front, so a dataset referenced by a report in
            // a different IED still gets a node.
            var reportList = iedList.SelectMany(x => x.GetAllSubElements<Report>()).ToList();

            // Root nodes are matched to IEDs by Tag, not by name, and removing a stale root drops
            // its whole subtree.
            var treeNodesToRemove =
                treeView.Nodes.OfType<TreeNode>().Where(tn => !iedList.Contains(tn.Tag))
                .ToList();
            treeNodesToRemove.ForEach(
                tn => ControlUtils.InvokeControlAction(treeView, () => treeView.Nodes.Remove(tn)));

            // Snapshot taken after the removals, so the lookups below only see surviving root
            // nodes.
            var curTnIedList = treeView.Nodes.OfType<TreeNode>().ToList();

            foreach (IED ied in iedList)
            {
                TreeNode iedTn = curTnIedList.FirstOrDefault(x => x.Tag == ied);
                if (iedTn == null)
                {
                    iedTn = new TreeNode(ied.Name)
                    {
                        ImageIndex = imgIndexes[ied.Node61850Type],
                        SelectedImageIndex = imgIndexes[ied.Node61850Type],
                        Tag = ied,
                    };
                    ControlUtils.InvokeControlAction(treeView, () => treeView.Nodes.Add(iedTn));
                }
                else
                {
                    // Reusing the existing node means a renamed IED keeps its node and child
                    // nodes, and only its label changes.
                    ControlUtils.InvokeControlAction(treeView, () => iedTn.Text = ied.Name);
                }

                var lds = ied.GetAllSubElements<LogicalDevice>();
                var tnsToRemove =
                    iedTn.Nodes.OfType<TreeNode>().Where(x => !lds.Contains(x.Tag))
                    .ToList();
                tnsToRemove.ForEach(
                    tn => ControlUtils.InvokeControlAction(treeView, () => iedTn.Nodes.Remove(tn)));

                // Same remove, then add or relabel pattern one level down, with Inst as the label.
                foreach (LogicalDevice ld in ied.GetAllSubElements<LogicalDevice>())
                {
                    TreeNode ldTn = iedTn.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Tag == ld);
                    if (ldTn == null)
                    {
                        ldTn = new TreeNode(ld.Inst)
                        {
                            ImageIndex = imgIndexes[ld.Node61850Type],
                            SelectedImageIndex = imgIndexes[ld.Node61850Type],
                            Tag = ld,
                        };
                        ControlUtils.InvokeControlAction(treeView, () => iedTn.Nodes.Add(ldTn));
                    }
                    else
                    {
                        ControlUtils.InvokeControlAction(treeView, () => ldTn.Text = ld.Inst);
                    }

                    // This compares against all datasets found through GetAllSubElements, the same
                    // set the lookup below uses, so a dataset nested deeper keeps its node.
                    var dsAll = ld.GetAllSubElements<DS>();
                    var tnsToRemove1 =
                        ldTn.Nodes.OfType<TreeNode>().Where(tn => !dsAll.Contains(tn.Tag))
                        .ToList();
                    tnsToRemove1.ForEach(
                        tn =>
                        ControlUtils.InvokeControlAction(treeView, () => ldTn.Nodes.Remove(tn)));

                    // Only datasets that some report's DatSet refers to get nodes. If an LD holds
                    // DS1 and DS2 and the only report points at DS1, only DS1 is added.
                    foreach (DS ds in
                             ld.GetAllSubElements<DS>().Where(
                                 x => reportList.Any(r => r.DatSet == x)))
                    {
                        TreeNode dsTn =
                            ldTn.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Tag == ds);
                        if (dsTn == null)
                        {
                            // The label joins the parent's name and the dataset name. A parent
                            // named LLN0 and a dataset named Rep1 give "LLN0.Rep1".
                            dsTn = new TreeNode(ds.Parent.Name + "." + ds.Name)
                            {
                                ImageIndex = imgIndexes[ds.Node61850Type],
                                SelectedImageIndex = imgIndexes[ds.Node61850Type],
                                Tag = ds,
                            };

                            ControlUtils.InvokeControlAction(treeView, () => ldTn.Nodes.Add(dsTn));
                        }
                        else
                        {
                            ControlUtils.InvokeControlAction(treeView, () => dsTn.Text = ds.Parent.Name + "." + ds.Name);
                        }
                    }
                }
            }
        }
    }
}
