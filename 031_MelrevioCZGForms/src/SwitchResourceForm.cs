/*
 * Edits the switches of a configuration and the data attached to each one. A tree on the left
 * shows every switch; under each switch are its phases, under each phase a fixed group node, and
 * under that group the vectors bound to the phase. The tree is rebuilt from the configuration
 * lists in SyncTree whenever the view updates. The node selected in the tree decides
 * CurrentSwitch, which fills the property editors on the right. A second node, m_MouseDownNode, is
 * captured on mouse down and tells the context-menu actions what to act on. Each model change is
 * wrapped in a command run through ExecuteCommand, and some commands refresh the view again after
 * they are executed or undone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Protects;
using System.Globalization;
using Brushes = System.Drawing.Brushes;
using Point = System.Drawing.Point;
using Melrevio.Common;
using Melrevio.UUtils;

namespace Melrevio.CZGForms
{
    public partial class SwitchResourceForm : CzgDocumentViewBase
    {
        /// <summary>
        /// Hides the inherited member with a public getter that returns the base value unchanged.
        /// </summary>
        public new CzgConfigBase CZGConfig { get { return base.CZGConfig; } }

        /// <summary>
        /// Indexes into imageList1, so they must match the key order set up there: 1 Empty, 2
        /// phase, 3 and 4 count off and on, 5 vector list, 6 vector. Index 0 is not used here.
        /// </summary>
        private const int
            Empty_ImgIndex = 1, Phase_ImgIndex = 2, SwitchCountOff_ImgIndex = 3, SwitchCountOn_ImgIndex = 4, VectorList_ImgIndex = 5,
            Vector_ImgIndex = 6;

        /// <summary>
        /// The tree node under the cursor at the last mouse press, or null if the press hit empty
        /// space. The context menu and the actions it triggers read this node, not the selection.
        /// </summary>
        private System.Windows.Forms.TreeNode m_MouseDownNode;
        
        public SwitchResourceForm()
        {
            InitializeComponent();

            // The designer creates every collapsible panel collapsed, so these lines start each
            // splitter disabled. The AfterCollapsed and AfterExpended handlers below keep each
            // splitter in step with its panel after that.
            splitterSwitchOffTable.Enabled = !collapsPnlSwitchOffTable.Collapsed;
            splitterSwitchOnTable.Enabled = !collapsPnlSwitchOnTable.Collapsed;
            splitterOnFactor.Enabled = !collapsablePanelOnFactor.Collapsed;
            splitterSwitchPhasesOperationDegrees.Enabled = !collapsPnlSwitchOperationDegrees.Collapsed;
        }

        #region Инициализация формы
        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            // The child editors get the form's command manager here, so their own edits can go
            // through the same command path as the form's.
            switchResCntrlOff.CzgCommandsManager = CzgCommandManager;
            switchResCntrlOn.CzgCommandsManager = CzgCommandManager;

            switchPhaseOnFactorEditor.CzgCommandsLog = CzgCommandManager;
            switchOperationDegreeEditor.CzgCommandsManager = CzgCommandManager;

            // Both tables share one handler. It forwards each cell check back to the table that
            // raised it.
            switchResCntrlOff.SwitchCellValidatingAction += SwitchResCntrlOnValidating;
            switchResCntrlOn.SwitchCellValidatingAction += SwitchResCntrlOnValidating;
            // Runs once the editors have their command manager, so the first switch pushed into
            // them can be edited right away.
            UpdateCurrentSwitchView();
        }

        protected override void OnUninitalizing()
        {
            // Detaches the command manager and the cell handler from the tables and the factor
            // editor before the base class tears down.
            switchResCntrlOff.CzgCommandsManager = null;
            switchResCntrlOn.CzgCommandsManager = null;
            switchPhaseOnFactorEditor.CzgCommandsLog = null;

            switchResCntrlOff.SwitchCellValidatingAction = null;
            switchResCntrlOn.SwitchCellValidatingAction = null;
            
            base.OnUninitalizing();
        }
        #endregion

        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();

            // The matrix events differ by configuration type. CzgConfig2 also reports removed
            // rows. Any other config type subscribes to nothing here, and the unwiring below
            // mirrors this so that each handler is removed exactly as it was added.
            if (CZGConfig is CZGConfig)
            {
                ((CZGConfig) CZGConfig).Matrix.BatchChangingComplete += MatrixChanged;
                ((CZGConfig) CZGConfig).Matrix.ImosNameChanged += MatrixChanged;
            }
            else if (CZGConfig is CzgConfig2)
            {
                ((CzgConfig2)CZGConfig).Matrix.BatchChangingComplete += MatrixChanged;
                ((CzgConfig2)CZGConfig).Matrix.ImosNameChanged += MatrixChanged;
                ((CzgConfig2)CZGConfig).Matrix.RowRemoved += MatrixChanged;
            }
        }

        protected override void OnUnwiringCzgEvents()
        {
            base.OnUnwiringCzgEvents();

            if (CZGConfig is CZGConfig)
            {
                ((CZGConfig)CZGConfig).Matrix.BatchChangingComplete -= MatrixChanged;
                ((CZGConfig)CZGConfig).Matrix.ImosNameChanged -= MatrixChanged;
            }
            else if (CZGConfig is CzgConfig2)
            {
                ((CzgConfig2)CZGConfig).Matrix.BatchChangingComplete -= MatrixChanged;
                ((CzgConfig2)CZGConfig).Matrix.ImosNameChanged -= MatrixChanged;
                ((CzgConfig2)CZGConfig).Matrix.RowRemoved -= MatrixChanged;
            }
        }

        /// <summary>
        /// Any batch change, name change or row removal in the matrix just triggers a full view
        /// refresh.
        /// </summary>
        private void MatrixChanged(object sender, CzgEventArgs e)
        {
            UpdateView();
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            // CurrentSwitch is read before the tree is synced, so the old selection is the
            // starting point for the new one.
            SyncTree(trVwSwitches, CurrentSwitch);
            switchPhaseOnFactorEditor.UpdateView();
            
            // The single-phase add button and menu item are enabled only when the configuration's
            // LzgVersion passes a >= comparison with a fixed version string.
            AddSwitchSingle.Enabled = cntxtMnuItmAddSwitch1.Enabled = CZGConfig.LzgVersion >= "4.1.0.3";
            UpdateCurrentSwitchView();
        }


        /// <summary>
        /// Refreshes the right-hand panel from CurrentSwitch. With no switch, the panel and both
        /// checkboxes are hidden. Otherwise the switch is pushed into both tables and the factor
        /// editor. The operation-degree editor and the signal-delay fields are shown only when the
        /// LZG version passes the comparisons below.
        /// </summary>
        private void UpdateCurrentSwitchView()
        {
            if (CurrentSwitch == null)
            {
                lblCurrentSwitchName.Text = Properties.Resources.SwitchResourceForm_UpdateCurrentSwitchView_Выключатель___нет_;
                chkBxResourceCount.Visible = false;
                chkBxResourceCalculatingShowing.Visible = false;
                pnlSwitchProperties.Visible = false;
            }
            else
            {
                lblCurrentSwitchName.Text = Properties.Resources.SwitchResourceForm_UpdateCurrentSwitchView_Выключатель__ + CurrentSwitch.Name;
                switchResCntrlOff.CzgSwitch = CurrentSwitch;
                switchResCntrlOn.CzgSwitch = CurrentSwitch;
                switchPhaseOnFactorEditor.CzgSwitch = CurrentSwitch;

                chkBxResourceCount.Visible = true;
                pnlSwitchProperties.Visible = true;
                // Setting Checked from code does not raise Click, so this sync cannot start a new
                // command. Only a user click on the box reaches chkBxResourceCount_Click.
                chkBxResourceCount.Checked = CurrentSwitch.On;

                if (CZGConfig.Versions[CZGLib.CZG.Version.CZGVersionType.LZG] >= "4.0.4.0")
                {
                    collapsPnlSwitchOperationDegrees.Visible = true;
                    splitterSwitchPhasesOperationDegrees.Visible = true;

                    switchOperationDegreeEditor.Switch = CurrentSwitch;
                }
                else
                {
                    collapsPnlSwitchOperationDegrees.Visible = false;
                    splitterSwitchPhasesOperationDegrees.Visible = false;
                }

                if (CZGConfig.Versions[CZGLib.CZG.Version.CZGVersionType.LZG] >= "4.0.5.1")
                {
                    chkBxResourceCalculatingShowing.Checked = CurrentSwitch.ResourceCalculatingShowing;

                    // The four delay boxes are refilled from the model. An edit that was rejected
                    // or undone therefore reappears with the stored value.
                    txtBxDT1.Text = CurrentSwitch.DT1.ToString();
                    txtBxDT2.Text = CurrentSwitch.DT2.ToString();
                    txtBxDT3.Text = CurrentSwitch.DT3.ToString();
                    txtBxDT4.Text = CurrentSwitch.DT4.ToString();
                    chkBxResourceCalculatingShowing.Visible = true;
                    collapsPnlSignalsDelays.Visible = true;
                }
                else
                {
                    chkBxResourceCalculatingShowing.Visible = false;
                    collapsPnlSignalsDelays.Visible = false;
                }

                // The factor editor is read-only in the same mode that ApplyLicensePermissions
                // checks.
                switchPhaseOnFactorEditor.ReadOnly = IsInArmOrArmLAPNU;
            }
        }

        private void SwitchResCntrlOnValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only SwitchResourceControl senders are handled; any other sender is ignored.
            var controlls = sender as SwitchResourceControl;
            if (controlls == null) return;
            controlls.CheckCell(e);
        }

        /// <summary>
        /// Climbs Parent links until the node reaches the given depth. For example, a vector node
        /// at level 3 with level 1 goes vector, group, phase and returns the phase. A level deeper
        /// than the node, or a negative level, throws.
        /// </summary>
        private static TreeNode GetParentNodeByLevel(TreeNode node, int level)
        {
            if (node == null) throw new ArgumentNullException("node");
            if (node.Level < level || level < 0) throw new ArgumentOutOfRangeException("level");

            var result = node;
            while (result.Level > level) result = result.Parent;
            return result;
        }

        /// <summary>
        /// Builds a fresh top-level node for a new switch. Its icon reflects the switch's On flag,
        /// and each phase gets its node and an empty saved-vectors group. Vector nodes are added
        /// later by SyncVectors.
        /// </summary>
        private TreeNode AddSwitchNodeToSwitchList(CZGSwitch czgSwitch)
        {
            TreeNode trNSwitch = trVwSwitches.Nodes.Add(czgSwitch.Name);
            trNSwitch.Tag = czgSwitch;
            trNSwitch.ImageIndex = czgSwitch.On ? SwitchCountOn_ImgIndex : SwitchCountOff_ImgIndex;
            trNSwitch.SelectedImageIndex = trNSwitch.ImageIndex;
            for (int phIndex = 0; phIndex < czgSwitch.PhaseCount; phIndex++)
            {
                AddSwitchPhaseNodeToSwitchList(trNSwitch, czgSwitch.GetPhase(phIndex));
            }
            return trNSwitch;
        }

        private void AddSwitchPhaseNodeToSwitchList(TreeNode trNSwitch, CZGSwitchPhase switchPhase)
        {
            TreeNode trNSwitchPhase = trNSwitch.Nodes.Add(switchPhase.Name);
            trNSwitchPhase.Tag = switchPhase;
            trNSwitchPhase.ImageIndex = Phase_ImgIndex;
            trNSwitchPhase.SelectedImageIndex = Phase_ImgIndex;
            // The group node has no Tag. SyncPhases finds it again by comparing its text with this
            // same resource string.
            TreeNode trNSavedVectors = trNSwitchPhase.Nodes.Add(Properties.Resources.SwitchResourceForm_AddSwitchPhaseNodeToSwitchList_Сохраняемые_вектора);
            trNSavedVectors.ImageIndex = VectorList_ImgIndex;
            trNSavedVectors.SelectedImageIndex = VectorList_ImgIndex;
        }


        private void SyncTree(TreeView treeView, CZGSwitch czgSwitch)
        {
            // With no switch given, the first switch in the configuration is used. The switch is
            // needed only to reach the owning lists through Owner.Owner. If the configuration has
            // no switch either, the method returns and leaves the tree as it is.
            if (czgSwitch == null)
                czgSwitch = CZGConfig.SwitchList.FirstOrDefault();
            if (treeView == null || czgSwitch == null) return;
            // BeginUpdate and EndUpdate suppress redrawing while nodes are moved, added and
            // removed.
            trVwSwitches.BeginUpdate();

            var actualSwitches = czgSwitch.Owner.Owner.SwitchList;

            var actualSwitchPhases = czgSwitch.Owner.Owner.SwitchPhaseList;
            // A snapshot of the top-level nodes before any change. SyncSwitches uses its positions
            // to detect switches that have moved.
            var oldSwitchNodes = trVwSwitches.Nodes.OfType<TreeNode>().ToList();
            var oldPosition = treeView.SelectedNode;

            SyncSwitches(treeView, actualSwitches, oldSwitchNodes, actualSwitchPhases);

            // The selection saved before the sync may have been removed. GetPositionNode chooses a
            // replacement.
            treeView.SelectedNode = GetPositionNode(treeView, oldPosition);

            trVwSwitches.EndUpdate();
        }

        /// <summary>
        /// Puts the top-level nodes in the same order as swList. It matches nodes to switches by
        /// Tag identity, renames nodes whose text differs, drops nodes whose switch is gone and
        /// then syncs each switch's phases. An empty list clears the tree.
        /// </summary>
        private static void SyncSwitches(TreeView treeView, CZGSwitchList swList, List<TreeNode> nodes, CZGSwitchPhaseList swpList)
        {
            if (swList.Any())
                foreach (CZGSwitch sw in swList)
                {
                    int swIndex = swList.IndexOf(sw);
                    TreeNode swTn = nodes.FirstOrDefault(tn => tn.Tag == sw);
                    // A new node starts without text and is not yet in the tree. Its Text is set
                    // just below.
                    if (swTn == null)
                        swTn = new TreeNode
                        {
                            ImageIndex = SwitchCountOff_ImgIndex,
                            SelectedImageIndex = SwitchCountOff_ImgIndex,
                            Tag = sw
                        };
                    if (swTn.Text != sw.Name)
                        swTn.Text = sw.Name;
                    // A node created above is not in the snapshot, so oldIndex is -1. That always
                    // differs from swIndex, so the remove and insert below are how new switch
                    // nodes get into the tree. For a switch at position 2 whose node was at 0, the
                    // node is taken out and inserted at 2.
                    int oldIndex = nodes.IndexOf(swTn);
                    if (swIndex != oldIndex)
                    {
                        treeView.InvokeControlAction(() =>
                        {
                            treeView.Nodes.Remove(swTn);
                            treeView.Nodes.Insert(swIndex, swTn);
                        });
                    }
                    // Removes top-level nodes whose Tag is no longer in the switch list. ToList
                    // makes a copy first, so the removal does not change the collection while it
                    // is being enumerated.
                    treeView.Nodes.OfType<TreeNode>().Where(tn => !swList.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => treeView.Nodes.Remove(tn)));
                    SyncPhases(treeView, sw, swTn, swpList);
                }
            else treeView.Nodes.Clear();
        }

        /// <summary>
        /// Makes sure each phase of the switch has a child node with the current name and a
        /// saved-vectors group. Then it syncs that group's vectors. Phase nodes are matched by Tag
        /// identity.
        /// </summary>
        private static void SyncPhases(TreeView treeView, CZGSwitch sw, TreeNode swTn, CZGSwitchPhaseList swpList)
        {
            foreach (CZGSwitchPhase ph in sw.Phases)
            {
                TreeNode phTn = swTn.Nodes.OfType<TreeNode>().FirstOrDefault(tn => tn.Tag == ph);
                if (phTn == null)
                {
                    phTn = new TreeNode(ph.Name)
                    {
                        ImageIndex = Phase_ImgIndex,
                        SelectedImageIndex = Phase_ImgIndex,
                        Tag = ph
                    };
                    treeView.InvokeControlAction(() => swTn.Nodes.Add(phTn));
                }
                else
                    if (phTn.Text != ph.Name)
                        phTn.Text = ph.Name;
                // Switch children whose Tag is missing from the configuration-wide phase list are
                // dropped, not ones missing only from this switch's Phases.
                swTn.Nodes.OfType<TreeNode>().Where(tn => !swpList.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => swTn.Nodes.Remove(tn)));
                // The group node carries no Tag, so it is found by its display text. Changing the
                // resource string changes what counts as an existing group.
                TreeNode svTn = phTn.Nodes.OfType<TreeNode>().FirstOrDefault(tn => tn.Text == Properties.Resources.SwitchResourceForm_AddSwitchPhaseNodeToSwitchList_Сохраняемые_вектора);
                if (svTn == null)
                {
                    svTn = new TreeNode(Properties.Resources.SwitchResourceForm_AddSwitchPhaseNodeToSwitchList_Сохраняемые_вектора)
                    {
                        ImageIndex = VectorList_ImgIndex,
                        SelectedImageIndex = VectorList_ImgIndex
                    };
                    treeView.InvokeControlAction(() => phTn.Nodes.Add(svTn));
                }
                SyncVectors(treeView, ph, svTn);
            }
        }

        /// <summary>
        /// Makes the group's children match the phase's SwitchVectors: missing vectors are added,
        /// names are refreshed and stale children are removed. With no vectors, the group is
        /// emptied directly.
        /// </summary>
        private static void SyncVectors(TreeView treeView, CZGSwitchPhase ph, TreeNode svTn)
        {
            if (ph.SwitchVectors.Any())
                foreach (ICzgProtectInputBinding vector in ph.SwitchVectors)
                {
                    TreeNode vTn = svTn.Nodes.OfType<TreeNode>().FirstOrDefault(tn => tn.Tag == vector);
                    if (vTn == null)
                    {
                        vTn = new TreeNode(vector.Name)
                        {
                            ImageIndex = Vector_ImgIndex,
                            SelectedImageIndex = Vector_ImgIndex,
                            Tag = vector
                        };
                        treeView.InvokeControlAction(() => svTn.Nodes.Add(vTn));
                    }
                    else
                        if (vTn.Text != vector.Name)
                            vTn.Text = vector.Name;
                    // Compares each child Tag against the phase's current vectors, so a vector
                    // removed by a command disappears on the next sync.
                    svTn.Nodes.OfType<TreeNode>().Where(tn => !ph.SwitchVectors.Contains(tn.Tag)).ToList().ForEach(tn => treeView.InvokeControlAction(() => svTn.Nodes.Remove(tn)));
                }
            else svTn.Nodes.Clear();
        }

        /// <summary>
        /// Picks the node to reselect after a sync. A vector node, or any node still in the tree, is kept as is. A top-level node
        /// at index 1 falls back to index 0, and any other index is looked up again at the same
        /// index among the switches. If none matches, the last switch is used, or null when the
        /// tree is empty.
        /// </summary>
        private TreeNode GetPositionNode(TreeView treeView, TreeNode current)
        {
            // The kept-node test covers both cases: a node whose Tag is a vector binding, and a
            // node that still belongs to this tree. Otherwise the lookup by index runs only over
            // top-level nodes.
            TreeNode result = (current?.Tag is ICzgProtectInputBinding || (current != null && current.TreeView == treeView)) ? current : current?.Index == 1 ? treeView.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Index == 0) : treeView.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Index == current?.Index);
            return result ?? treeView.Nodes.OfType<TreeNode>().LastOrDefault();
        }


        /// <summary>
        /// Only top-level nodes are searched, and the match is by reference to the switch object,
        /// not by name.
        /// </summary>
        private TreeNode GetSwitchTreeNode(CZGSwitch czgSwitch)
        {
            return trVwSwitches.Nodes.Cast<TreeNode>().FirstOrDefault(trN => trN.Tag == czgSwitch);
        }

        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();

            // Any one of the four generator flags unlocks adding and removing switches, the
            // context menu and resource counting.
            bool isCountSwitchResourceFunctionAvailable = IsFullGeneratorVersion || IsAllGeneratorVersion || IsFreeBCGeneratorVersion || IsFreeBCIntGeneratorVersion;

            toolStripAddRemove.Visible = isCountSwitchResourceFunctionAvailable;
            // Without the feature, the tree has no context menu at all, so none of the menu-driven
            // actions can be triggered.
            trVwSwitches.ContextMenuStrip = isCountSwitchResourceFunctionAvailable ? cntxtMnuSwitchList : null;

            chkBxResourceCalculatingShowing.Enabled = IsFreeRPAIntGeneratorVersion | isCountSwitchResourceFunctionAvailable;

            // The non-short-circuit | gives the same result as || on these bools; each flag is
            // simply evaluated.
            switchResCntrlOff.AllowUserToAddRemovePoints = switchResCntrlOn.AllowUserToAddRemovePoints = isCountSwitchResourceFunctionAvailable || IsProGeneratorVersion | IsFreeRPAIntGeneratorVersion;

            switchPhaseOnFactorEditor.ReadOnly = IsInArmOrArmLAPNU;
        }

        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }

        /// <summary>
        /// Renames through a command unless the new name equals the old one ordinally. The check is
        /// case-sensitive, so "switch1" to "Switch1" still creates a command.
        /// </summary>
        private void ChangeSwitchName(CZGSwitch czgSwitch, string newName)
        {
            if (String.CompareOrdinal(czgSwitch.Name, newName) == 0)
                return;

            ExecuteCommand(Properties.Resources.SwitchResourceForm_ChangeSwitchName_Изменение_имени_выключателя__0__на__1_,
                czgSwitch.Name, newName)
            .Action(() => czgSwitch.Name = newName);
        }

        private void AddSwitch(int numPhases)
        {
            
            // Picks the first free default name: if Switch1 and Switch2 exist, index stops at 3
            // and the new switch is Switch3.
            int index = 1;
            while (CZGConfig.SwitchList.ToList().Any(sw => sw.Name == ("Switch" + index)))
                index++;
            // The switch and its phases are built outside the command. The command only adds the
            // prepared objects to the lists.
            var newSwitch = new CZGSwitch(CZGConfig.SwitchList) { Name = "Switch" + index };
            CZGSwitchPhase[] switchPhases = new CZGSwitchPhase[numPhases];
            for (int phIndex = 0; phIndex < numPhases; phIndex++)
            {
                CZGSwitchPhase switchPhase = new CZGSwitchPhase(CZGConfig.SwitchPhaseList, newSwitch)
                {
                    Name = new string((char)((int)'A' + phIndex), 1)
                };
                // Each phase gets one zero start value per row of the new switch's off table, and
                // another per row of its on table, so the phase lists match the table sizes.
                switchPhase.SwitchStartSwitchesOff.Clear();
                for (int i = 0; i < newSwitch.SwitchTableOff.Count; i++) switchPhase.SwitchStartSwitchesOff.Add(0);
                switchPhase.SwitchStartSwitchesOn.Clear();
                for (int i = 0; i < newSwitch.SwitchTableOn.Count; i++) switchPhase.SwitchStartSwitchesOn.Add(0);
                switchPhases[phIndex] = switchPhase;
            }

            ExecuteCommand(Properties.Resources.SwitchResourceForm_AddSwitch_Добавление_выключателя)
                .Action(() =>
                {
                    CZGConfig.SwitchList.Add(newSwitch);
                    for (int phIndex = 0; phIndex < numPhases; phIndex++)
                        CZGConfig.SwitchPhaseList.Add(switchPhases[phIndex]);
                });
            // The node is built directly instead of through SyncTree, and it is selected so that
            // UpdateCurrentSwitchView shows the new switch.
            trVwSwitches.SelectedNode = AddSwitchNodeToSwitchList(newSwitch);
            UpdateCurrentSwitchView();
        }

        private void RemoveSwitch(CZGSwitch czgSwitch)
        {
            // Only the switch is removed from SwitchList here. UpdateView then re-syncs the tree,
            // and the switch's node disappears from it.
            ExecuteCommand(Properties.Resources.SwitchResourceForm_RemoveSwitch_Удаление_выключателя__0_, czgSwitch.Name)
                .Action(() => CZGConfig.SwitchList.Remove(czgSwitch));
            UpdateView();
            UpdateCurrentSwitchView();
        }

        private void RemoveVectorFromSwitchPhase(CZGSwitchPhase switchPhase, ICzgProtectInputBinding vector)
        {
            // The command text names the vector, the phase and the owning switch.
            ExecuteCommand(Properties.Resources.SwitchResourceForm_RemoveVectorFromSwitchPhase_Удаление_вектора__0__фазы__1__ключа__2_,
                vector.Name, switchPhase.Name, switchPhase.OwningSwitch.Name)
            .Action(() => switchPhase.SwitchVectors.Remove(vector));
            UpdateView();
        }

        private void EditSwitchPhaseVectors(CZGSwitchPhase switchPhase)
        {
            // The dialog edits a copy of the phase's vectors. Leaving it with Execute returning
            // false discards everything and changes nothing.
            List<ICzgProtectInputBinding> switchPhaseVectors = new List<ICzgProtectInputBinding>();
            using (VectorsChoosingForm dlg = new VectorsChoosingForm())
            {
                switchPhaseVectors.AddRange(switchPhase.SwitchVectors);
                if (!dlg.Execute(CZGConfig, switchPhaseVectors)) return;
            }

            // SequenceEqual checks order as well, so simply reordering the vectors also counts as
            // a change and creates a command.
            if (switchPhaseVectors.SequenceEqual(switchPhase.SwitchVectors))
                return; //Нет изменений 

            ExecuteCommand(Properties.Resources.SwitchResourceForm_EditSwitchPhaseVectors_Редактирование_векторов_фазы__0__выключателя__1_,
                switchPhase.Name, switchPhase.OwningSwitch.Name)
            .Action(() =>
            {
                // The phase's list is replaced in the new order: it is cleared, then refilled from
                // the edited copy.
                switchPhase.SwitchVectors.Clear();
                foreach (var vector in switchPhaseVectors)
                {
                    switchPhase.SwitchVectors.Add(vector);
                }
            });
            
            UpdateView();
        }

        /// <summary>
        /// Toggles whether the switch's resource is counted. The command runs only when the state
        /// actually differs. After it executes, the tree icon and the checkbox are updated through
        /// OnSwitchResourceCountStateChanged.
        /// </summary>
        private void ChangeCzgSwitchResourceCountState(CZGSwitch czgSwitch, bool resCountState)
        {
            if (resCountState == czgSwitch.On)
                return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SwitchResourceForm_ChangeCzgSwitchResourceCountState_Изменение_состояния_выполнения_подсчета_ресурса_выключателя__0_, czgSwitch.Name);
            var command = new CzgCommand(commandName);

            command.Action = () =>
            {
                czgSwitch.On = resCountState;
            };

            command.AfterExecute += (sender, e) => 
                OnSwitchResourceCountStateChanged(czgSwitch);

            ExecuteCommand(command);
        }

        /// <summary>
        /// Changes the flag through a command when the value differs. After execute and after undo,
        /// the panel is refreshed if the switch is still the current one, so the checkbox follows
        /// the model.
        /// </summary>
        private void ChangeResourceCalculatingShowing(CZGSwitch czgSwitch, bool value)
        {
            if (czgSwitch == null)
                return;

            if (value == czgSwitch.ResourceCalculatingShowing)
                return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SwitchResourceForm_ChangeResourceCalculatingShowing_Изменение_разрешения_отображения_подсчета_ресурса_выключателя__0_, czgSwitch.Name);
            var command = new CzgCommand(commandName);

            command.Action = () =>
            {
                czgSwitch.ResourceCalculatingShowing = value;
            };

            command.AfterExecute += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            command.AfterUndo += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Each of the four delay setters follows the same pattern: ignore a null switch or an
        /// unchanged value, store the value in a command, and refresh the panel after execute or
        /// undo while the switch is current.
        /// </summary>
        private void ChangeCzgSwitchDT1(CZGSwitch czgSwitch, int value)
        {
            if (czgSwitch == null)
                return;
            if (value == czgSwitch.DT1)
                return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SwitchResourceForm_ChangeCzgSwitchDT1_Изменение_времени_прохождения_сигнала__Выключатель_выключен__выключателя__0_, czgSwitch.Name);
            var command = new CzgCommand(commandName);

            command.Action = () =>
            {
                czgSwitch.DT1 = value;
            };

            command.AfterExecute += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            command.AfterUndo += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same command pattern as ChangeCzgSwitchDT1, applied to DT2.
        /// </summary>
        private void ChangeCzgSwitchDT2(CZGSwitch czgSwitch, int value)
        {
            if (czgSwitch == null)
                return;
            if (value == czgSwitch.DT2)
                return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SwitchResourceForm_ChangeCzgSwitchDT2_Изменение_времени_прохождения_сигнала__Выключатель_включен__выключателя__0_, czgSwitch.Name);
            var command = new CzgCommand(commandName);

            command.Action = () =>
            {
                czgSwitch.DT2 = value;
            };

            command.AfterExecute += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            command.AfterUndo += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same command pattern as ChangeCzgSwitchDT1, applied to DT3.
        /// </summary>
        private void ChangeCzgSwitchDT3(CZGSwitch czgSwitch, int value)
        {
            if (czgSwitch == null)
                return;
            if (value == czgSwitch.DT3)
                return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SwitchResourceForm_ChangeCzgSwitchDT3_Изменение_времени_прохождения_сигнала__Команда_выключения_выключатель__выключателя__0_, czgSwitch.Name);
            var command = new CzgCommand(commandName);

            command.Action = () =>
            {
                czgSwitch.DT3 = value;
            };

            command.AfterExecute += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            command.AfterUndo += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Same command pattern as ChangeCzgSwitchDT1, applied to DT4.
        /// </summary>
        private void ChangeCzgSwitchDT4(CZGSwitch czgSwitch, int value)
        {
            if (czgSwitch == null)
                return;
            if (value == czgSwitch.DT4)
                return;

            var commandName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SwitchResourceForm_ChangeCzgSwitchDT4_Изменение_времени_прохождения_сигнала__Команда_включения_выключатель__выключателя__0_, czgSwitch.Name);
            var command = new CzgCommand(commandName);

            command.Action = () =>
            {
                czgSwitch.DT4 = value;
            };

            command.AfterExecute += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            command.AfterUndo += (sender, e) =>
            {
                if (CurrentSwitch == czgSwitch)
                    UpdateCurrentSwitchView();
            };

            ExecuteCommand(command);
        }

        private void OnSwitchChanged()
        {
            UpdateCurrentSwitchView();
        }

        private void OnSwitchResourceCountStateChanged(CZGSwitch czgSwitch)
        {
            if (czgSwitch == null) return;
            // The node is looked up by reference among the top-level nodes, and its icon is
            // switched between the count-on and count-off images.
            var swNode = GetSwitchTreeNode(czgSwitch);
            swNode.ImageIndex = czgSwitch.On ? SwitchCountOn_ImgIndex : SwitchCountOff_ImgIndex;
            swNode.SelectedImageIndex = swNode.ImageIndex;
            // The checkbox belongs to the current switch only, so changes to other switches leave
            // it alone.
            if (CurrentSwitch == czgSwitch)
                chkBxResourceCount.Checked = czgSwitch.On;
        }


        private void trVwSwitches_AfterSelect(object sender, TreeViewEventArgs e)
        {
            OnSwitchChanged();
            // The remove button is enabled only when the selected node is a switch; phase, group
            // and vector nodes disable it.
            SwitchRemove.Enabled = e.Node != null && e.Node.Tag is CZGSwitch;
            // Label editing is switched on only by actNameChange, and it is switched off again as
            // soon as the selection moves.
            if (trVwSwitches.LabelEdit) trVwSwitches.LabelEdit = false;
        }

        private void trVwSwitches_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the user ends the edit without changing the text, and then there
            // is nothing to apply.
            if (e.Label == null) return;
            if (String.IsNullOrEmpty(e.Label.Trim()))
            {
                Common.Common.ShowError(Properties.Resources.SwitchResourceForm_NameMustBeNonEmpty);
                e.CancelEdit = true;
            }
            else if (trVwSwitches.Nodes.Cast<TreeNode>().Any(tn => tn.Text.Trim() == e.Label.Trim() && e.Node != tn))
            {
                Common.Common.ShowError(Properties.Resources.SwitchWithSameName);
                e.CancelEdit = true;
            }
            else
            {
                trVwSwitches.LabelEdit = false;
                // The trimmed label is written to the node before the command is built, and the
                // node's text is then passed to the rename.
                e.Node.Text = e.Label.Trim();
                if (e.Node.Tag is CZGSwitch) ChangeSwitchName((CZGSwitch)e.Node.Tag, e.Node.Text);
                UpdateCurrentSwitchView();
            }
        }

        private void cntxtMnuSwitchList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Tree depth tells what was clicked: 0 is a switch, 1 a phase, 2 the saved-vectors
            // group and 3 a vector. Delete applies to switches and vectors, vector editing to any
            // node below a switch, and count toggling to switches only.
            cntxtMnuItmChangeName.Visible = m_MouseDownNode != null && m_MouseDownNode.Tag is CZGSwitch;
            cntxtMnuItmDelete.Visible = m_MouseDownNode != null && (m_MouseDownNode.Level == 0 || m_MouseDownNode.Level == 3);
            cntxtMnuItmChangeSavedVectors.Visible = m_MouseDownNode != null && !(m_MouseDownNode.Level < 1);
            cntxtMnuItmCountSwitchResource.Visible = m_MouseDownNode != null && (m_MouseDownNode.Level == 0);
            if ((m_MouseDownNode != null) && (m_MouseDownNode.Level == 0))
            {
                // At level 0 the Tag is the switch itself, so the menu check mark mirrors its On
                // flag.
                cntxtMnuItmCountSwitchResource.Checked = ((CZGSwitch) m_MouseDownNode.Tag).On;
            }
        }

        private void trVwSwitches_MouseDown(object sender, MouseEventArgs e)
        {
            // Presses with either button select the node under the cursor first, so the context
            // menu and the selection-based actions both act on the clicked node. A press on empty
            // space clears the selection.
            trVwSwitches.Focus();
            TreeView tree = (TreeView)sender;
            m_MouseDownNode = tree.GetNodeAt(e.Location);
            tree.SelectedNode = m_MouseDownNode;
            SwitchRemove.Enabled = m_MouseDownNode != null && m_MouseDownNode.Tag is CZGSwitch;
        }

        private void cntxtMnuItmChangeSavedVectors_Click(object sender, EventArgs e)
        {
            // Any node at level 1 or deeper has a phase ancestor, and that phase's vectors are the
            // ones edited.
            if (MouseDownSwitchPhaseTreeNode == null)
                return;
            CZGSwitchPhase switchPhase = (CZGSwitchPhase) MouseDownSwitchPhaseTreeNode.Tag;
 
            EditSwitchPhaseVectors(switchPhase);
        }


        private void chkBxResourceCount_Click(object sender, EventArgs e)
        {
            if (CurrentSwitch != null)
            {
                // The new state comes from the model's On flag, not from the box's Checked value.
                ChangeCzgSwitchResourceCountState(CurrentSwitch, !CurrentSwitch.On);
            }
        }

        private void collapsPnlSwitchOffTable_AfterCollapsed(object sender, EventArgs e)
        {
            splitterSwitchOffTable.Enabled = false;
        }

        private void collapsPnlSwitchOffTable_AfterExpended(object sender, EventArgs e)
        {
            splitterSwitchOffTable.Enabled = true;
        }

        private void collapsPnlSwitchOnTable_AfterCollapsed(object sender, EventArgs e)
        {
            splitterSwitchOnTable.Enabled = false;
        }

        private void collapsPnlSwitchOnTable_AfterExpended(object sender, EventArgs e)
        {
            splitterSwitchOnTable.Enabled = true;
        }

        private void collapsablePanel1_AfterCollapsed(object sender, EventArgs e)
        {
            splitterOnFactor.Enabled = false;
        }

        private void collapsablePanel1_AfterExpended(object sender, EventArgs e)
        {
            splitterOnFactor.Enabled = true;
        }

        private void collapsPnlSwitchOperationDegrees_AfterCollapsed(object sender, EventArgs e)
        {
            splitterSwitchPhasesOperationDegrees.Enabled = false;
        }

        private void collapsPnlSwitchOperationDegrees_AfterExpended(object sender, EventArgs e)
        {
            splitterSwitchPhasesOperationDegrees.Enabled = true;
        }

        private void txtBxDTx_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace pass; any other character is replaced
            // with the null character and does not reach the text.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.KeyChar = '\0';
        }

        private void chkBxResourceCalculatingShowing_Click(object sender, EventArgs e)
        {
            // The box has already toggled itself before Click fires, so Checked holds the value
            // the user wants.
            ChangeResourceCalculatingShowing(CurrentSwitch, chkBxResourceCalculatingShowing.Checked);
        }

        private void txtBxDT1_Validated(object sender, EventArgs e)
        {
            // Validated runs only after txtBxDTx_Validating did not cancel, so the text is a valid
            // non-negative int at this point. The same holds for the other three boxes.
            ChangeCzgSwitchDT1(CurrentSwitch, int.Parse(txtBxDT1.Text));
        }

        private void txtBxDT2_Validated(object sender, EventArgs e)
        {
            ChangeCzgSwitchDT2(CurrentSwitch, int.Parse(txtBxDT2.Text));
        }

        private void txtBxDT3_Validated(object sender, EventArgs e)
        {
            ChangeCzgSwitchDT3(CurrentSwitch, int.Parse(txtBxDT3.Text));
        }

        private void txtBxDT4_Validated(object sender, EventArgs e)
        {
            ChangeCzgSwitchDT4(CurrentSwitch, int.Parse(txtBxDT4.Text));
        }

        private void txtBxDTx_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var errMsg = String.Empty;
            int value;
            TextBox txtBx = (TextBox)sender;
            // Pasted text can bypass the key filter, so the format is checked again here. Empty
            // text, "-5" and "99999999999", which is too large for an int, all fail.
            if (!int.TryParse(txtBx.Text, out value) || value < 0)
            {
                errMsg = Properties.Resources.SwitchResourceForm_txtBxDTx_Validating_Введенное_значение_имеет_неверный_формат__Введите_целое_неотрицательное_число_;
                // Cancelling keeps focus in the box and blocks Validated, so a bad value never
                // reaches the model.
                e.Cancel = true;
            }

            if (!String.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg, Application.ProductName + Properties.Resources.SwitchResourceForm_txtBxDTx_Validating___Редактирование_переключателя_,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Undo restores the box's previous text after the error message.
                txtBx.Undo();
            }
        }

        private void txtBxDT1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape discards the typed text and shows the stored DT1 again.
            if ((e.KeyCode == Keys.Escape) && (CurrentSwitch != null))
            {
                ((TextBox)sender).Text = CurrentSwitch.DT1.ToString();
            }
        }

        /// <summary>
        /// Escape restores the stored DT2 value.
        /// </summary>
        private void txtBxDT2_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (CurrentSwitch != null))
            {
                ((TextBox)sender).Text = CurrentSwitch.DT2.ToString();
            }
        }

        /// <summary>
        /// Escape restores the stored DT3 value.
        /// </summary>
        private void txtBxDT3_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (CurrentSwitch != null))
            {
                ((TextBox)sender).Text = CurrentSwitch.DT3.ToString();
            }
        }

        /// <summary>
        /// Escape restores the stored DT4 value.
        /// </summary>
        private void txtBxDT4_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (CurrentSwitch != null))
            {
                ((TextBox)sender).Text = CurrentSwitch.DT4.ToString();
            }
        }
        
        /// <summary>
        /// Derived from the tree selection rather than stored: the getter walks up to the top-level
        /// node and casts its Tag. The setter selects the top-level node tagged with the switch, or
        /// clears the selection for null or an unknown switch.
        /// </summary>
        private CZGSwitch CurrentSwitch
        {
            get
            {
                TreeNode selectTreeNode = (CurrentSwitchTreeNode);
                return selectTreeNode != null ? (CZGSwitch) selectTreeNode.Tag : null;
            }
            set
            {
                TreeNode resultTreeNode = value != null ? trVwSwitches.Nodes.Cast<TreeNode>().FirstOrDefault(item => item.Tag == value) : null;
                trVwSwitches.SelectedNode = resultTreeNode;
            }
        }

        /// <summary>
        /// Returns the level-0 ancestor of the selection, so selecting a vector still yields its
        /// switch node.
        /// </summary>
        private TreeNode CurrentSwitchTreeNode
        {
            get
            {
                if (trVwSwitches.SelectedNode == null)
                    return null;
                TreeNode selectNode = trVwSwitches.SelectedNode;
                while (selectNode.Level != 0) selectNode = selectNode.Parent;
                return selectNode;
            }
        }

        /// <summary>
        /// Returns the level-1 ancestor of the selection, or null when nothing is selected or a
        /// switch node itself is selected.
        /// </summary>
        private TreeNode CurrentSwitchPhaseTreeNode
        {
            get
            {
                if (trVwSwitches.SelectedNode == null || trVwSwitches.SelectedNode.Level < 1)
                    return null;
                TreeNode selectNode = trVwSwitches.SelectedNode;
                while (selectNode.Level != 1) selectNode = selectNode.Parent;
                return selectNode;
            }
        }

        /// <summary>
        /// Like CurrentSwitchTreeNode, but based on the node captured at the last mouse press.
        /// </summary>
        private TreeNode MouseDownSwitchTreeNode
        {
            get
            {
                if (m_MouseDownNode == null)
                    return null;
                return GetParentNodeByLevel(m_MouseDownNode, 0);
            }
        }

        private TreeNode MouseDownSwitchPhaseTreeNode
        {
            get
            {
                // A switch node has no phase ancestor, so null is returned before
                // GetParentNodeByLevel could throw.
                if (m_MouseDownNode == null || m_MouseDownNode.Level < 1)
                    return null;
                return GetParentNodeByLevel(m_MouseDownNode, 1);
            }
        }

        private void SwitchResourceForm_FontChanged(object sender, EventArgs e)
        {
            // The properties panel keeps a minimum scroll width of 320, scaled for the current
            // font. It scrolls sideways instead of squeezing the editors below that width.
            pnlSwitchProperties.AutoScrollMinSize = new Size(DpiScale.GetScaledSize(320, Font), 0);
        }

        private void actAddSwitchThree_Execute(object sender, EventArgs e)
        {
            AddSwitch(3);
            // The new switch node becomes the mouse-down node as well, so a context menu opened
            // next still targets it.
            m_MouseDownNode = trVwSwitches.SelectedNode;
        }

        private void actAddSwitchSingle_Execute(object sender, EventArgs e)
        {
            AddSwitch(1);
            m_MouseDownNode = trVwSwitches.SelectedNode;
        }

        private void actRemove_Execute(object sender, EventArgs e)
        {
            // The menu shows Delete only for level 0 or level 3 nodes, so one of these two
            // branches applies whenever it is clicked.
            if (m_MouseDownNode.Level == 0)
            {
                RemoveSwitch((CZGSwitch)m_MouseDownNode.Tag);
            }
            else if (m_MouseDownNode.Level == 3)
            {
                // A vector's parent is the saved-vectors group and that group's parent is the
                // phase, so Parent.Parent reaches the phase.
                CZGSwitchPhase switchPhase = (CZGSwitchPhase)m_MouseDownNode.Parent.Parent.Tag;
                ICzgProtectInputBinding vector = (ICzgProtectInputBinding)m_MouseDownNode.Tag;
                RemoveVectorFromSwitchPhase(switchPhase, vector);
            }
        }

        private void actSwitchRemove_Execute(object sender, EventArgs e)
        {
            // Uses the selected node rather than the mouse-down node, so the toolbar button works
            // without a right-click.
            if (trVwSwitches == null || trVwSwitches.SelectedNode == null || !(trVwSwitches.SelectedNode.Tag is CZGSwitch)) return;
            RemoveSwitch((CZGSwitch)trVwSwitches.SelectedNode.Tag);
        }

        private void actSwitchRemove_Update(object sender, EventArgs e)
        {
            // The action library calls Update to recompute the button's enabled state from the
            // selection.
            SwitchRemove.Enabled = trVwSwitches.SelectedNode?.Tag is CZGSwitch;
        }

        private void actNameChange_Execute(object sender, EventArgs e)
        {
            if (trVwSwitches.SelectedNode?.Tag is CZGSwitch)
            {
                // LabelEdit has to be on for BeginEdit to open the editor. AfterSelect and
                // AfterLabelEdit switch it off again.
                trVwSwitches.LabelEdit = true;
                trVwSwitches.SelectedNode.BeginEdit();
            }
        }

        private void actCountSwitchResource_Execute(object sender, EventArgs e)
        {
            // The count menu item is visible only at level 0, where the Tag is a switch, so the
            // cast matches the menu's visibility rule.
            CZGSwitch switch1 = (CZGSwitch)m_MouseDownNode.Tag;
            ChangeCzgSwitchResourceCountState(switch1, !switch1.On);
        }
    }
}
