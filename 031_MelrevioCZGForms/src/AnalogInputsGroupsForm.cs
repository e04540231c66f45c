/*
 * Lets the user regroup the single-phase and three-phase analog input chains of a CzgConfig2 by
 * dragging them between group nodes in a tree. Execute loads the configuration into the tree and
 * records which group each chain node sits in and at what position. It then shows the dialog. Only
 * if the dialog is confirmed and something changed does it run SaveConfig as a named command.
 * Top-level nodes are numbered groups tagged with an int index, plus one no-group node tagged -1
 * that is kept last; their children are chain nodes tagged with their CzgChain2. SaveConfig turns
 * each numbered group node holding two or more chains into a new chain group and splits the chains
 * under other nodes into groups of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CzgServices.TransactionService;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public class AnalogInputsGroupsForm : Form
    {
        public AnalogInputsGroupsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by LoadConfig and again by SaveConfig; MoveChains reads its ChainList, so it must be
        /// assigned before that runs.
        /// </summary>
        private CzgConfig2 config { get; set; }

        /// <summary>
        /// Возвращает следующий доступный индекс группы
        /// </summary>
        private int GetNextGroupIndex()
        {
            // Finds the smallest positive number not used as the Tag of any top-level node, so
            // tags 1 and 3 give 2. Every top-level Tag is cast to int, so only group nodes and the
            // -1 no-group node may sit at that level.
            return Enumerable.Range(1, int.MaxValue).FirstOrDefault(x => 
                !treeViewGroups.Nodes.OfType<TreeNode>().Select(t => (int)t.Tag).Any(i => i == x));
        }

        /// <summary>
        /// Optional; when set, commands built by ExecuteCommand go through it, otherwise they are
        /// run directly.
        /// </summary>
        public CzgCommandManager CommandManager { get; set; }

        private void ExecuteCommand(string commandName, Action doAction)
        {
            var command = new CzgCommand(commandName, doAction);
            if (CommandManager != null)
                CommandManager.Execute(command);
            else
                command.Execute();
        }

        private void LoadConfig(CzgConfigBase czgConfig)
        {
            config = (CzgConfig2)czgConfig;
            // Only three-phase and single-phase groups reach the tree, and SaveConfig walks only
            // tree nodes, so groups of other types are left as they are.
            List<CzgChainGroup> groups = config.ChainList.ChainGroups.Where(x => x.ChainType == CzgChainType2.ThreePhase || x.ChainType == CzgChainType2.SinglePhase).ToList();
            treeViewGroups.BeginUpdate();

            treeViewGroups.Nodes.Clear();

            // Holds chains whose group has exactly one chain; it is created up front but added
            // only once, after all numbered groups, so it ends up last.
            TreeNode noGroupNode = new TreeNode
            {
                Text = Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup,
                Tag = -1
            };

            foreach (var group in groups)
            {
                // Groups with one chain go under the no-group node in the next loop; groups with
                // no chains appear nowhere.
                if (group.Chains.Count <= 1) continue;
                // GetNextGroupIndex is called twice but gives the same number both times because
                // the node is added only afterwards, so Tag and caption agree.
                TreeNode groupNode = new TreeNode()
                {
                    Tag = GetNextGroupIndex(),
                    Text = Properties.Resources.AnalogInputsGroupsForm_toolStripButtonAdd_Click_Group + GetNextGroupIndex()
                };
                treeViewGroups.Nodes.Add(groupNode);
                foreach (var analogInput in group.Chains)
                {
                    TreeNode chainNode = new TreeNode()
                    {
                        Tag = analogInput,
                        Text = group.Name + " " + analogInput.Name
                    };
                    groupNode.Nodes.Add(chainNode);
                }
            }

            foreach (var group in groups.Where(chainGroup => chainGroup.Chains.Count == 1))
            {
                if (treeViewGroups.Nodes.IndexOf(noGroupNode) == -1)
                    treeViewGroups.Nodes.Add(noGroupNode);

                foreach (var analogInput in group.Chains)
                {
                    TreeNode chainNode = new TreeNode()
                    {
                        Tag = analogInput,
                        Text = group.Name + " " + analogInput.Name
                    };
                    noGroupNode.Nodes.Add(chainNode);
                }
            }

            // Adds the no-group node even when there is no single-chain group, so it is always
            // present as a drop target and as the anchor for new groups.
            if (treeViewGroups.Nodes.IndexOf(noGroupNode) == -1)
                treeViewGroups.Nodes.Add(noGroupNode);

            treeViewGroups.EndUpdate();
        }

        /// <summary>
        /// Recursively places a calculated chain, after first placing those of its operand chains
        /// that lie beyond firstIndex + funcChainCount, into consecutive positions in ChainList. It
        /// returns the updated count of operand chains placed. A chain that is not a
        /// CzgCalculatedChain2, or that has no operands, stays where it is.
        /// </summary>
        private int MoveChains(CzgChain2 chain, int firstIndex, int phaseIndex, int funcChainCount = 0, bool function = false)
        {
            var functionChain = chain as CzgCalculatedChain2;
            if (functionChain == null)
                return funcChainCount;

            if (functionChain.Function.Operands.Any())
            {
                var operands = functionChain.Function.Operands;
                operands.Each(
                    op =>
                    {
                        // Operands are matched to chains by comparing the chain's FullName with
                        // the operand value as text; unmatched operands are skipped.
                        var operandChain = config.ChainList.FirstOrDefault(chs => chs.FullName == op.Value.ToString());
                        if (operandChain != null && operandChain.GroupIndex > firstIndex + funcChainCount)
                            funcChainCount = MoveChains(operandChain, firstIndex, phaseIndex, funcChainCount, true);
                    });

                // An operand (function true) takes the next slot after those already placed, while
                // the top-level chain goes after the phase slots. With firstIndex 10 and nothing
                // moved yet, an operand goes to 11, and the chain itself with phaseIndex 2 goes to
                // 10 + 0 + 3 = 13.
                if (function)
                    funcChainCount += 1;

                var pos = firstIndex + funcChainCount + (function ? 0 : phaseIndex + 1);
                // pos is compared with GroupIndex but the chain is inserted at pos - 1, so the
                // code treats GroupIndex as one more than the list position. Removing first keeps
                // the chain from being listed twice.
                if (chain.GroupIndex != pos)
                {
                    config.ChainList.Remove(chain);
                    config.ChainList.Insert(pos - 1, chain);
                }
            }
            return funcChainCount;
        }


        /// <summary>
        /// Works on the chain objects held in the node tags, so it must run on the configuration
        /// that LoadConfig filled the tree from.
        /// </summary>
        private void SaveConfig(CzgConfigBase czgConfig)
        {
            config = (CzgConfig2)czgConfig;
            CzgChainsList2 clist = config.ChainList;
            foreach (TreeNode groupNode in treeViewGroups.Nodes.OfType<TreeNode>().ToList())
            {
                // Only numbered groups holding two or more chains become real groups; the no-group
                // node and groups left with one chain or none go to the else branch, which splits
                // chains apart.
                if ((int)groupNode.Tag != -1 && groupNode.Nodes.Count > 1)
                {
                    // The new group's type, mode, nominal, transformation and vector settings come
                    // from the current group of the node's first chain, so that chain decides them
                    // for the whole group.
                    CzgChainGroup oldGroup = (groupNode.Nodes[0]?.Tag as CzgChain2)?.ChainGroup;
                    if (oldGroup == null) continue;
                    CzgChainType2 type = oldGroup.ChainType;
                    CzgChainMode mode = oldGroup.ChainMode;
                    double nominal = oldGroup.Nominal;
                    double transf = oldGroup.Transformation;

                    var newGroup = clist.AddChainGroup(type, mode);
                    newGroup.Nominal = nominal;
                    newGroup.Transformation = transf;
                    newGroup.HarmonicForCreatingVector = oldGroup.HarmonicForCreatingVector;
                    newGroup.SampleForCreatingVector = oldGroup.SampleForCreatingVector;

                    var phaseIndex = 0;
                    List<TreeNode> signalList = groupNode.Nodes.OfType<TreeNode>().ToList();

                    // The new group is moved to the lowest group index among its chains' current
                    // groups, so it takes the place of the earliest of them.
                    int firstIndex = signalList.Select(x => x.Tag as CzgChain2).Min(x => x.ChainGroup.Index);
                    clist.MoveChainGroup(newGroup, firstIndex);

                    // lastIndex is the previous chain's GroupIndex before its move. tempFirstIndex
                    // starts as the first chain's GroupIndex and grows as MoveChains places
                    // calculated chains. A value of 0 means no chain has been handled yet.
                    int lastIndex = 0,
                        tempFirstIndex = 0;
                    foreach (var signal in signalList)
                    {
                        var chain = signal.Tag as CzgChain2;
                        if (chain == null) continue;

                        // Read before MoveChainToThisGroup, so it holds the chain's position
                        // before this move.
                        var chainIndex = chain.GroupIndex;
                        // Only the first handled chain gives its group's name to the new group.
                        if (tempFirstIndex == 0)
                            newGroup.Name = chain.ChainGroup.Name;

                        if(!(newGroup is CzgDerivedChainGroup))
                            newGroup.FrequencyGroup = chain.ChainGroup.FrequencyGroup;

                        if (string.IsNullOrEmpty(chain.Name))
                            chain.Name = chain.ChainGroup.Name;

                        newGroup.MoveChainToThisGroup(chain);
                        // Collected right after the move, while the emptied former group is still
                        // listed, and removed only after any MoveChains call.
                        var emptyGroups = clist.ChainGroups.Where(x => x.Chains.Count == 0).ToList();

                        // If a chain's old position does not come directly after the previous
                        // chain's, MoveChains pulls it and the operand chains it needs in behind
                        // the earlier chains. Positions 4 then 7 trigger this; 4 then 5 do not.
                        if (lastIndex != 0 && chainIndex != (lastIndex + 1))
                        {
                            var temp = MoveChains(chain, tempFirstIndex - 1, phaseIndex);
                            tempFirstIndex += temp;
                        }

                        foreach (var emptyGroup in emptyGroups)
                        {
                            clist.RemoveChainGroup(emptyGroup);
                        }
                        lastIndex = chainIndex;
                        if (tempFirstIndex == 0)
                            tempFirstIndex = chainIndex;
                        phaseIndex++;

                    }
                }
                else
                {
                    // Reset for each top-level node. It is set when a chain carries its group's
                    // own name, and it limits how many later chains rename their group while
                    // another group has the same name.
                    var usedNames = 0;
                    foreach (var sign in groupNode.Nodes.OfType<TreeNode>().ToList())
                    {
                        var phase = sign.Tag as CzgChain2;
                        if (phase == null) continue;

                        // Chains whose group cannot be found in the list are skipped.
                        CzgChainGroup currentgroup = clist.ChainGroups.FirstOrDefault(x => x.Chains.Contains(phase));
                        if (currentgroup == null)
                            continue;

                        // A chain named like its group gets an empty name, and usedNames becomes
                        // the number of other chains in that group.
                        if (currentgroup.Name == phase.Name)
                        {
                            usedNames = currentgroup.Chains.Count - 1;
                            phase.Name = string.Empty;
                        }

                        var groupWithName = clist.ChainGroups.FirstOrDefault(group => group.Name == currentgroup.Name && group.Index != currentgroup.Index);
                        if (groupWithName != null && usedNames > 0)
                        {
                            currentgroup.Name = phase.Name;
                            phase.Name = string.Empty;
                            usedNames--;
                        }

                        // While its group still holds other chains, the chain moves to a new group
                        // of the same type, mode and name; a chain already alone in its group
                        // stays there.
                        if (currentgroup.Chains.Count > 1)
                        {
                            var type = phase.ChainGroup.ChainType;
                            var mode = phase.ChainGroup.ChainMode;
                            var newGroup = clist.AddChainGroup(type, mode);
                            newGroup.Name = currentgroup.Name;

                            if (!(newGroup is CzgDerivedChainGroup))
                                newGroup.FrequencyGroup = phase.ChainGroup.FrequencyGroup;
                            newGroup.MoveChainToThisGroup(phase);
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Returns true only when the dialog is confirmed and the top-level nodes or the chains'
        /// groups and positions differ from the snapshot. Nodes are compared by reference. The allNodes query is evaluated again after
        /// the dialog closes.
        /// </summary>
        public bool Execute(CzgConfigBase czgConfig)
        {
            LoadConfig(czgConfig);
            // Records the top-level nodes, and each chain node's parent and index, before the
            // dialog opens; both are compared after it closes.
            var oldTreeNodes = new TreeNode[treeViewGroups.Nodes.Count];
            var allNodes= treeViewGroups.Nodes.OfType<TreeNode>();
            allNodes.ToList().CopyTo(oldTreeNodes);
            var oldChainPlaces = allNodes.SelectMany(g => g.Nodes.OfType<TreeNode>())
                .ToDictionary(n => n, n => Tuple.Create(n.Parent, n.Index));
            // Running position while All compares allNodes with oldTreeNodes; that check runs only
            // when OK was pressed and no chain changed place.
            int countGroup = 0;
            if (this.ShowDialog() == DialogResult.OK && 
                (oldChainPlaces.Any(p => p.Key.Parent != p.Value.Item1 || p.Key.Index != p.Value.Item2) ||
                 !allNodes.All(gr => gr.Equals(oldTreeNodes[countGroup++]))))
            {
                // SaveConfig is wrapped in a command named from resources, so a set CommandManager
                // receives it instead of it running directly.
                ExecuteCommand(Properties.Resources.ChainsView2_toolStripButton4_Click_GroupAnalogInputs,
                               () => SaveConfig(czgConfig));
                return true;
            }
            return false;
        }

        private void treeViewGroups_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode dragNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                // Only chain nodes are moved; group nodes are never dropped.
                if (dragNode.Level != 1) return;

                TreeNode dropNode = treeViewGroups.GetNodeAt(treeViewGroups.PointToClient(new Point(e.X, e.Y)));

                if (dropNode == null) return;
                // Dropping on a chain targets that chain's group.
                TreeNode newDropNode = dropNode.Level == 0 ? dropNode : dropNode.Parent;

                // A numbered group that already has three chains accepts no more. A chain joins a
                // numbered group only if every chain already in it has the same chain type and
                // mode. An empty group accepts any chain, and so does the no-group node.
                if (newDropNode.Nodes.Count != 3 || newDropNode.Text.Equals(Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup))
                    if (!newDropNode.Nodes.Cast<TreeNode>().Any(tn => (tn.Tag as CzgChain2)?.ChainGroup.ChainType != (dragNode.Tag as CzgChain2)?.ChainGroup.ChainType) &&
                        !newDropNode.Nodes.Cast<TreeNode>().Any(tn => (tn.Tag as CzgChain2)?.ChainGroup.ChainMode != (dragNode.Tag as CzgChain2)?.ChainGroup.ChainMode)
                        || newDropNode.Text.Equals(Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup))
                    {
                        // Removing and re-adding also happens when the target is the chain's own
                        // group, which moves the chain to the end of that group.
                        dragNode.Parent.Nodes.Remove(dragNode);
                        newDropNode.Nodes.Add(dragNode);

                        dragNode.SelectedImageIndex = dragNode.ImageIndex;
                        treeViewGroups.SelectedNode = dragNode;
                    }
            }
        }

        private void treeViewGroups_DragOver(object sender, DragEventArgs e)
        {
            // Allows a move over any node of this tree without checking the group rules; DragDrop
            // checks them.
            e.Effect = DragDropEffects.None;

            TreeNode dragNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (dragNode != null && dragNode.TreeView == this.treeViewGroups)
            {
                TreeNode dropNode =
                    this.treeViewGroups.GetNodeAt(this.treeViewGroups.PointToClient(new Point(e.X, e.Y)));

                if (dropNode != null)
                {
                    TreeNode newNode = dropNode.Level == 0 ? dropNode : dropNode.Parent;

                    e.Effect = DragDropEffects.Move;
                    // Selecting the target group highlights it and, through AfterSelect, updates
                    // the delete button.
                    treeViewGroups.SelectedNode = newNode;
                }
            }
        }

        private void treeViewGroups_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Dragging starts only for chain nodes at level 1.
            if (e.Item != null && ((TreeNode)e.Item).Level == 1)
                treeViewGroups.DoDragDrop((TreeNode)e.Item, DragDropEffects.Move);
        }

        private void treeViewGroups_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = treeViewGroups.SelectedNode;
            // Delete is enabled only for numbered group nodes, never for chains or the no-group
            // node.
            if (node.Level == 0 && !node.Text.Equals(Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup))
            {
                toolStripButtonDelete.Enabled = true;
            }
            else
            {
                toolStripButtonDelete.Enabled = false;
            }
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            // A new group is refused while any numbered group is still empty, so at most one empty
            // group exists at a time.
            var countGroup = treeViewGroups.Nodes.Cast<TreeNode>().Count(x => !x.Text.Equals(Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup) && x.Nodes.Count < 1);
            if (countGroup > 0)
                return;

            treeViewGroups.BeginUpdate();

            var noGroup = treeViewGroups.Nodes.Cast<TreeNode>().FirstOrDefault(x => x.Text.Equals(Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup));
            // The new group is inserted right before the no-group node, keeping that node last.
            int idInsert = treeViewGroups.Nodes.IndexOf(noGroup);
            TreeNode groupNode = new TreeNode()
            {
                Tag = GetNextGroupIndex(),
                Text = Properties.Resources.AnalogInputsGroupsForm_toolStripButtonAdd_Click_Group + GetNextGroupIndex()
            };
            treeViewGroups.Nodes.Insert(idInsert, groupNode);

            treeViewGroups.EndUpdate();
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            TreeNode selectednode = treeViewGroups.SelectedNode;
            var noGroup = treeViewGroups.Nodes.OfType<TreeNode>().FirstOrDefault(x => x.Text.Equals(Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup));

            treeViewGroups.BeginUpdate();
            if (selectednode.Level == 0 && !selectednode.Text.Equals(Properties.Resources.AnalogInputsGroupsForm_LoadConfig_NoGroup))
            {
                // Children are copied into a list first because each Remove changes the collection
                // being walked. They move to the no-group node, and then the empty group is
                // removed.
                foreach (TreeNode node in selectednode.Nodes.OfType<TreeNode>().ToList())
                {
                    node.Remove();
                    noGroup.Nodes.Add(node);
                }
            selectednode.Remove();
            }
            treeViewGroups.EndUpdate();
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalogInputsGroupsForm));
			this.treeViewGroups = new System.Windows.Forms.TreeView();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeViewGroups
			// 
			resources.ApplyResources(this.treeViewGroups, "treeViewGroups");
			this.treeViewGroups.AllowDrop = true;
			this.treeViewGroups.Name = "treeViewGroups";
			this.treeViewGroups.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewGroups_ItemDrag);
			this.treeViewGroups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewGroups_AfterSelect);
			this.treeViewGroups.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewGroups_DragDrop);
			this.treeViewGroups.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewGroups_DragOver);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdd,
            this.toolStripButtonDelete});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripButtonAdd
			// 
            resources.ApplyResources(this.toolStripButtonAdd, "toolStripButtonAdd");
            this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
			this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
			// 
			// toolStripButtonDelete
			// 
			resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelete.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
			this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // AnalogInputsGroupsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.treeViewGroups);
		    this.Name = "AnalogInputsGroupsForm";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TreeView treeViewGroups;
		/// <summary>
		/// Its DialogResult of OK closes the dialog and lets Execute go on to compare the tree.
		/// </summary>
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
		private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
    }
}
