/*
 * Brings a WinForms TreeView in line with an IEC 61850 element hierarchy in place, without
 * clearing it. The container's sub-elements become numbered top-level nodes, each holding
 * logical-device nodes, whose dataset nodes hold report nodes, plus a folder node for a logical
 * device's report folder. Every level follows the same steps: remove child nodes whose Tag is no
 * longer among the model's sub-elements, find existing nodes by their Tag, create missing ones,
 * and refresh stale text. Node mutations go through InvokeControlAction, and icons come from the
 * static lookup via GetElementImageIndex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.UUtils;
using IEC61850TreeModel.Enums;

namespace Melrevio.CZGForms
{
    public class MMSClientTreeBuilder
    {
        /// <summary>
        /// Maps node types to image positions in the tree's image list; types absent here make
        /// GetElementImageIndex return -1.
        /// </summary>
        static Dictionary<Node61850Type, int> imgIndexes = new Dictionary<Node61850Type, int>
            {
                { Node61850Type.MMS_LD, 0 },
                { Node61850Type.DataSet, 1 },
                { Node61850Type.MMS_ReportFolder, 2 },
                { Node61850Type.MMS_Report, 4 },
                { Node61850Type.MMS_ReportBuffered, 5 }
            };

        public static void SyncTree(TreeView treeView, BaseElement61850 cont)
        {
            // A null tree or container leaves the view untouched.
            if (treeView == null || cont == null)
                return;

            // Paired with EndUpdate at the end so the many single-node changes repaint once.
            treeView.BeginUpdate();

            // Snapshot of the model order; a node's position and its "n : " number both come from
            // this list.
            List<BaseElement61850> iedList = cont.SubElements.ToList();
            // Stale top-level nodes are dropped first, so the position checks below see only nodes
            // that still belong.
            treeView.Nodes.OfType<TreeNode>().Where(tn => !iedList.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => treeView.Nodes.Remove(tn)));
            // Taken after the removal, so it holds only surviving nodes to match against.
            List<TreeNode> iedNodes = treeView.Nodes.OfType<TreeNode>().ToList();

            // Saved so the selection can be put back after nodes are moved or re-inserted.
            TreeNode selNode = treeView.SelectedNode;
            foreach (BaseElement61850 ied in iedList)
            {
                // If an element appears twice, IndexOf gives both entries the index of its first
                // occurrence.
                int iedIndex = iedList.IndexOf(ied);
                // Tag is typed object, so == compares references here.
                TreeNode iedTn = iedNodes.FirstOrDefault(x => x.Tag == ied);
                if (iedTn == null)
                {
                    // The new node is not added yet; the move block below inserts it, because
                    // IndexOf returns -1 for it.
                    iedTn = new TreeNode()
                    {
                        ImageIndex = GetElementImageIndex(ied),
                        SelectedImageIndex = GetElementImageIndex(ied),
                        Tag = ied
                    };
                }

                // Example: the third element named IED1 is labelled "3 : IED1", and the label
                // changes when the order changes.
                if (iedTn.Text != (iedIndex + 1) + " : " + ied.Name)
                    iedTn.Text = (iedIndex + 1) + " : " + ied.Name;

                int iedI = treeView.Nodes.IndexOf(iedTn);
                // Example: a node at position 4 whose element is now second is removed and
                // inserted at index 1; a new node at -1 is simply inserted.
                if (iedIndex != iedI)
                {
                    treeView.InvokeControlAction(() =>
                    {
                        treeView.Nodes.Remove(iedTn);
                        treeView.Nodes.Insert(iedIndex, iedTn);
                    });
                }

                iedTn.Nodes.OfType<TreeNode>().Where(tn => !ied.SubElements.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => iedTn.Nodes.Remove(tn)));

                // Only MMS_LD children get nodes; other sub-element types of the top-level element
                // are not shown.
                foreach (MMS_LD ld in ied.SubElements.OfType<MMS_LD>())
                {
                    TreeNode ldTn = iedTn.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Tag == ld);
                    if (ldTn == null)
                    {
                        // Logical devices are labelled by Inst rather than Name.
                        ldTn = new TreeNode(ld.Inst)
                        {
                            ImageIndex = GetElementImageIndex(ld),
                            SelectedImageIndex = GetElementImageIndex(ld),
                            Tag = ld
                        };
                        treeView.InvokeControlAction(() => iedTn.Nodes.Add(ldTn));
                    }
                    else if (ldTn.Text != ld.Inst)
                        ldTn.Text = ld.Inst;

                    // The check uses ld.SubElements, while dataset nodes are built from
                    // GetAllSubElements<MMS_DS>, so both sets must agree for a dataset node to
                    // stay.
                    ldTn.Nodes.OfType<TreeNode>().Where(tn => !ld.SubElements.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => ldTn.Nodes.Remove(tn)));

                    #region DS
                    ld.GetAllSubElements<MMS_DS>().ToList().ForEach(ds =>
                    {
                        TreeNode dsTn = ldTn.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Tag == ds);
                        if (dsTn == null)
                        {
                            dsTn = new TreeNode(ds.Name)
                            {
                                ImageIndex = GetElementImageIndex(ds),
                                SelectedImageIndex = GetElementImageIndex(ds),
                                Tag = ds
                            };
                            treeView.InvokeControlAction(() => ldTn.Nodes.Add(dsTn));
                        }
                        else if (dsTn.Text != ds.Name)
                            dsTn.Text = ds.Name;

                        dsTn.Nodes.OfType<TreeNode>().Where(tn => !ds.SubElements.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => dsTn.Nodes.Remove(tn)));

                        // Reports tied to this dataset appear under it, labelled by Path.
                        ds.GetAllSubElements<MMS_Report>().ToList().ForEach(report =>
                        {
                            TreeNode rcTn = dsTn.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Tag == report);
                            if (rcTn == null)
                            {
                                rcTn = new TreeNode(report.Path)
                                {
                                    ImageIndex = GetElementImageIndex(report),
                                    SelectedImageIndex = GetElementImageIndex(report),
                                    Tag = report
                                };
                                treeView.InvokeControlAction(() => dsTn.Nodes.Add(rcTn));
                            }
                            else
                            {
                                // Text and icon are refreshed in one invoke, so a report whose
                                // Buffered flag changed switches icon (4 to 5 or back) on the next
                                // sync.
                                treeView.InvokeControlAction(() =>
                                {
                                    if (rcTn.Text != report.Path)
                                        rcTn.Text = report.Path;
                                    if (rcTn.ImageIndex != GetElementImageIndex(report))
                                        rcTn.ImageIndex = rcTn.SelectedImageIndex = GetElementImageIndex(report);
                                });
                            }
                        });
                    });

                    // Only the first report folder of the logical device is shown; reports in any
                    // other folder get no nodes.
                    MMS_ReportsFolder unlinkedRCB = ld.SubElements.OfType<MMS_ReportsFolder>().FirstOrDefault();
                    if (unlinkedRCB != null)
                    {
                        TreeNode unlinkedRCBTn = ldTn.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Tag == unlinkedRCB);
                        if (unlinkedRCBTn == null)
                        {
                            // The folder gets a resource label and the unbuffered report icon, not
                            // the MMS_ReportFolder entry.
                            unlinkedRCBTn = new TreeNode(Properties.Resources.MMSClientTreeBuilder_UnlinkedRCB)
                            {
                                ImageIndex = imgIndexes[Node61850Type.MMS_Report],
                                SelectedImageIndex = imgIndexes[Node61850Type.MMS_Report],
                                Tag = unlinkedRCB
                            };
                            treeView.InvokeControlAction(() => ldTn.Nodes.Add(unlinkedRCBTn));
                        }

                        // Reports that left the folder lose their nodes before the remaining ones
                        // are matched.
                        unlinkedRCBTn.Nodes.OfType<TreeNode>().Where(tn => !unlinkedRCB.SubElements.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => unlinkedRCBTn.Nodes.Remove(tn)));

                        // Only direct MMS_Report children of the folder are listed here, unlike
                        // the recursive search used for datasets.
                        unlinkedRCB.SubElements.OfType<MMS_Report>().ToList().ForEach(report =>
                        {
                            TreeNode rcTn = unlinkedRCBTn.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Tag == report);
                            if (rcTn == null)
                            {
                                rcTn = new TreeNode(report.Path)
                                {
                                    ImageIndex = GetElementImageIndex(report),
                                    SelectedImageIndex = GetElementImageIndex(report),
                                    Tag = report
                                };
                                treeView.InvokeControlAction(() => unlinkedRCBTn.Nodes.Add(rcTn));
                            }
                            else
                            {
                                treeView.InvokeControlAction(() =>
                                {
                                    if (rcTn.Text != report.Path)
                                        rcTn.Text = report.Path;
                                    if (rcTn.ImageIndex != GetElementImageIndex(report))
                                        rcTn.ImageIndex = rcTn.SelectedImageIndex = GetElementImageIndex(report);
                                });
                            }
                        });
                    }

                    #endregion
                }
            }

            // Restores the selection saved before the moves, since removing and re-inserting nodes
            // can change it.
            treeView.SelectedNode = selNode;
            treeView.EndUpdate();
        }

        private static int GetElementImageIndex(BaseElement61850 element)
        {
            // Buffered reports are checked before the type lookup, so a buffered MMS_Report gets
            // index 5 while an unbuffered one falls through to its type entry, 4.
            if (element is MMS_Report && (element as MMS_Report).Buffered)
                return imgIndexes[Node61850Type.MMS_ReportBuffered];
            else if (imgIndexes.ContainsKey(element.Node61850Type))
                return imgIndexes[element.Node61850Type];
            else
                return -1;
        }
    }
}
