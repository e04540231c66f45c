/*
 * Edits an MMS client configuration, shown as a tree of IED, logical device, data set and report
 * elements in tvDevContainer, with editor tabs in tcEditorControls. Most edits run inside
 * ExecuteCommand under the snapshot label, and UpdateView then rebuilds the tree from
 * Client.Container and refreshes or drops the open tabs. Removing elements also removes the matrix
 * signals tied to their FCDA descendants and closes their tabs. Tree selection and tab selection
 * follow each other, and the Update handlers of the actions show or enable toolbar and menu items
 * from the current selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Matrix;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Intefaces;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    public partial class MMSClientSettingsForm : CzgDocumentView2
    {
        /// <summary>
        /// Read from the configuration on every access. Any null link in the chain, a missing
        /// entry, or a DefaultValue that does not parse gives 20. For example, "8" gives 8 and
        /// "abc" gives 20.
        /// </summary>
        private int maxClientCount
        {
            get
            {
                int value;
                return CZGConfig != null && CZGConfig.LZGConfig != null && CZGConfig.LZGConfig.LimitsList != null 
                    && CZGConfig.LZGConfig.LimitsList["IEC61850_MmsClient_MaxCount"] != null && Int32.TryParse(CZGConfig.LZGConfig.LimitsList["IEC61850_MmsClient_MaxCount"].DefaultValue, out value)? value : 20;
            } 
        }

        /// <summary>
        /// Element types that never get an editor tab; RebuildControls returns early for them.
        /// </summary>
        private List<Node61850Type> paramlessNodeTypes = new List<IEC61850TreeModel.Enums.Node61850Type>{Node61850Type.ReportFolder};

        public MMSClientSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when no configuration is loaded.
        /// </summary>
        public MMSClient Client
        {
            get
            {
                return CZGConfig?.MmsClientSettings.MMSClient;
            }
        }

        /// <summary>
        /// The base view calls this when it needs a refresh; it forwards to the full tree and tab
        /// resync.
        /// </summary>
        protected override void OnUpdatingView()
        {
            UpdateView();
        }

        /// <summary>
        /// Passes an empty action to ExecuteCommand under the snapshot label. The add handlers call
        /// it after changing the model directly, so those changes also go through the command path
        /// before the view is rebuilt.
        /// </summary>
        public void Snapshot()
        {
            ExecuteCommand(Resources.MMSClientSettingsForm_Snapshot, () => {  });
            UpdateView();
        }

        /// <summary>
        /// Rebuilds the tree from the model, refreshes the selected element's properties, and then
        /// refreshes or removes the editor tabs.
        /// </summary>
        private void UpdateView()
        {
            if (Client.Container != null)
            {
                // If the matrix holds no CzgMmsFcdaSignal while the container still has FCDA
                // elements, the whole container is emptied. This keeps the tree from showing data
                // sets whose signals are gone.
                if (!CZGConfig.Matrix.ImosList.Any(imos => imos.DiscreteSignal is CzgMmsFcdaSignal) && Client.Container.GetAllSubElements<MMS_Fcda>().Any() && Client.Container.SubElements.Any())
                    Client.Container.SubElements.Clear();
                // Brings the tree nodes in line with the container's current elements.
                MMSClientTreeBuilder.SyncTree(tvDevContainer, Client.Container);
            }
            (SelectedNode as ProjectUnit)?.UpdateProperties();
            UpdateViews();            
        }

        /// <summary>
        /// Accepts only a DragDropObject that carries a node. The new element is added inside a
        /// command, and the tree node whose Tag is that element is selected if one is found.
        /// </summary>
        private void MMSClientSettingsForm_DragDrop(object sender, DragEventArgs e)
        {
            DragDropObject ddo = e.Data.GetData(typeof(DragDropObject)) as DragDropObject;
            if (ddo?.Node == null)
                return;

            // Only top-level IED elements are counted. With the default limit of 20, a drop onto
            // 20 existing IEDs shows the error and adds nothing.
            if (Client != null && Client.Container.SubElements.Count(x => x.Node61850Type == Node61850Type.IED) >= maxClientCount)
            {
                Common.Common.ShowError(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.MMSClientSettingsForm_MaxClientCount, maxClientCount));
                return;
            }
            BaseElement61850 node = null;
            ExecuteCommand(new CzgCommand(Properties.Resources.MMSClientSettingsForm_Snapshot, () =>
            {
                node = Client?.AddElement(ddo.Node);
            }));
            if (node != null)
                tvDevContainer.SelectedNode = GetNodes(tvDevContainer.Nodes.OfType<TreeNode>().ToList()).FirstOrDefault(x => x.Tag == node);
            UpdateView();
        }
        /// <summary>
        /// Flattens the tree level by level: the given nodes come first, then each node's subtree.
        /// For roots A and B with children A1 and B1, the result is A, B, A1, B1.
        /// </summary>
        private List<TreeNode> GetNodes(List<TreeNode> nodes)
        {
            List<TreeNode> lst = new List<TreeNode>();
            lst.AddRange(nodes);
            lst.AddRange(nodes.SelectMany(x => GetNodes(x.Nodes.OfType<TreeNode>().ToList())));
            return lst;
        }

        /// <summary>
        /// Both branches work on a copied list, so removing pages does not change the collection
        /// being iterated. An empty container closes every editor tab.
        /// </summary>
        private void UpdateViews()
        {
            List<Node61850TabPage> lstTabPage = tcEditorControls.TabPages.OfType<Node61850TabPage>().ToList();
            if (Client?.Container?.SubElements.Any() == true)
                lstTabPage.ForEach(x => x.UpdateView());
            else
                lstTabPage.ForEach(x => tcEditorControls.TabPages.Remove(x)); 
        }

        /// <summary>
        /// Only drags that carry a DragDropObject get the Copy effect; for any other data the
        /// effect is left unchanged.
        /// </summary>
        private void MMSClientSettingsForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DragDropObject)) is DragDropObject)
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// The model element stored in the selected tree node's Tag. It is null when nothing is
        /// selected or the Tag is not a BaseElement61850.
        /// </summary>
        private BaseElement61850 SelectedNode
        {
            get
            {
                return tvDevContainer.SelectedNode?.Tag as BaseElement61850;
            }
        }
        /// <summary>
        /// The context menu does not open at all for a reports folder.
        /// </summary>
        private void cmTree_Opening(object sender, CancelEventArgs e)
        {
            if (SelectedNode is MMS_ReportsFolder)
                e.Cancel = true;
        }
        /// <summary>
        /// The selection is copied to a local first, so the command acts on the element that was
        /// selected when the action fired. Pages and matrix signals are removed before the element
        /// is detached from its parent.
        /// </summary>
        private void actRemove_Execute(object sender, EventArgs e)
        {
            var selectedNode = SelectedNode;
            if (selectedNode != null)
            {
                ExecuteCommand(new CzgCommand(Resources.MMSClientSettingsForm_Snapshot,    
                () => 
                {
                    RemovePages(selectedNode);
                    selectedNode.Remove();
                }));
                UpdateView();
            }
        }

        /// <summary>
        /// Collects the node and all its descendants. The matrix signals of every FCDA among them
        /// are removed, and then the tabs bound to any of these elements are closed.
        /// </summary>
        private void RemovePages(BaseElement61850 node)
        {
            if (node == null)
                return;
            List<BaseElement61850> nodes = node.GetAllSubElements().ToList();
            nodes.Add(node);
            if (Client != null)
            {
                // Brackets the signal removals so the matrix treats them as one batch of changes.
                CZGConfig.Matrix.BeginBatchChanging();
                foreach (var fcda in nodes.Where(x => x.Node61850Type == Node61850Type.FCDA).OfType<MMS_Fcda>().ToList())
                    Client.RemoveImosMmsClient(fcda);
                CZGConfig.Matrix.EndBatchChanging();
            }
            List<Node61850TabPage> lstPage = tcEditorControls.TabPages.OfType<Node61850TabPage>().Where(x => nodes.Contains(x.Node)).ToList();
            lstPage.ForEach(x => tcEditorControls.TabPages.Remove(x));
        }

        /// <summary>
        /// Opens an editor tab for the selected element unless it has no parameters or a tab for it
        /// already exists. Existing tabs are refreshed in either case.
        /// </summary>
        private void RebuildControls()
        {
            if (SelectedNode == null || paramlessNodeTypes.Contains(SelectedNode.Node61850Type))
                return;

            List<Node61850TabPage> tabs = tcEditorControls.TabPages.OfType<Node61850TabPage>().ToList();
            tabs.ForEach(x => x.UpdateView());

            if (tabs.Any(x => x.Node == SelectedNode))
                return;

            Node61850TabPage tabPage = null;
            // Only a data set gets an editor control; every other element type gets a tab built
            // from this empty array.
            IUpdatable[] updatables = new IUpdatable[0];

            switch (SelectedNode.Node61850Type)
            {
                case Node61850Type.DS:
                    updatables = new IUpdatable[]
                    {
                        new MMSDataSetEditor(CZGConfig, tvDevContainer.Nodes, CzgCommandManager)
                        {
                            OnSnapshot = Snapshot,
                            Name = "Signals"
                        }
                    };
                    break;
            }

            tabPage = new Node61850TabPage(updatables)
            {
                Node = SelectedNode,
                OnSnapshot = Snapshot
            };

            tcEditorControls.TabPages.Add(tabPage);
            tabs.ForEach(x => x.UpdateView());
            if (tabPage != null)
            {
                tcEditorControls.SelectedTab = tabPage;
                tabPage.UpdateView();
            }
        }

        /// <summary>
        /// MouseDown has already selected the node under the pointer. A double-click then opens the
        /// tab for that node, or brings its existing tab to the front.
        /// </summary>
        private void tvDevContainer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RebuildControls();

            if (SelectedNode == null)
                return;

            Node61850TabPage index = tcEditorControls.TabPages.OfType<Node61850TabPage>().FirstOrDefault(x => x.Node == SelectedNode);
            if (index != null)
                tcEditorControls.SelectedTab = index;
        }

        /// <summary>
        /// The same handler is wired to the Update of all four add actions. With nothing selected
        /// only Add IED shows; an IED offers Add LD, an LD offers Add DS, and a DS offers Add
        /// Report. Remove shows for any selection except a report folder.
        /// </summary>
        private void actAddIED_Update(object sender, EventArgs e)
        {
            var selectedNode = SelectedNode;
            bool nodeNotNull = selectedNode != null;
            actAddDS.Visible = nodeNotNull && selectedNode.Node61850Type == Node61850Type.LD;
            actAddReport.Visible = nodeNotNull && selectedNode.Node61850Type == Node61850Type.DS;
            actAddLD.Visible = nodeNotNull && selectedNode.Node61850Type == Node61850Type.IED;
            actAddIED.Visible = !nodeNotNull;
            actRemove.Visible = nodeNotNull && selectedNode.Node61850Type != Node61850Type.ReportFolder;
        }

        /// <summary>
        /// Selects whatever is under the pointer, including null on empty space. Right-clicks
        /// therefore act on the clicked node, and empty space shows only Add IED.
        /// </summary>
        private void tvDevContainer_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = tvDevContainer.GetNodeAt(e.X, e.Y);
            tvDevContainer.SelectedNode = node;
        }

        /// <summary>
        /// Adds the IED straight to the container, then Snapshot routes the change through a
        /// command and refreshes.
        /// </summary>
        private void actAddIED_Execute(object sender, EventArgs e)
        {
            if (Client == null)
                return;
            Client.Container.AddElement(new MMS_IED());
            Snapshot();
        }

        /// <summary>
        /// Starts from the name PROT. If a sibling logical device already uses it, the smallest
        /// positive number not yet used is appended, so with PROT and PROT1 present the new
        /// instance is PROT2.
        /// </summary>
        private void actAddLD_Execute(object sender, EventArgs e)
        {
            if (SelectedNode == null)
                return;

            var newInst = "PROT";
            if (SelectedNode.SubElements.OfType<LogicalDevice>().Any(x => x.Inst == newInst))
                newInst += Enumerable.Range(1, int.MaxValue).FirstOrDefault(x => SelectedNode.SubElements.OfType<LogicalDevice>().All(l => l.Inst != newInst + x)).ToString();

            var node = new MMS_LD(newInst);
            SelectedNode.AddElement(node);
            Snapshot();
        }

        /// <summary>
        /// This runs only when an LD is selected, because the Update handler hides it otherwise.
        /// </summary>
        private void actAddDS_Execute(object sender, EventArgs e)
        {
            if (SelectedNode == null)
                return;
            SelectedNode.AddElement(new MMS_DS());
            Snapshot();
        }

        /// <summary>
        /// Closes only the front tab; the model is not touched.
        /// </summary>
        private void actCloseTab_Execute(object sender, EventArgs e)
        {
            var index = tcEditorControls.SelectedTab;
            if (index != null)
                tcEditorControls.TabPages.Remove(index);
        }

        private void actCloseTab_Update(object sender, EventArgs e)
        {
            actCloseTab.Enabled = tcEditorControls.TabCount > 0;
        }

        /// <summary>
        /// Enabled only for a collapsed node. Execute expands the whole subtree, not just one
        /// level.
        /// </summary>
        private void actExpand_Update(object sender, EventArgs e)
        {
            actExpand.Enabled = tvDevContainer.SelectedNode != null && !tvDevContainer.SelectedNode.IsExpanded;
        }

        private void actCollapse_Update(object sender, EventArgs e)
        {
            actCollapse.Enabled = tvDevContainer.SelectedNode != null && tvDevContainer.SelectedNode.IsExpanded;
        }

        private void actExpand_Execute(object sender, EventArgs e)
        {
            tvDevContainer.SelectedNode.ExpandAll();
        }

        private void actCollapse_Execute(object sender, EventArgs e)
        {
            tvDevContainer.SelectedNode.Collapse();
        }

        /// <summary>
        /// IndexOf searches only the top-level nodes, so nested nodes give -1 and cannot move. The
        /// first root cannot move up.
        /// </summary>
        private void actMoveUp_Update(object sender, EventArgs e)
        {
            actMoveUp.Enabled = tvDevContainer.SelectedNode != null && tvDevContainer.Nodes.IndexOf(tvDevContainer.SelectedNode) > 0;
        }

        /// <summary>
        /// Enabled for a root-level node that is not the last one. With three roots, index 2 stays
        /// disabled.
        /// </summary>
        private void actMoveDown_Update(object sender, EventArgs e)
        {
            actMoveDown.Enabled = tvDevContainer.SelectedNode != null && tvDevContainer.Nodes.IndexOf(tvDevContainer.SelectedNode) < tvDevContainer.Nodes.Count - 1 
                && tvDevContainer.Nodes.IndexOf(tvDevContainer.SelectedNode) >= 0;
        }

        /// <summary>
        /// Move changes the model order. The tree is only resynced afterwards by UpdateView, so the
        /// node at idx - 1 is still the element it moved ahead of. The selected element's FCDA
        /// signals are passed to the matrix move together with that neighbour's first FCDA and
        /// true.
        /// </summary>
        private void actMoveUp_Execute(object sender, EventArgs e)
        {
            if (SelectedNode == null)
                return;

            ExecuteCommand(new CzgCommand(Properties.Resources.MMSClientSettingsForm_Snapshot, () =>
            {                
                if (SelectedNode.Move(-1))
                {
                    var nodes = tvDevContainer.Nodes;
                    var idx = nodes.IndexOf(tvDevContainer.SelectedNode);
                    var prevNode = nodes[idx - 1].Tag as BaseElement61850;
                    var prevNodeFcda = prevNode?.GetAllSubElements().Where(x => x.Node61850Type == Node61850Type.FCDA).OfType<MMS_Fcda>().FirstOrDefault();
                    var fcdas = SelectedNode.GetAllSubElements().Where(x => x.Node61850Type == Node61850Type.FCDA).OfType<MMS_Fcda>();
                    Client.ImosMmsClientMove(fcdas, prevNodeFcda, true);
                }
            }));
            UpdateView();
        }

        /// <summary>
        /// Mirrors the move-up case, but uses the last FCDA of the following root and passes false.
        /// </summary>
        private void actMoveDown_Execute(object sender, EventArgs e)
        {
            if (SelectedNode == null)
                return;

            ExecuteCommand(new CzgCommand(Properties.Resources.MMSClientSettingsForm_Snapshot, () =>
            { 
                if (SelectedNode.Move(1))
                {
                    var nodes = tvDevContainer.Nodes;
                    var idx = nodes.IndexOf(tvDevContainer.SelectedNode);
                    var nextNode = nodes[idx + 1].Tag as BaseElement61850;
                    var nextNodeFcda = nextNode?.GetAllSubElements().Where(x => x.Node61850Type == Node61850Type.FCDA).OfType<MMS_Fcda>().LastOrDefault();
                    var fcdas = SelectedNode.GetAllSubElements().Where(x => x.Node61850Type == Node61850Type.FCDA).OfType<MMS_Fcda>();
                    Client.ImosMmsClientMove(fcdas, nextNodeFcda, false);
                }
            }));
            UpdateView();
        } 

        /// <summary>
        /// Enabled while the container holds at least one element.
        /// </summary>
        private void actClear_Update(object sender, EventArgs e)
        {
            actClear.Enabled = Client != null && Client.Container != null && Client.Container.SubElements.Any();
        }

        /// <summary>
        /// Runs only after the user answers Yes. Top-level elements are removed from a copied list,
        /// because Remove changes SubElements. Then every client signal is removed from the matrix,
        /// and the tab pages are disposed as well as cleared.
        /// </summary>
        private void actClear_Execute(object sender, EventArgs e)
        {
            if (Common.Common.ShowInfoYesNo(Properties.Resources.MMSClientSettingsForm_ClearAllDatasets) != DialogResult.Yes)
                return;
            ExecuteCommand(new CzgCommand(Properties.Resources.MMSClientSettingsForm_Snapshot, () =>
            { 
                if (Client != null)
                {
                    Client.Container.SubElements.ToList().ForEach(x => x.Remove());
                    Client.RemoveAllImosMmsClientSignals();
                }
            }));
            UpdateView();
            tcEditorControls.TabPages.OfType<Node61850TabPage>().ToList().ForEach(p => p.Dispose());
            tcEditorControls.TabPages.Clear();
        }

        private void actAddReport_Execute(object sender, EventArgs e)
        {
            if (SelectedNode == null)
                return;
            SelectedNode.AddElement(new MMS_Report());
            Snapshot();
        }

        /// <summary>
        /// The tree uses OwnerDrawText. Attached reports get a green check drawn just right of the
        /// text bounds, where the default text drawing does not paint. When the tree is not
        /// focused, the selected node is painted with highlight colors itself so the selection
        /// stays visible.
        /// </summary>
        private void tvDevContainer_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e.Node != null)
            {
                var report = e.Node.Tag as MMS_Report;
                if (e.Node.IsVisible && report != null && report.IsAttached)
                {
                    // The check uses a bold font 1.2 times the tree font size, so a 9 pt tree font
                    // gives 10.8 pt.
                    using (var font = new Font(e.Node.TreeView.Font.FontFamily, e.Node.TreeView.Font.SizeInPoints * 1.2f, FontStyle.Bold))
                    {
                        e.Graphics.DrawString("✔", font, Brushes.LimeGreen, new PointF(e.Bounds.Right, e.Bounds.Y));
                    }
                }
            }
            if (tvDevContainer.Focused == false && tvDevContainer.SelectedNode != null && e.Node != null && e.Node.Equals(tvDevContainer.SelectedNode))
            {
                var font = e.Node.NodeFont ?? e.Node.TreeView.Font;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, font, e.Bounds, SystemColors.HighlightText);
            }
            else e.DrawDefault = true;
        }

        /// <summary>
        /// Switching tabs selects the tree node of the element being edited.
        /// </summary>
        private void tcEditorControls_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Node61850TabPage tabPage = tcEditorControls.SelectedTab as Node61850TabPage;
            if (tabPage == null)
                return;
            BaseElement61850 sele = tabPage.Node;
            TreeNodeHelper.SelectNodeByTag(tvDevContainer, sele);
        }

        /// <summary>
        /// When focus leaves the tree, the selection returns to the node of the front tab, so the
        /// highlighted node matches the open editor.
        /// </summary>
        private void tvDevContainer_Leave(object sender, EventArgs e)
        {
            var tpage = tcEditorControls.SelectedTab as Node61850TabPage;
            if (tpage != null)
                tvDevContainer.SelectedNode = GetNodes(tvDevContainer.Nodes.OfType<TreeNode>().ToList()).FirstOrDefault(x => x.Tag == tpage.Node);
        }
    }
}
