/*
 * Edits an IEC 61850 data model held in CZGConfig.IEDContainer. A tree shows the Header,
 * Communication and first IED, a second tree shows GOOSE data, two property grids show the
 * selected node and its value attributes, and a tab control holds one editor page per opened node.
 * Selecting a node in either tree sets CurrentNode, and the context menu, delete, drag reordering,
 * attribute grid and double-click editor tabs all act on it. Most edits end in Snapshot, which
 * runs an empty command through the base ExecuteCommand and then calls UpdateView to resync the
 * trees, grids and open tabs with the model. Check lists of function constraints and node types
 * filter what is shown. Toolbar actions export to a .cid file, verify parameters into a message
 * grid, refill the model, and import a single IED through a trimmed temporary copy of an SCL file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Crad.Windows.Forms.Actions;
using Melrevio.Common;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Intefaces;
using Action = Crad.Windows.Forms.Actions.Action;
using Node61850TabPage = Melrevio.CZGForms.Controls.Node61850TabPage;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.IEC61850Model;

namespace Melrevio.CZGForms
{
    public class CidModelEditorForm : CzgDocumentView2
    {
        /// <summary>
        /// Index of the drop slot among same-typed siblings while dragging, or -1 when the drop is
        /// refused; set only through DropIndex so the old insertion line gets repainted.
        /// </summary>
        private int _dropIndex;
        private bool _topHalf;
        /// <summary>
        /// Matches from the last FindNode search, collected depth-first over all roots; rebuilt
        /// only when the search text changes.
        /// </summary>
        private List<TreeNode> findedList;
        /// <summary>
        /// Rows shown in dgvMessages after the last verification; grid row indexes map straight
        /// onto this list in dgvMessages_CellMouseDoubleClick.
        /// </summary>
        private List<DsItem> _messageDSource;
        /// <summary>
        /// One row of the message grid; Image and Message are bound to the two grid columns, and
        /// Node is the element selected when the row is double-clicked.
        /// </summary>
        private class DsItem
        {
            public Image Image { get; set; }
            public MessageTypes Type { get; set; }
            public string Message { get; set; }
            public BaseElement61850 Node { get; set; }
        }
        enum MessageTypes { Error, Warning, Information }
        /// <summary>
        /// Sub-node types left out of the Add submenu in cmTree_Opening even when GetSubNodeTypes
        /// returns them.
        /// </summary>
        private readonly Node61850Type[] _typeExceptions = new[] { Node61850Type.DO, Node61850Type.SDA, Node61850Type.DataTypeTemplates };
        /// <summary>
        /// Library item names left out of the Add submenu, matched against MenuItemTag.Name.
        /// </summary>
        private readonly string[] _nameExceptions = new[] { "LLN0" };
        /// <summary>
        /// Node types the tree builders skip; filled from the unchecked entries of cbSkippedNodes
        /// and passed to ProjectTreeBuilder on every build or sync.
        /// </summary>
        private readonly List<Node61850Type> _skippedTypes = new List<Node61850Type>();
        /// <summary>
        /// Types also dropped from the Add submenu; both this list and _typeExceptions filter the
        /// same menu.
        /// </summary>
        private readonly List<Node61850Type> _hiddenTypes = new List<Node61850Type>() { Node61850Type.DOI, Node61850Type.SubBDA, Node61850Type.DAI };

        /// <summary>
        /// The model element behind the selected node in tvNodes or tvGoose, or null when none is
        /// selected or its Tag is not a BaseElement61850.
        /// </summary>
        private BaseElement61850 CurrentNode { get; set; } 
        /// <summary>
        /// Starting value for the search text; the first FindNode call compares against it and,
        /// when the text differs, builds the match list.
        /// </summary>
        private string prevSearchString = "╞";
        private int curFindedNodeIndex = -1;
        private MouseButtons _mouseButton = MouseButtons.None;

        /// <summary>
        /// The designer adds tabPage1 and tabPage2 to the tab control; they are cleared here so the
        /// tab control only ever holds pages opened by RebuildControls.
        /// </summary>
        public CidModelEditorForm()
        {
            InitializeComponent();
            tvNodes.Nodes.Clear();
            tcEditorControls.TabPages.Clear();

            InitFC();
            InitSkippedNodes();
            #region datagrid
            // With automatic columns off, the grid shows only the icon and description columns,
            // bound by property name to DsItem.Image and DsItem.Message.
            dgvMessages.AutoGenerateColumns = false;
            clmnDesc.DataPropertyName = "Message";
            clmnIcon.DataPropertyName = "Image";
            #endregion
        }

        /// <summary>
        /// Fills the function-constraint list, all checked. Index 0 is the string "All" and the
        /// FCEnum values follow; cbListFC_SelectedValueChanged depends on that layout, and
        /// _checkedFC skips "All" because it takes only FCEnum items.
        /// </summary>
        private void InitFC()
        {
            cbListFC.Items.Add("All", true);

            foreach (var enm in Enum.GetValues(typeof(IEC61850.CidEnums.FCEnum)))
            {
                if ((IEC61850.CidEnums.FCEnum) enm == IEC61850.CidEnums.FCEnum.ANY)
                    continue;
                // Add returns the new item's index, which is then used to check it.
                cbListFC.SetItemChecked(cbListFC.Items.Add(enm), true);
            }
        }

        /// <summary>
        /// Lists Association and LogControl as optional node types, checked by default; a type goes
        /// into _skippedTypes only after the user unchecks it.
        /// </summary>
        private void InitSkippedNodes()
        {
            new List<Node61850Type>
            {
                Node61850Type.Association, Node61850Type.LogControl
            }.ForEach(x => cbSkippedNodes.SetItemChecked(cbSkippedNodes.Items.Add(x), true));
        }

        /// <summary>
        /// Called by the base view when it refreshes; forwards to UpdateView.
        /// </summary>
        protected override void OnUpdatingView()
        {
            UpdateView();
        }

        /// <summary>
        /// With no IED, the grids and tree are emptied. Otherwise properties of the current node
        /// are refreshed first so that the tree sync and grid update after it read current values.
        /// </summary>
        private void UpdateView()
        {
            if (IED == null)
            {
                pgNode.CurrentElement = null;
                pgAttributes.Properties = null;
                tvNodes.Nodes.Clear();
            }
            else
            {
                CurrentNode?.UpdateProperties();

                UpdateDataModelTree();
                UpdateGooseTree();
                pgNode.UpdatePropGrid();
                UpdateViews();
                UpdateAttributeValueList();
            }
        }

        /// <summary>
        /// Builds the three tvNodes roots on the first call and syncs them in place afterwards. The
        /// sync assumes roots 0, 1 and 2 are Header, Communication and IED, in the order they were
        /// added here.
        /// </summary>
        private void UpdateDataModelTree()
        {
            var ied = IED;
            if (tvNodes.Nodes.Count == 0)
            {
                TreeNode node = ProjectTreeBuilder.CreateNode(Header, _checkedFC, _skippedTypes, true);
                tvNodes.Nodes.Add(node);

                node = ProjectTreeBuilder.CreateNode(DevContainer.Communication, _checkedFC, _skippedTypes, false);
                tvNodes.Nodes.Add(node);

                node = ProjectTreeBuilder.CreateNode(ied, _checkedFC, _skippedTypes, true);
                tvNodes.Nodes.Add(node);
            }
            else
            {
                ProjectTreeBuilder.SyncTreeNode(tvNodes.Nodes[0], Header, _checkedFC, _skippedTypes);
                ProjectTreeBuilder.SyncTreeNode(tvNodes.Nodes[1], DevContainer.Communication, _checkedFC, _skippedTypes);
                ProjectTreeBuilder.SyncTreeNode(tvNodes.Nodes[2], ied, _checkedFC, _skippedTypes);
            }
        }

        private void UpdateGooseTree()
        {
            ProjectTreeBuilder2.SyncTree(tvGoose, IED);
        }

        /// <summary>
        /// Builds a new list on each call from the checked FCEnum items; the "All" string entry
        /// never appears in it.
        /// </summary>
        private List<IEC61850.CidEnums.FCEnum> _checkedFC
        {
            get { return cbListFC.CheckedItems.OfType<IEC61850.CidEnums.FCEnum>().ToList(); }
        }

        /// <summary>
        /// Rebuilt on every opening. The Add submenu gets one item per allowed sub-node type, then
        /// one per library item from MenuItemTag; each kind gets its own Click handler. The menu is
        /// cancelled when nothing was added.
        /// </summary>
        private void cmTree_Opening(object sender, CancelEventArgs e)
        {
            cmTree.Items.Clear();
            tsmAdd.DropDownItems.Clear();
            if (CurrentNode == null)
            {
                e.Cancel = true;
                return;
            }

            // Example: if GetSubNodeTypes returns DO, DOI and DataSet, DO falls out through
            // _typeExceptions, DOI through _hiddenTypes, and only DataSet gets a menu item.
            var types = IEC61850StructureBuilder.GetSubNodeTypes(CurrentNode).Except(_typeExceptions);
            foreach (Node61850Type type in types)
            {
                if (_hiddenTypes.Contains(type))
                    continue;
                var item = new ToolStripMenuItem(IEC61850StructureBuilder.GetNameByType(type), GetImageByType(type)) { Tag = type };
                tsmAdd.DropDownItems.Add(item);
                item.Click += AddElementByType;
            }
            // Tags carry the library name, node type and class that addClick switches on.
            List<MenuItemTag> items = MenuItemTag.GetTagList(CurrentNode).Where(x => !_nameExceptions.Contains(x.Name)).ToList();
            items.ForEach(x =>
            {
                var item = new ToolStripMenuItem(x.Name, GetImageByType(x.NodeType)) { Tag = x };
                tsmAdd.DropDownItems.Add(item);
                item.Click += addClick;
            });
            // tsmAdd is added only when it has entries, so an empty Add submenu never appears.
            if (tsmAdd.DropDownItems.Count > 0)
                cmTree.Items.Add(tsmAdd);
            // Delete is offered only when CanBeRemoved allows it, the same check RemoveElement
            // makes; structural roots, ExtRef and Subscription never get a delete item.
            if (IEC61850StructureBuilder.CanBeRemoved(CurrentNode))
            {
                if (CurrentNode.Node61850Type != Node61850Type.IED && CurrentNode.Node61850Type != Node61850Type.Header &&
                    CurrentNode.Node61850Type != Node61850Type.Server && CurrentNode.Node61850Type != Node61850Type.ExtRef &&  CurrentNode.Node61850Type != Node61850Type.Subscription)
                    cmTree.Items.Add(tsmDelete);
            }
            // Cancelling hides the menu entirely when neither Add nor Delete applies.
            e.Cancel = cmTree.Items.Count == 0;
        }

        /// <summary>
        /// The menu item's Tag holds the Node61850Type chosen in cmTree_Opening; the element is
        /// added under CurrentNode and the view refreshed.
        /// </summary>
        private void AddElementByType(object sender, EventArgs e)
        {
            if (CurrentNode == null)
                return;
            var type = (Node61850Type)((ToolStripDropDownItem)sender).Tag;
            IEC61850StructureBuilder.AddElementByType(CurrentNode, type);

            Snapshot();
            UpdateView();
        }

        /// <summary>
        /// Adds a library-defined element chosen from the Add submenu. Snapshot, and with it the
        /// view refresh, runs only when an element was actually created; tag classes outside the
        /// listed cases do nothing.
        /// </summary>
        private void addClick(object sender, EventArgs e)
        {
            if (CurrentNode == null)
                return;
            var tag = (MenuItemTag)((ToolStripDropDownItem)sender).Tag;
            switch (tag.NType)
            {
                
                case Lib61850Class.LNode:
                case Lib61850Class.LNodeRef:
                    // Takes the first library LN type whose class matches the tag.
                    Lib61850LNodeType type = IEDContainer.Library.LnTypes.FirstOrDefault(x => x.LnClass == tag.Class);
                    // CurrentNode must be a LogicalDevice here; the cast throws otherwise. The LN
                    // is attached with AddElement only when CreateLN returns one.
                    BaseElement61850 ln = IEC61850StructureBuilder.CreateLN((LogicalDevice)CurrentNode, type, "", 0);
                    if (ln != null)
                    {
                        CurrentNode.AddElement(ln);
                        Snapshot();
                    }
                    break;
                case Lib61850Class.DO:
                    if (IEC61850StructureBuilder.AddDo(CurrentNode, tag.Name) != null)
                        Snapshot();
                    break;
                case Lib61850Class.DA:
                case Lib61850Class.DAInstance:
                case Lib61850Class.SDO:
                case Lib61850Class.SubDAInstance:
                    if (IEC61850StructureBuilder.AddDA(CurrentNode, tag.Name) != null)
                        Snapshot();
                    break;
            }
        }

        /// <summary>
        /// Handles selection in both tvNodes and tvGoose, so CurrentNode follows whichever tree was
        /// clicked last; the node grid and attribute grid follow it.
        /// </summary>
        private void tvNodes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var tv = (sender as TreeView);
            CurrentNode = (TreeView)tv != null && ((TreeView)tv).SelectedNode != null
                ? ((TreeView) tv).SelectedNode.Tag as BaseElement61850
                : null;
            pgNode.CurrentElement = CurrentNode;
            UpdateAttributeValueList();
        }

        /// <summary>
        /// Refreshes each open editor page. Pages for Inputs, ExtRef, SettingControl or RptEnabled
        /// nodes are closed once GetParent finds no AnyLN ancestor for their node.
        /// </summary>
        private void UpdateViews()
        {
            var pages = tcEditorControls.TabPages.OfType<Node61850TabPage>().ToList();
            foreach (Node61850TabPage page in pages)
            {
                if ((page.Node is Inputs || page.Node is ExtRef || page.Node is SettingControl || page.Node is RptEnabled) &&
                    page.Node.GetParent<AnyLN>() == null)
                    tcEditorControls.TabPages.Remove(page);
                else
                    page.UpdateView();
            }
        }

        /// <summary>
        /// Opens an editor tab for CurrentNode, or refreshes and returns its existing tab. The
        /// editor control depends on the node type and falls back to a plain Node61850TabPage. Each
        /// new page gets Snapshot as its change callback and becomes the selected tab.
        /// </summary>
        private void RebuildControls()
        {
            if (CurrentNode == null)
                return;
            var existPages = tcEditorControls.TabPages.OfType<Node61850TabPage>().ToList();
            // One page per node: a second double-click on the same node reuses the page instead of
            // opening another.
            Node61850TabPage result = existPages.FirstOrDefault(x => x.Node == CurrentNode);

            if (result != null)
            {
                result.UpdateView();
                return;
            }
            Node61850TabPage page = null;
            // For DataSet, GooseInMsg and GoosePublisher the object must also be of the matching
            // class; if not, the method returns without opening a page.
            switch (CurrentNode.Node61850Type)
            {
                case Node61850Type.DataSet:
                    var ds = CurrentNode as DS;
                    if (ds == null)
                        return;
                    var view = new Controls.DatasetEditor { OnSnapshot = Snapshot, Dock = DockStyle.Fill};
                    view.SelectNodeHandler += NodeClicked;
                    page = (new Node61850TabPage(view) { Node = CurrentNode, OnSnapshot = Snapshot });
                    tcEditorControls.TabPages.Add(page);
                    break;
                case Node61850Type.Header:
                    var headerEditor = new Controls.SCLHeaderEditor { OnSnapshot = Snapshot, Dock = DockStyle.Fill };
                    page = new Node61850TabPage(headerEditor) { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
                case Node61850Type.GooseInMsg:
                    if (!(CurrentNode is GooseInMsg))
                        return;
                    var subscrEditor = new Controls.SCLGooseInMsgEditor { OnSnapshot = Snapshot, Dock = DockStyle.Fill };
                    page = new Node61850TabPage(subscrEditor) { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
                case Node61850Type.GoosePublisher:
                    var publisher = CurrentNode as GoosePublisher;
                    if (publisher == null)
                        return;
                    var sv = new Controls.SCLGooseOutMsgsEditor() { OnSnapshot = Snapshot, Dock = DockStyle.Fill };
                    page = new Node61850TabPage(sv) { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
                case Node61850Type.Private:
                case Node61850Type.SDI:
                case Node61850Type.DA:
                case Node61850Type.DO:
                case Node61850Type.SDA:
                case Node61850Type.SDO:
                case Node61850Type.BDA:
                    var privateSignalsEditor = new Controls.SCLPrivateSignalsEditor
                    {
                        OnSnapshot = Snapshot,
                        Dock = DockStyle.Fill,
                        IsSlowLogicSupported = CZGConfig.SlowLogicSupported(), CzgVersion  = CZGConfig.CzgVersion
                    };
                    page = new Node61850TabPage(privateSignalsEditor) { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
                case Node61850Type.ExtRef:
                case Node61850Type.Subscription:
                    var extRefEditor = new Controls.SCLExtRefEditor { Dock = DockStyle.Fill };
                    page = new Node61850TabPage(extRefEditor) { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
                case Node61850Type.ControlBlock:
                    var settingsControlEditor = new Controls.SCLSettingsControlEditor()
                                                    {OnSnapshot = Snapshot, Dock = DockStyle.Fill};
                    page = new Node61850TabPage(settingsControlEditor) { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
                case Node61850Type.DataSetControl:
                    var editor = new Controls.SCLRptEnableEditor { OnSnapshot = Snapshot, Dock = DockStyle.Fill, Name = string.Empty};
                    page = new Node61850TabPage(editor) { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
                default:
                    page = new Node61850TabPage() { Node = CurrentNode, OnSnapshot = Snapshot };
                    tcEditorControls.TabPages.Add(page);
                    break;
            }
            // Reached only after one of the cases has created and added a page, so page is not
            // null here.
            tcEditorControls.SelectedTab = page;
            page.UpdateView();
        }

        /// <summary>
        /// Fills pgAttributes only for DA, BDA, DO, SDA and SDO nodes, listing every ValueAttribute
        /// in the node's subtree whose FC is checked in cbListFC.
        /// </summary>
        private void UpdateAttributeValueList()
        {
            pgAttributes.Clear();
            if (CurrentNode == null)
                return;
            if (CurrentNode.Node61850Type != Node61850Type.DA &&
                CurrentNode.Node61850Type != Node61850Type.BDA &&
                CurrentNode.Node61850Type != Node61850Type.DO &&
                CurrentNode.Node61850Type != Node61850Type.SDA &&
                CurrentNode.Node61850Type != Node61850Type.SDO)
                return;

            List<IEC61850.CidEnums.FCEnum> fcList = _checkedFC;
            // Each attribute becomes a PropParameter wired to the getter and setter of its
            // "propValue" parameter; attributes lacking one map to null and are filtered out.
            List<PropParameter> props = CurrentNode.GetAllSubElements().OfType<ValueAttribute>().Where(a => fcList.Contains(a.Fc))
                .Select(x =>
                {
                    Type type = x.ValType;
                    var prop = x.PropertiesParam.FirstOrDefault(p => p.Name == "propValue");
                    if (prop == null)
                        return null;
                    var res = new PropParameter(x, x.Path, prop.SetValue, prop.GetValue, type, false);
                    ValueAttribute eda = x;
                    // For EDAttribute the grid also gets GetValues, which supplies the attribute's
                    // Values as the list of choices.
                    if (eda is EDAttribute)
                        res.GetValues = () => ((EDAttribute)eda).Values.Select(p => p).ToList<object>();
                    return res;
                }).Where(x => x != null).ToList();
            pgAttributes.Properties = props;
        }

        private void propGrid1_PropertyValueChanged(object sender, EventArgs e)
        {
            Snapshot();
        }
        /// <summary>
        /// Removes CurrentNode when CanBeRemoved allows it. Deleting an IED clears the whole
        /// container and returns without Snapshot. Other nodes first lose the tabs of the node and
        /// its descendants, then are removed from their parent, then Snapshot refreshes the view.
        /// </summary>
        private void tsmDelete_Click(object sender, EventArgs e)
        {
            if (CurrentNode == null  || !IEC61850StructureBuilder.CanBeRemoved(CurrentNode))
                return;
            BaseElement61850 node = CurrentNode;
            if (node.Node61850Type == Node61850Type.IED)
            {
                CZGConfig.IEDContainer = null;
                return;
            }
            RemovePages(node);
            node.Parent.RemoveElement(node);
            Snapshot();
        }

        /// <summary>
        /// Closes every tab whose node is the given node or any element under it, so no page is
        /// left showing a removed element.
        /// </summary>
        private void RemovePages(BaseElement61850 node)
        {
            if (node == null)
                return;
            List<BaseElement61850> nodes = node.GetAllSubElements().ToList();
            nodes.Add(node);
            List<Node61850TabPage> pages = tcEditorControls.TabPages.OfType<Node61850TabPage>().Where(x => nodes.Contains(x.Node)).ToList();
            pages.ForEach(x => tcEditorControls.TabPages.Remove(x));
        }

        public bool HasIED
        {
            get { return IED != null; }
        }

        public bool HasDevContainer
        {
            get { return DevContainer != null; }
        }

        public Header Header
        {
            get { return CZGConfig.IEDContainer?.DevContainer?.Header; }
        }
        /// <summary>
        /// Only the first IED of the DevContainer is edited; MoveSelectedIed moves an imported IED
        /// to the front of the IED elements for this reason.
        /// </summary>
        public IED IED
        {
            get { return CZGConfig.IEDContainer?.DevContainer?.IEDs.FirstOrDefault(); }
        }
        public DevContainer DevContainer
        {
            get { return CZGConfig?.IEDContainer?.DevContainer; }
        }

        public IEDContainer IEDContainer
        {
            get { return CZGConfig?.IEDContainer; }
        }

        /// <summary>
        /// The Add IED action stays disabled while an IED exists.
        /// </summary>
        private void actAddIED_Update(object sender, EventArgs e)
        {
            actAddIED.Enabled = !HasIED;
        }

        private void actAddIED_Execute(object sender, EventArgs e)
        {
            CZGConfig.CreateIEDContainer();
            UpdateView();
        }

        /// <summary>
        /// Writes the ICD document generated from DevContainer to the chosen path, deleting any
        /// existing file first. Success and failure are both reported in a message box with the
        /// path or exception text; exceptions do not leave this method.
        /// </summary>
        private void actExport_Execute(object sender, EventArgs e)
        {
            if (!HasDevContainer)
                return;
            using (SaveFileDialog sfd = new SaveFileDialog() {Filter = "Cid | *.cid"})
            {
                if (sfd.ShowDialog() != DialogResult.OK) return;
                string path = sfd.FileName;
                try
                {
                    if (System.IO.File.Exists(path))
                        System.IO.File.Delete(path);
                    var icd = ICDFileGenerator.GenerateICD(DevContainer);
                    icd.Save(path);
                    MessageBox.Show(Resources.CidModelEditorForm_ExportCompleted + path);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Resources.CidModelEditorForm_FileExportError + ex.Message);
                }
            }

        }
        private void actExport_Update(object sender, EventArgs e)
        {
            actExport.Enabled = CZGConfig.IEDContainer != null && CZGConfig.IEDContainer.DevContainer != null;
        }

        private void actExpand_Update(object sender, EventArgs e)
        {
            actExpand.Enabled = tvNodes.SelectedNode != null && !tvNodes.SelectedNode.IsExpanded;
        }

        private void actCollapse_Update(object sender, EventArgs e)
        {
            actCollapse.Enabled = tvNodes.SelectedNode != null && tvNodes.SelectedNode.IsExpanded;
        }

        private void actExpand_Execute(object sender, EventArgs e)
        {
            tvNodes.SelectedNode.ExpandAll();
        }

        private void actCollapse_Execute(object sender, EventArgs e)
        {
            tvNodes.SelectedNode.Collapse();
        }
        /// <summary>
        /// Returns the node followed by all its descendants in depth-first pre-order; a null node
        /// yields an empty list.
        /// </summary>
        private List<TreeNode> GetNodes(TreeNode node)
        {
            
            List<TreeNode> res = new List<TreeNode>();
            if (node == null)
                return res;
            res.Add(node);
            node.Nodes.OfType<TreeNode>().ToList().ForEach(x => res.AddRange(GetNodes(x)));
            return res;
        }
        
        /// <summary>
        /// Searches all tree node texts case-insensitively for the trimmed search text. A new text
        /// rebuilds the match list and starts at match 0; repeating the same text moves to the next
        /// match and wraps around.
        /// </summary>
        private void FindNode()
        {
            if (tvNodes.Nodes.Count == 0)
                return;
            if (tstSearch.Text.Trim().ToLower() != prevSearchString)
            {
                prevSearchString = tstSearch.Text.Trim().ToLower();
                findedList = tvNodes.Nodes.Cast<TreeNode>()
                    .SelectMany(n => GetNodes(n).Where(x => x.Text.ToLower().IndexOf(prevSearchString) > -1)).ToList();
                
                curFindedNodeIndex = 0;
            }
            else
                curFindedNodeIndex++;
            if (!findedList.Any())
                return;
            // Wraps the index. Example: with 3 matches, pressing search at index 2 gives 3 % 3 = 0
            // and returns to the first match.
            curFindedNodeIndex %= findedList.Count;
            tvNodes.SelectedNode = findedList[curFindedNodeIndex];
        }

        /// <summary>
        /// Keeps the "All" item at index 0 consistent with the FC items, then refreshes the tree
        /// and attribute grid.
        /// </summary>
        private void cbListFC_SelectedValueChanged(object sender, System.EventArgs e)
        {

            // The handler is detached while it changes check states and reattached before the
            // refresh.
            cbListFC.SelectedValueChanged -= cbListFC_SelectedValueChanged;
            // Selecting "All" copies its check state to every FC item.
            if (cbListFC.SelectedIndex == 0)
            {

                bool _checked = cbListFC.GetItemChecked(0);
                Enumerable.Range(1, cbListFC.Items.Count - 1).ToList().ForEach(x => cbListFC.SetItemChecked(x, _checked));
            }
            else
            {
                // Otherwise "All" is checked only when every FC item is checked. Example: with 12
                // FCs all checked, unchecking one also unchecks "All".
                bool res = Enumerable.Range(1, cbListFC.Items.Count - 1).ToList().All(x => cbListFC.GetItemChecked(x));
                cbListFC.SetItemChecked(0, res);
            }

            cbListFC.SelectedValueChanged += cbListFC_SelectedValueChanged;
            UpdateView();
        }
        
        private void actSearch_Execute(object sender, EventArgs e)
        {
            FindNode();
        }

        private void actSearch_Update(object sender, EventArgs e)
        {
            tstSearch.Enabled =  actSearch.Enabled = HasIED;
        }

        public Image GetImageByType(Node61850Type type)
        {
            return imageList.Images[ImageIndexes.ImageOptionalIndexes[type]];
        }

        /// <summary>
        /// Records a change through ExecuteCommand with an empty action, then refreshes all views;
        /// the editor pages and property grids call it after each edit.
        /// </summary>
        public void Snapshot()
        {
            ExecuteCommand(Resources.CidModelEditorForm_CommandName_ChangingIEC61850, () =>
           {
           });
            UpdateView();
           
        }

        private void pgAttributes_PropertyValueChanged(object sender, EventArgs e)
        {
            Snapshot();
        }

        /// <summary>
        /// A press on empty space resets _mouseButton. A press on a node selects it first, which
        /// runs AfterSelect and sets CurrentNode, so the context menu and drag work on the clicked
        /// node. Only the left button goes on to a double-click or a drag.
        /// </summary>
        private void tvNodes_MouseDown(object sender, MouseEventArgs e)
        {
            var node = tvNodes.GetNodeAt(e.X, e.Y);
            if (node == null)
            {
                _mouseButton = MouseButtons.None;
                return;
            }
            else
            {
                tvNodes.SelectedNode = node;
                _mouseButton = e.Button;

                if (_mouseButton != MouseButtons.Left)
                    return;

                // The double-click path is run from here, with null arguments, because a
                // mouse-down that starts a drag would otherwise swallow the click sequence.
                if (e.Clicks == 2)
                {
                    tvNodes_NodeMouseDoubleClick(null, null);
                }
                else
                {
                    BaseElement61850 unit = CurrentNode;
                    var allowedTypes = new List<Node61850Type>()
                    {
                        Node61850Type.Private, Node61850Type.SDI, Node61850Type.DA, Node61850Type.DO, Node61850Type.SDA, Node61850Type.SDO, Node61850Type.BDA
                    };
                    // Drag starts only for these types; tvNodes_DragOver then accepts only DO and
                    // SDO for reordering.
                    if (unit == null || !allowedTypes.Contains(unit.Node61850Type))
                        return;
                    tvNodes.DoDragDrop(new DragDropObject(unit), DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Opens or selects the editor tab for CurrentNode; wired to both trees.
        /// </summary>
        private void tvNodes_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            RebuildControls();
            if (CurrentNode == null)
                return;
            var page = tcEditorControls.TabPages.OfType<Node61850TabPage>().FirstOrDefault(x => x.Node == CurrentNode);
            if (page != null)
                tcEditorControls.SelectedTab = page;
        }

        /// <summary>
        /// Visibility, not enabled state, follows whether any tab is open.
        /// </summary>
        private void actCloseTab_Update(object sender, EventArgs e)
        {
            actCloseTab.Visible = tcEditorControls.TabCount > 0;
        }

        private void actCloseTab_Execute(object sender, EventArgs e)
        {
            TabPage selected = tcEditorControls.SelectedTab;
            if (selected != null)
                tcEditorControls.TabPages.Remove(selected);
        }

        /// <summary>
        /// Rebuilds _skippedTypes as the unchecked items of cbSkippedNodes and refreshes, so a
        /// checked type is shown in the tree.
        /// </summary>
        private void cbSkippedNodes_SelectedValueChanged(object sender, EventArgs e)
        {
            _skippedTypes.Clear();
            _skippedTypes.AddRange(cbSkippedNodes.Items.Cast<Node61850Type>().Except(cbSkippedNodes.CheckedItems.Cast<Node61850Type>()));
            UpdateView();
        }

        /// <summary>
        /// Selecting a tab selects that tab's node in tvNodes, keeping the tree in step with the
        /// editor.
        /// </summary>
        private void tcEditorControls_SelectedIndexChanged(object sender, EventArgs e)
        {
            Node61850TabPage page = tcEditorControls.SelectedTab as Node61850TabPage;
            if (page == null)
                return;
            BaseElement61850 node = page.Node;
            TreeNodeHelper.SelectNodeByTag(tvNodes, node);
        }

        /// <summary>
        /// Collects one error row for each parameter of each element under DevContainer whose
        /// Verify returns a non-empty message, binds the rows to the grid, and shows an error or an
        /// all-clear message. Every row uses the first icon and MessageTypes.Error.
        /// </summary>
        private void VerifyTree()
        {
            if (DevContainer != null)
            {
                var allNodeUnits = DevContainer.GetAllSubElements().ToList();
                _messageDSource = allNodeUnits.SelectMany(x => x.Parameters.Where(p => p.Verify() != "").Select(p =>
                    new DsItem() { Type = MessageTypes.Error, Message = string.Format(Resources.CidModelEditorForm_Message_IncorrectParameterValue, p.Name, x.Path, p.Verify()), Node = x, Image = iconList.Images[0] })).ToList();
                dgvMessages.DataSource = _messageDSource;
            }

            if (_messageDSource != null && _messageDSource.Any())
                Common.Common.ShowError(Resources.CidModelEditorForm_ErrorsInDataModel);
            else
                Common.Common.ShowInfo(Resources.CidModelEditorForm_NoErrorsFound);
        }

        /// <summary>
        /// The header row arrives as -1 and is ignored; other rows select their element in the
        /// tree.
        /// </summary>
        private void dgvMessages_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _messageDSource.Count) return;
            BaseElement61850 node = _messageDSource[e.RowIndex].Node;
            TreeNodeHelper.SelectNodeByTag(tvNodes, node);
        }

        private void tsbVerify_Click(object sender, EventArgs e)
        {
            VerifyTree();
        }

        /// <summary>
        /// Called by the dataset editor with the clicked element as sender; selects that element's
        /// tree node.
        /// </summary>
        private void NodeClicked(object sender, EventArgs e)
        {
            TreeNodeHelper.SelectNodeByTag(tvNodes, sender as BaseElement61850);
        }

        /// <summary>
        /// After the user confirms, every editor tab is closed and disposed before the model is
        /// refilled, so no page keeps a node from the old model; Snapshot then rebuilds the views.
        /// </summary>
        private void actionFillModel_Execute_1(object sender, EventArgs e)
        {
            if (Common.Common.ShowInfoYesNoWarning(Resources.CidModelEditorForm_DataModelWilBeLost) != DialogResult.Yes) return;
            tcEditorControls.TabPages.OfType<Node61850TabPage>().ToList().ForEach(x => { tcEditorControls.TabPages.Remove(x); x.Dispose(); });
            CZGConfig.FillIEC61850Model();
            Snapshot();
        }

        /// <summary>
        /// Accepts only DO or SDO nodes dropped onto another node of the same type with the same
        /// parent. It computes the slot in DropIndex and draws the insertion line; a refused drop
        /// gets effect None and DropIndex -1.
        /// </summary>
        private void tvNodes_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            DragDropObject ddo = e.Data.GetData(typeof(DragDropObject)) as DragDropObject;
            if (ddo == null || ddo.Node == null || (ddo.Node.Node61850Type != Node61850Type.SDO && ddo.Node.Node61850Type != Node61850Type.DO))
            {
                DropIndex = -1;
                return;
            }
            Point pt = tvNodes.PointToClient(new Point(e.X, e.Y));
            TreeNode node = tvNodes.GetNodeAt(pt);
            if (node == null)
            {
                DropIndex = -1;
                return;
            }
            BaseElement61850 targetUnit = node.Tag as BaseElement61850;
            if (targetUnit == null || targetUnit == ddo.Node || targetUnit.Node61850Type != ddo.Node.Node61850Type || targetUnit.Parent != ddo.Node.Parent)
            {
                DropIndex = -1;
                return;
            }
            // The upper half of the target row means insert before it, the lower half means insert
            // after it.
            TopHalf = pt.Y - node.Bounds.Top < (node.Bounds.Height / 2);
            // Positions count only siblings of the same runtime type as the dragged node.
            var list = ddo.Node.Parent.SubElements.Where(x => x.GetType() == ddo.Node.GetType()).ToList();
            int destIndex = list.IndexOf(targetUnit) + (TopHalf ? 0 : 1);
            int srcIndex = list.IndexOf(ddo.Node);
            // Removing the source shifts later slots down by one. Example: source at 1, target at
            // 3, lower half gives dest 4 and DropIndex 3; target at 2, upper half gives dest 2,
            // DropIndex 1, equal to the source, so no move is offered.
            DropIndex = destIndex - ((destIndex > srcIndex) ? 1 : 0);
            if (DropIndex == srcIndex)
            {
                DropIndex = -1;
                return;
            }
            using (Graphics g = tvNodes.CreateGraphics())
            {
                int y = TopHalf ? node.Bounds.Top : node.Bounds.Bottom;
                // Draws a 2-pixel highlight line at the top or bottom edge of the target row,
                // starting left of the node icon by its width plus 8 pixels.
                g.DrawLine(new Pen(SystemColors.Highlight, 2), new Point(node.Bounds.Left -
                                                                         tvNodes.ImageList.Images[node.ImageIndex].Width -
                                                                         8, y), new Point(node.Bounds.Right, y));
                if (e.Data.GetData(typeof(DragDropObject)) is DragDropObject) e.Effect = DragDropEffects.Move;
                // Remembers the line area so the DropIndex and TopHalf setters can invalidate it
                // when the slot changes.
                LineBounds =
                    new Rectangle(
                        node.Bounds.Left - tvNodes.ImageList.Images[node.ImageIndex].Width - 8, y - 1,
                        node.Bounds.Width + tvNodes.ImageList.Images[node.ImageIndex].Width + 8, 2);
            }
        }

        /// <summary>
        /// The setter repaints the previous line area only when the value changes, which erases the
        /// old insertion line before a new one is drawn.
        /// </summary>
        private int DropIndex
        {
            get { return _dropIndex; }
            set
            {
                if (_dropIndex == value)
                    return;
                _dropIndex = value;
                tvNodes.Invalidate(LineBounds);
                tvNodes.Update();
            }
        }
        /// <summary>
        /// Same repaint-on-change rule as DropIndex, for switching between the upper and lower half
        /// of a row.
        /// </summary>
        private bool TopHalf
        {
            get { return _topHalf; }
            set
            {
                if (_topHalf == value)
                    return;
                _topHalf = value;
                tvNodes.Invalidate(LineBounds);
                tvNodes.Update();
            }
        }
        private Rectangle LineBounds { get; set; }

        /// <summary>
        /// Moves the dragged node only when DragOver left a valid DropIndex; the index passed to
        /// MoveElementTo is DropIndex + 1. Snapshot then records the change and refreshes.
        /// </summary>
        private void tvNodes_DragDrop(object sender, DragEventArgs e)
        {
            var ddo = e.Data.GetData(typeof(DragDropObject)) as DragDropObject;
            if (ddo == null || ddo.Node == null || DropIndex == -1) return;
            ddo.Node.Parent.MoveElementTo(ddo.Node, DropIndex + 1); 
            Snapshot();
        }

        /// <summary>
        /// Enter in the search box runs the same search as the search button.
        /// </summary>
        private void tstSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                FindNode();
        }

        /// <summary>
        /// Asks for a file, then an IED name in it, and aborts if either is empty; the import runs
        /// inside ExecuteCommand.
        /// </summary>
        private void tsbImport_Click(object sender, EventArgs e)
        {
            string filePath = GetFilePath();
            if (string.IsNullOrEmpty(filePath))
                return;
            string iedName = GetSelectedIedName(filePath);
            if (string.IsNullOrEmpty(iedName))
                return;
            ExecuteCommand(Resources.ImportIEDInfo, () => ImportIedFromFile(filePath, iedName));
        }

        /// <summary>
        /// Shows a status dialog on its own thread while the trimmed temp copy is loaded into a new
        /// IEDContainer that replaces the current one. Failures are logged and reported without
        /// being rethrown; the finally block closes the dialog, stops its thread and deletes the
        /// temp file in every case.
        /// </summary>
        private void ImportIedFromFile(string filePath, string iedName)
        {
            string tempFile = string.Empty;
            var statusForm = new Melrevio.ARMLib.StatusFormManager.StatusFormManager((Melrevio.ARMLib.Terminals.BaseTerminal)null);
            // The UI culture is copied to the status thread so the dialog shows text in the same
            // language as the form.
            var statusThread = new System.Threading.Thread(() => statusForm.CreateShowDialogForm(Resources.ImportIEDInfo))
            {
                CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture
            };
            try
            {
                tempFile = CreateTempFileWithSelectedIed(filePath, iedName);
                statusThread.Start();
                CZGConfig.IEDContainer = new IEDContainer(CZGConfig, tempFile, false);
                // Puts the chosen IED first, since the IED property edits only the first one.
                MoveSelectedIed(iedName);
                // Tabs bound to nodes of the replaced container are all dropped before the
                // refresh.
                tcEditorControls.TabPages.Clear();
                UpdateView();
            }
            catch (Exception ex)
            {
                LogErrorAndNotifyUserWithoutException(Resources.ImportIEDError, ex);
            }
            finally
            {
                statusForm.CloseForm();
                statusThread.Abort();
                CleanupTempFile(tempFile);
            }
        }

        /// <summary>
        /// Nothing to do when the IED is missing, alone, or already first. Otherwise it is moved to
        /// the slot of the first IED in SubElements. Example: [Header, Communication, A, B] with B
        /// chosen gives index 2, and then [Header, Communication, B, A].
        /// </summary>
        private void MoveSelectedIed(string iedName)
        {
            IED selected = DevContainer.IEDs.FirstOrDefault(ied => ied.Name == iedName);
            if (selected == null || DevContainer.IEDs.Count <= 1 || DevContainer.IEDs.IndexOf(selected) == 0)
                return;
            int index = DevContainer.SubElements.IndexOf(DevContainer.SubElements.OfType<IED>().First());
            DevContainer.SubElements.Remove(selected);
            DevContainer.SubElements.Insert(index, selected);
        }

        /// <summary>
        /// Returns the IED chosen in CidModelImportForm, or an empty string when the form is
        /// already disposed, cancelled or returns no name.
        /// </summary>
        private static string GetSelectedIedName(string filePath)
        {
            using (CidModelImportForm sel = new CidModelImportForm(filePath))
            {
                if (sel.IsDisposed || sel.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(sel.SelectedIedName))
                    return string.Empty;
                return sel.SelectedIedName;
            }
        }

        private string GetFilePath()
        {
            using (OpenFileDialog ofd = new OpenFileDialog
            {
                Multiselect = false,
                Filter = Resources.ImportIED
            })
            {
                return ofd.ShowDialog(this) == DialogResult.OK ? ofd.FileName : string.Empty;
            }
        }

        /// <summary>
        /// Copies the source into a new directory named with a GUID, so repeated imports never
        /// collide, then keeps only the chosen IED. IED elements whose name differs and ConnectedAP
        /// elements whose iedName differs are removed, and the copy is overwritten. Elements
        /// lacking the attribute read as null and are removed too.
        /// </summary>
        private static string CreateTempFileWithSelectedIed(string sourcePath, string selectedIedName)
        {
            string tempDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "IED_Import_" + Guid.NewGuid());
            System.IO.Directory.CreateDirectory(tempDir);
            string tempFile = System.IO.Path.Combine(tempDir, System.IO.Path.GetFileName(sourcePath));
            System.IO.File.Copy(sourcePath, tempFile);
            XDocument document;
            // DTD processing is ignored and no resolver is set, so the reader fetches no external
            // resources while loading.
            var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore, XmlResolver = null };
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(tempFile, settings))
                document = XDocument.Load(reader);
            // ToList is taken before removing, so elements are not removed from the sequence still
            // being enumerated.
            document.Descendants(Melrevio.CZGLib.Features.SclNamespace + "IED")
                .Where(x => (string)x.Attribute("name") != selectedIedName).ToList()
                .ForEach(ied => ied.Remove());
            document.Descendants(Melrevio.CZGLib.Features.SclNamespace + "ConnectedAP")
                .Where(ap => (string)ap.Attribute("iedName") != selectedIedName).ToList()
                .ForEach(ap => ap.Remove());
            document.Save(tempFile);
            return tempFile;
        }

        /// <summary>
        /// An empty path, from a failure before the copy was made, or a missing file means nothing
        /// to remove. Otherwise the file and then its directory are deleted; Directory.Delete
        /// without recursion needs the directory to be empty.
        /// </summary>
        private static void CleanupTempFile(string tempFile)
        {
            if (string.IsNullOrEmpty(tempFile) || !System.IO.File.Exists(tempFile))
                return;
            System.IO.File.Delete(tempFile);
            string tempDir = System.IO.Path.GetDirectoryName(tempFile);
            if (tempDir != null && System.IO.Directory.Exists(tempDir))
                System.IO.Directory.Delete(tempDir);
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        private SplitContainer scMain;
        private ContextMenuStrip cmTree;
        private ImageList imageList;
        private ToolStripMenuItem tsmAdd;
        private ToolStripMenuItem tsmDelete;
        private ToolStrip tsMenu;
        private Panel panel1;
        private PropGrid pgNode;
        private SplitContainer splitContainer1;
        private ActionList actList;
        private Action actAddIED;
        private Action actExport;
        private ToolStripButton toolStripButton2;
        private Action actExpand;
        private Action actCollapse;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private CheckedListBox cbListFC;
        private SplitContainer splitContainer2;
        private PropGrid pgAttributes;
        private Action actSearch;
        private ToolStripTextBox tstSearch;
        private ToolStripButton toolStripButton5;
        private SplitContainer splitContainer3;
        private Panel panelCtrls;
        private Action actCloseTab;
        private Panel pnMiddle;
        private TabControl tcEditorControls;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton1;
        private SplitContainer splitContainer4;
        private CheckedListBox cbSkippedNodes;
        /// <summary>
        /// Holds the Header, Communication and IED roots in that fixed order; UpdateDataModelTree
        /// syncs them by index.
        /// </summary>
        private Melrevio.Common.AntiFlickerControls.TreeViewNF tvNodes;
        private TreeView tvGoose;
        private Panel panel3;
        private SplitContainer splitContainer5;
        private Controls.CollapsablePanel collapsablePanel1;
        private Splitter splitter1;
        private Panel panel2;
        private DataGridView dgvMessages;
        private DataGridViewImageColumn clmnIcon;
        private DataGridViewTextBoxColumn clmnDesc;
        private ImageList iconList;
        private ToolStripButton tsbVerify;
        private ToolStripButton tsbFillModel;
        private Action actionFillModel;
        private Panel panel4;
        private Panel panel5;
        private Label label1;
        private ToolStripButton tsbImport;

        /// <summary>
        /// Disposes the designer component container, which owns the context menu, image lists and
        /// action list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires events. tvGoose shares the AfterSelect and double-click
        /// handlers with tvNodes, the action list drives the toolbar buttons, and the property-grid
        /// panel of splitContainer1 starts collapsed.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CidModelEditorForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            scMain = new SplitContainer();
            panel3 = new Panel();
            splitContainer3 = new SplitContainer();
            splitContainer5 = new SplitContainer();
            tvNodes = new Melrevio.Common.AntiFlickerControls.TreeViewNF();
            cmTree = new ContextMenuStrip(components);
            tsmAdd = new ToolStripMenuItem();
            tsmDelete = new ToolStripMenuItem();
            imageList = new ImageList(components);
            tvGoose = new TreeView();
            splitContainer4 = new SplitContainer();
            cbListFC = new CheckedListBox();
            cbSkippedNodes = new CheckedListBox();
            tsMenu = new ToolStrip();
            toolStripButton2 = new ToolStripButton();
            toolStripButton4 = new ToolStripButton();
            toolStripButton3 = new ToolStripButton();
            tstSearch = new ToolStripTextBox();
            toolStripButton5 = new ToolStripButton();
            tsbVerify = new ToolStripButton();
            tsbFillModel = new ToolStripButton();
            tsbImport = new ToolStripButton();
            splitContainer1 = new SplitContainer();
            panelCtrls = new Panel();
            splitter1 = new Splitter();
            pnMiddle = new Panel();
            tcEditorControls = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            collapsablePanel1 = new Controls.CollapsablePanel();
            panel2 = new Panel();
            dgvMessages = new DataGridView();
            clmnIcon = new DataGridViewImageColumn();
            clmnDesc = new DataGridViewTextBoxColumn();
            toolStrip2 = new ToolStrip();
            toolStripButton1 = new ToolStripButton();
            splitContainer2 = new SplitContainer();
            pgNode = new PropGrid();
            pgAttributes = new PropGrid();
            panel1 = new Panel();
            actList = new ActionList(components);
            actExport = new Action();
            actExpand = new Action();
            actCollapse = new Action();
            actSearch = new Action();
            actionFillModel = new Action();
            actCloseTab = new Action();
            actAddIED = new Action();
            iconList = new ImageList(components);
            panel4 = new Panel();
            label1 = new Label();
            panel5 = new Panel();
            ((ISupportInitialize)(scMain)).BeginInit();
            scMain.Panel1.SuspendLayout();
            scMain.Panel2.SuspendLayout();
            scMain.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)(splitContainer3)).BeginInit();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            ((ISupportInitialize)(splitContainer5)).BeginInit();
            splitContainer5.Panel1.SuspendLayout();
            splitContainer5.Panel2.SuspendLayout();
            splitContainer5.SuspendLayout();
            cmTree.SuspendLayout();
            ((ISupportInitialize)(splitContainer4)).BeginInit();
            splitContainer4.Panel1.SuspendLayout();
            splitContainer4.Panel2.SuspendLayout();
            splitContainer4.SuspendLayout();
            tsMenu.SuspendLayout();
            ((ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panelCtrls.SuspendLayout();
            pnMiddle.SuspendLayout();
            tcEditorControls.SuspendLayout();
            collapsablePanel1.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)(dgvMessages)).BeginInit();
            toolStrip2.SuspendLayout();
            ((ISupportInitialize)(splitContainer2)).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)(actList)).BeginInit();
            panel4.SuspendLayout();
            SuspendLayout();
            // 
            // scMain
            // 
            resources.ApplyResources(scMain, "scMain");
            scMain.Name = "scMain";
            scMain.Panel1.Controls.Add(panel3);
            scMain.Panel1.Controls.Add(tsMenu);
            scMain.Panel2.Controls.Add(splitContainer1);
            // 
            // panel3
            // 
            panel3.Controls.Add(splitContainer3);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            // 
            // splitContainer3
            // 
            resources.ApplyResources(splitContainer3, "splitContainer3");
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Panel1.Controls.Add(splitContainer5);
            splitContainer3.Panel2.Controls.Add(splitContainer4);
            // 
            // splitContainer5
            // 
            resources.ApplyResources(splitContainer5, "splitContainer5");
            splitContainer5.Name = "splitContainer5";
            splitContainer5.Panel1.Controls.Add(tvNodes);
            splitContainer5.Panel2.Controls.Add(tvGoose);
            // 
            // tvNodes
            // 
            tvNodes.AllowDrop = true;
            tvNodes.ContextMenuStrip = cmTree;
            resources.ApplyResources(tvNodes, "tvNodes");
            tvNodes.ImageList = imageList;
            tvNodes.Name = "tvNodes";
            tvNodes.ShowNodeToolTips = true;
            tvNodes.AfterSelect += tvNodes_AfterSelect;
            tvNodes.NodeMouseDoubleClick += tvNodes_NodeMouseDoubleClick;
            tvNodes.DragDrop += tvNodes_DragDrop;
            tvNodes.DragOver += tvNodes_DragOver;
            tvNodes.MouseDown += tvNodes_MouseDown;
            // 
            // cmTree
            // 
            cmTree.Items.AddRange(new ToolStripItem[] { tsmAdd, tsmDelete });
            cmTree.Name = "cmTree";
            resources.ApplyResources(cmTree, "cmTree");
            cmTree.Opening += cmTree_Opening;
            // 
            // tsmAdd
            // 
            tsmAdd.Name = "tsmAdd";
            resources.ApplyResources(tsmAdd, "tsmAdd");
            // 
            // tsmDelete
            // 
            tsmDelete.Name = "tsmDelete";
            resources.ApplyResources(tsmDelete, "tsmDelete");
            tsmDelete.Click += tsmDelete_Click;
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "router.png");
            imageList.Images.SetKeyName(1, "IED2.png");
            imageList.Images.SetKeyName(2, "AP2.png");
            imageList.Images.SetKeyName(3, "Server.png");
            imageList.Images.SetKeyName(4, "LD2.png");
            imageList.Images.SetKeyName(5, "LN2.png");
            imageList.Images.SetKeyName(6, "DO2.png");
            imageList.Images.SetKeyName(7, "DA2.png");
            imageList.Images.SetKeyName(8, "DS.png");
            imageList.Images.SetKeyName(9, "GSEOut.png");
            imageList.Images.SetKeyName(10, "RC.png");
            imageList.Images.SetKeyName(11, "SDI.png");
            imageList.Images.SetKeyName(12, "SV.png");
            imageList.Images.SetKeyName(13, "DO3.png");
            imageList.Images.SetKeyName(14, "SC.png");
            imageList.Images.SetKeyName(15, "association.png");
            imageList.Images.SetKeyName(16, "LC.png");
            imageList.Images.SetKeyName(17, "graph_claw.ico");
            imageList.Images.SetKeyName(18, "Header.png");
            imageList.Images.SetKeyName(19, "signal.png");
            imageList.Images.SetKeyName(20, "autentification.png");
            imageList.Images.SetKeyName(21, "networking.png");
            imageList.Images.SetKeyName(22, "service.png");
            imageList.Images.SetKeyName(23, "DA_Linked.png");
            imageList.Images.SetKeyName(24, "SDI_Linked.png");
            imageList.Images.SetKeyName(25, "Cl.png");
            // 
            // tvGoose
            // 
            resources.ApplyResources(tvGoose, "tvGoose");
            tvGoose.ImageList = imageList;
            tvGoose.Name = "tvGoose";
            tvGoose.AfterSelect += tvNodes_AfterSelect;
            tvGoose.NodeMouseDoubleClick += tvNodes_NodeMouseDoubleClick;
            // 
            // splitContainer4
            // 
            resources.ApplyResources(splitContainer4, "splitContainer4");
            splitContainer4.Name = "splitContainer4";
            splitContainer4.Panel1.Controls.Add(cbListFC);
            splitContainer4.Panel2.Controls.Add(cbSkippedNodes);
            // 
            // cbListFC
            // 
            cbListFC.CheckOnClick = true;
            resources.ApplyResources(cbListFC, "cbListFC");
            cbListFC.FormattingEnabled = true;
            cbListFC.MultiColumn = true;
            cbListFC.Name = "cbListFC";
            cbListFC.SelectedValueChanged += cbListFC_SelectedValueChanged;
            // 
            // cbSkippedNodes
            // 
            cbSkippedNodes.CheckOnClick = true;
            resources.ApplyResources(cbSkippedNodes, "cbSkippedNodes");
            cbSkippedNodes.FormattingEnabled = true;
            cbSkippedNodes.Name = "cbSkippedNodes";
            cbSkippedNodes.SelectedValueChanged += cbSkippedNodes_SelectedValueChanged;
            // 
            // tsMenu
            // 
            tsMenu.Items.AddRange(new ToolStripItem[] { tsbImport, toolStripButton2, toolStripButton4, toolStripButton3, tstSearch, toolStripButton5, tsbVerify, tsbFillModel });
            resources.ApplyResources(tsMenu, "tsMenu");
            tsMenu.Name = "tsMenu";
            // 
            // toolStripButton2
            // 
            actList.SetAction(toolStripButton2, actExport);
            toolStripButton2.Alignment = ToolStripItemAlignment.Right;
            toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButton2, "toolStripButton2");
            toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton4
            // 
            actList.SetAction(toolStripButton4, actExpand);
            toolStripButton4.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButton4, "toolStripButton4");
            toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripButton3
            // 
            actList.SetAction(toolStripButton3, actCollapse);
            toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButton3, "toolStripButton3");
            toolStripButton3.Name = "toolStripButton3";
            // 
            // tstSearch
            // 
            tstSearch.BackColor = Color.FromArgb(255, 192, 255);
            tstSearch.Name = "tstSearch";
            resources.ApplyResources(tstSearch, "tstSearch");
            tstSearch.KeyDown += tstSearch_KeyDown;
            // 
            // toolStripButton5
            // 
            actList.SetAction(toolStripButton5, actSearch);
            toolStripButton5.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButton5, "toolStripButton5");
            toolStripButton5.Name = "toolStripButton5";
            // 
            // tsbVerify
            // 
            tsbVerify.Alignment = ToolStripItemAlignment.Right;
            tsbVerify.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(tsbVerify, "tsbVerify");
            tsbVerify.Name = "tsbVerify";
            tsbVerify.Click += tsbVerify_Click;
            // 
            // tsbFillModel
            // 
            actList.SetAction(tsbFillModel, actionFillModel);
            tsbFillModel.Alignment = ToolStripItemAlignment.Right;
            tsbFillModel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFillModel.Image = Resources.refresh;
            tsbFillModel.Name = "tsbFillModel";
            resources.ApplyResources(tsbFillModel, "tsbFillModel");
            // 
            // tsbImport
            // 
            tsbImport.Alignment = ToolStripItemAlignment.Right;
            tsbImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbImport.Image = Resources.Import_2;
            resources.ApplyResources(tsbImport, "tsbImport");
            tsbImport.Name = "tsbImport";
            tsbImport.Click += tsbImport_Click;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(panelCtrls);
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Panel2Collapsed = true;
            // 
            // panelCtrls
            // 
            panelCtrls.Controls.Add(splitter1);
            panelCtrls.Controls.Add(pnMiddle);
            panelCtrls.Controls.Add(collapsablePanel1);
            panelCtrls.Controls.Add(toolStrip2);
            resources.ApplyResources(panelCtrls, "panelCtrls");
            panelCtrls.Name = "panelCtrls";
            // 
            // splitter1
            // 
            resources.ApplyResources(splitter1, "splitter1");
            splitter1.Name = "splitter1";
            splitter1.TabStop = false;
            // 
            // pnMiddle
            // 
            pnMiddle.Controls.Add(tcEditorControls);
            resources.ApplyResources(pnMiddle, "pnMiddle");
            pnMiddle.Name = "pnMiddle";
            // 
            // tcEditorControls
            // 
            tcEditorControls.Controls.Add(tabPage1);
            tcEditorControls.Controls.Add(tabPage2);
            resources.ApplyResources(tcEditorControls, "tcEditorControls");
            tcEditorControls.ImageList = imageList;
            tcEditorControls.Name = "tcEditorControls";
            tcEditorControls.SelectedIndex = 0;
            tcEditorControls.SelectedIndexChanged += tcEditorControls_SelectedIndexChanged;
            // 
            // tabPage1
            // 
            resources.ApplyResources(tabPage1, "tabPage1");
            tabPage1.Name = "tabPage1";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            resources.ApplyResources(tabPage2, "tabPage2");
            tabPage2.Name = "tabPage2";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // collapsablePanel1
            // 
            collapsablePanel1.CollapsableHeight = 154;
            collapsablePanel1.Collapsed = true;
            collapsablePanel1.Controls.Add(panel2);
            resources.ApplyResources(collapsablePanel1, "collapsablePanel1");
            collapsablePanel1.Name = "collapsablePanel1";
            // 
            // panel2
            // 
            panel2.Controls.Add(dgvMessages);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // dgvMessages
            // 
            dgvMessages.AllowUserToAddRows = false;
            dgvMessages.AllowUserToDeleteRows = false;
            dgvMessages.AllowUserToResizeColumns = false;
            dgvMessages.AllowUserToResizeRows = false;
            dgvMessages.BackgroundColor = SystemColors.Window;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dgvMessages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvMessages.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvMessages.Columns.AddRange(new DataGridViewColumn[] { clmnIcon, clmnDesc });
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            dgvMessages.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(dgvMessages, "dgvMessages");
            dgvMessages.Name = "dgvMessages";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            dgvMessages.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dgvMessages.RowHeadersVisible = false;
            dgvMessages.CellMouseDoubleClick += dgvMessages_CellMouseDoubleClick;
            // 
            // clmnIcon
            // 
            resources.ApplyResources(clmnIcon, "clmnIcon");
            clmnIcon.Name = "clmnIcon";
            clmnIcon.ReadOnly = true;
            // 
            // clmnDesc
            // 
            clmnDesc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(clmnDesc, "clmnDesc");
            clmnDesc.Name = "clmnDesc";
            clmnDesc.ReadOnly = true;
            // 
            // toolStrip2
            // 
            toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripButton1 });
            resources.ApplyResources(toolStrip2, "toolStrip2");
            toolStrip2.Name = "toolStrip2";
            // 
            // toolStripButton1
            // 
            actList.SetAction(toolStripButton1, actCloseTab);
            toolStripButton1.Alignment = ToolStripItemAlignment.Right;
            toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButton1, "toolStripButton1");
            toolStripButton1.Name = "toolStripButton1";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(splitContainer2, "splitContainer2");
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add(pgNode);
            splitContainer2.Panel2.Controls.Add(pgAttributes);
            // 
            // pgNode
            // 
            pgNode.CurrentElement = null;
            resources.ApplyResources(pgNode, "pgNode");
            pgNode.Name = "pgNode";
            pgNode.Properties = null;
            pgNode.PropertyValueChanged += propGrid1_PropertyValueChanged;
            // 
            // pgAttributes
            // 
            pgAttributes.CurrentElement = null;
            resources.ApplyResources(pgAttributes, "pgAttributes");
            pgAttributes.Name = "pgAttributes";
            pgAttributes.Properties = null;
            pgAttributes.PropertyValueChanged += pgAttributes_PropertyValueChanged;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(scMain);
            panel1.Name = "panel1";
            // 
            // actList
            // 
            actList.Actions.Add(actAddIED);
            actList.Actions.Add(actExport);
            actList.Actions.Add(actExpand);
            actList.Actions.Add(actCollapse);
            actList.Actions.Add(actSearch);
            actList.Actions.Add(actCloseTab);
            actList.Actions.Add(actionFillModel);
            actList.ContainerControl = this;
            // 
            // actExport
            // 
            actExport.Image = (Image)resources.GetObject("actExport.Image");
            actExport.Execute += actExport_Execute;
            actExport.Update += actExport_Update;
            // 
            // actExpand
            // 
            actExpand.Image = Resources.arrowGreen;
            actExpand.Execute += actExpand_Execute;
            actExpand.Update += actExpand_Update;
            // 
            // actCollapse
            // 
            actCollapse.Image = Resources.arrowGreen11;
            actCollapse.Execute += actCollapse_Execute;
            actCollapse.Update += actCollapse_Update;
            // 
            // actSearch
            // 
            actSearch.Image = (Image)resources.GetObject("actSearch.Image");
            actSearch.Execute += actSearch_Execute;
            actSearch.Update += actSearch_Update;
            // 
            // actionFillModel
            // 
            actionFillModel.Image = Resources.refresh;
            actionFillModel.Execute += actionFillModel_Execute_1;
            // 
            // actCloseTab
            // 
            actCloseTab.Image = (Image)resources.GetObject("actCloseTab.Image");
            actCloseTab.Execute += actCloseTab_Execute;
            actCloseTab.Update += actCloseTab_Update;
            // 
            // actAddIED
            // 
            actAddIED.Image = (Image)resources.GetObject("actAddIED.Image");
            actAddIED.Execute += actAddIED_Execute;
            actAddIED.Update += actAddIED_Update;
            // 
            // iconList
            // 
            iconList.ImageStream = (ImageListStreamer)resources.GetObject("iconList.ImageStream");
            iconList.TransparentColor = Color.Transparent;
            iconList.Images.SetKeyName(0, "error.png");
            // 
            // panel4
            // 
            panel4.Controls.Add(label1);
            panel4.Controls.Add(panel5);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.ForeColor = SystemColors.HotTrack;
            label1.Name = "label1";
            // 
            // panel5
            // 
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            // 
            // CidModelEditorForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel4);
            Controls.Add(panel1);
            KeyPreview = true;
            Name = "CidModelEditorForm";
            scMain.Panel1.ResumeLayout(false);
            scMain.Panel1.PerformLayout();
            scMain.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(scMain)).EndInit();
            scMain.ResumeLayout(false);
            panel3.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(splitContainer3)).EndInit();
            splitContainer3.ResumeLayout(false);
            splitContainer5.Panel1.ResumeLayout(false);
            splitContainer5.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(splitContainer5)).EndInit();
            splitContainer5.ResumeLayout(false);
            cmTree.ResumeLayout(false);
            splitContainer4.Panel1.ResumeLayout(false);
            splitContainer4.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(splitContainer4)).EndInit();
            splitContainer4.ResumeLayout(false);
            tsMenu.ResumeLayout(false);
            tsMenu.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            panelCtrls.ResumeLayout(false);
            panelCtrls.PerformLayout();
            pnMiddle.ResumeLayout(false);
            tcEditorControls.ResumeLayout(false);
            collapsablePanel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ((ISupportInitialize)(dgvMessages)).EndInit();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(splitContainer2)).EndInit();
            splitContainer2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ((ISupportInitialize)(actList)).EndInit();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
