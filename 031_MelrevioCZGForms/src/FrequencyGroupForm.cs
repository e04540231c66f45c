/*
 * Lets the user assign a configuration's real chains to frequency groups and mark each group's
 * base channels, using a two-level tree as the only working state. Execute calls LoadConfig to
 * rebuild the tree from the configuration, shows the dialog, and on OK calls SaveConfig, which
 * reads the tree back through AcceptFrequencyGroups, inside a CzgCommand when a CommandManager is
 * set. Each top-level node is a group whose Tag holds its name string. Each child node's Tag holds
 * its chain, and its ImageIndex records whether it is a phase base, a linear base or neither. Node
 * 0 holds chains with group number 0; it cannot be deleted and never gets base channels. Virtual
 * members cast to the CZG types, so a derived form can override them to serve other configuration
 * types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.ARM.Classes;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.TransactionService;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// The protected virtual members are the only places that cast to CZGConfig, CZGRealChain or
    /// CZGFrequencyGroup, except _czgConfig and AcceptFrequencyGroups' own body.
    /// </summary>
    public class FrequencyGroupForm : Form
    {
        /// <summary>
        /// These indices into imageList1 also serve as chain-node state, which SaveConfig reads
        /// back: 0 is no base, 1 is a phase base, 3 is a linear base, and 2 is the group icon.
        /// </summary>
        protected const int EmptyImageIndex = 0;

        protected const int BaseChainImageIndex = 1;

        protected const int FrequencyGroupImageIndex = 2;

        protected const int BaseLinearChainImageIndex = 3;

        /// <summary>
        /// Set by Execute before the dialog is shown; _czgConfig, NewFrequencyGroupMayBeAdded and
        /// FrequencyGroupForm_Shown all read it.
        /// </summary>
        protected CZGLib.CZG.CzgConfigBase m_CZGConfig;

        private ToolStrip toolStrip1;
        private ToolStripButton tlStrpBtnAddFrequencyGroup;
        protected TreeView trVwFrequencyGroup;
        private Button btnCancel;
        private Button btnOK;
        private ToolStripButton tlStrpBtnDeleteFrequencyGroup;
        private ToolStripButton tlStrpBtnBaseChannel;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tlStrpMnuItmEditName;
        private ToolStripMenuItem mnuItmBaseChain;
        private ToolStripMenuItem mnuItmMoveChainToGroup;
        private ToolStripMenuItem group1ToolStripMenuItem;
        private ToolStripMenuItem group2ToolStripMenuItem;
        private ToolStripMenuItem mnuItmAddGroup;
        private ToolStripMenuItem mnuItmDeleteGroup;
        private ToolStripMenuItem tsmnDefineOnPhase;
        private ToolStripMenuItem tsmnDefineOnLinear;
        private ToolStripDropDownButton toolStripDropDownButton;
        private ToolStripMenuItem tsMenuItemPhase;
        private ToolStripMenuItem tsMenuItemLinear;

        private IContainer components = null;

        /// <summary>
        /// Level 0 is a frequency-group node and level 1 is a chain node; the tree has no deeper
        /// levels.
        /// </summary>
        private bool IsFrequencyGroupSelected => trVwFrequencyGroup.SelectedNode != null && trVwFrequencyGroup.SelectedNode.Level == 0;

        private bool IsChainSelected => trVwFrequencyGroup.SelectedNode != null && trVwFrequencyGroup.SelectedNode.Level == 1;

        /// <summary>
        /// Null unless a chain node is selected, so callers that dereference it must test for null
        /// first.
        /// </summary>
        private TreeNode SelectedChainTreeNode => IsChainSelected ? trVwFrequencyGroup.SelectedNode : null;

        public FrequencyGroupForm()
        {
	        InitializeComponent();
        }

        /// <summary>
        /// This cast throws if m_CZGConfig is some other CzgConfigBase type.
        /// </summary>
        private CZGConfig _czgConfig => (CZGConfig)m_CZGConfig;

        /// <summary>
        /// Optional; when it is null, SaveConfig applies the changes directly with no command
        /// wrapper.
        /// </summary>
        public CzgCommandManager CommandManager { get; set; }

        /// <summary>
        /// Clears and rebuilds the whole tree, so any unsaved edits in it are lost.
        /// </summary>
        private void LoadConfig(CzgConfigBase czgConfig)
        {
            trVwFrequencyGroup.BeginUpdate();
            trVwFrequencyGroup.Nodes.Clear();

            // Copied into a list so that a node index k can be mapped to freqGroups[k - 1].
            var freqGroups = new List<ICzgChainFrequencyGroup>(GetNotNullFrequencyGroups(czgConfig));

            // Runs Count + 1 times because index 0 is the node for chains with group number 0,
            // which has no group object. With two named groups, nodes 0, 1 and 2 are built, and
            // node 2 gets the chains whose number is 2.
            for (var groupIndex = 0; groupIndex < freqGroups.Count + 1; groupIndex++)
            {
                var freqGroup = groupIndex == 0 ? null : freqGroups[groupIndex - 1];

                var trNFreqGroup = new TreeNode();
                trVwFrequencyGroup.ImageIndex = FrequencyGroupImageIndex;
                trVwFrequencyGroup.SelectedImageIndex = FrequencyGroupImageIndex;
                // The Tag holds only the bare name; the visible "index: name" text is set later by
                // UpdateFrequencyGroupNodesLabels.
                trNFreqGroup.Tag = freqGroup != null ? freqGroup.Name : Resources.FrequencyGroupForm_LoadConfig__0_я_группа;
                trVwFrequencyGroup.Nodes.Add(trNFreqGroup);
                // Every chain is scanned for every group. A chain whose group number matches no
                // node index is not added to the tree at all.
                foreach (var realChain in GetRealChains(czgConfig))
                {
	                var chainFreqGroupNumber = GetChainFrequencyGroupNumber(realChain);
	                if (chainFreqGroupNumber != groupIndex)
		                continue;

	                var trNChain = new TreeNode
	                              {
		                              Tag = realChain,
		                              Text = GetChainTitle(realChain)
	                              };

	                // Only chains in the group's base list get a base image, linear when IsLinear
	                // holds. For node 0, GetBaseChannels(null) is empty, so its chains always get
	                // EmptyImageIndex.
	                var imageIndex = GetBaseChannels(freqGroup).Contains(realChain) ?
                                        IsLinear(freqGroup) ? BaseLinearChainImageIndex : BaseChainImageIndex
                                        : EmptyImageIndex;
	                trNChain.ImageIndex = imageIndex;
	                trNChain.SelectedImageIndex = imageIndex;

	                trNFreqGroup.Nodes.Add(trNChain);
                }
            }

            // Labels are built only after all nodes are added, because each label includes the
            // node's Index.
            UpdateFrequencyGroupNodesLabels();

            trVwFrequencyGroup.EndUpdate();
        }

        /// <summary>
        /// The base form reports no group as linear, so loaded base channels show as phase bases
        /// unless a derived form overrides this.
        /// </summary>
        public virtual bool IsLinear(ICzgChainFrequencyGroup frequencyGroup)
        {
            return false;
        }

        /// <summary>
        /// The lambda reads the tree only when it runs, whether CommandManager.Execute runs it or
        /// it is called directly below.
        /// </summary>
        private void SaveConfig(CzgConfigBase czgConfig)
        {
	        Action action = () =>
	                        {
		                        // Node 0 is excluded, so tree node i maps to named group i.
		                        int notNullFrGroupsCount = trVwFrequencyGroup.Nodes.Count - 1;
		                        // Five values are passed; the four lists are parallel and indexed
		                        // by node index minus 1: names from the Tag, chains from child
		                        // Tags, base chains found by image index, and a linear flag. The
		                        // flag is true when the first base node has the linear image, and
		                        // false when the group has no base (FirstOrDefault). For example,
		                        // node 2 with children imaged 0,3,3 gives baseChannels[1] with two
		                        // chains and a flag of true.
		                        AcceptFrequencyGroups(czgConfig,
			                        notNullFrGroupsCount,
			                        Enumerable.Range(1, notNullFrGroupsCount).Select(i => trVwFrequencyGroup.Nodes[i].Tag.ToString()).ToList(),
			                        Enumerable.Range(1, notNullFrGroupsCount).Select(i => trVwFrequencyGroup.Nodes[i].Nodes.Cast<TreeNode>().Select(node => (ICzgChain)node.Tag).ToList()).ToList(),
			                        Enumerable.Range(1, notNullFrGroupsCount).Select(i => trVwFrequencyGroup.Nodes[i].Nodes.Cast<TreeNode>().Where(node => node.ImageIndex == BaseChainImageIndex || node.ImageIndex == BaseLinearChainImageIndex).Select(node => (ICzgChain) node.Tag).ToList()).ToList(),
			                        Enumerable.Range(1, notNullFrGroupsCount).Select(i => trVwFrequencyGroup.Nodes[i].Nodes.Cast<TreeNode>().Where(node => node.ImageIndex == BaseChainImageIndex || node.ImageIndex == BaseLinearChainImageIndex).Select(node => (node.ImageIndex != BaseChainImageIndex)).FirstOrDefault()).ToList());
	                        };

	        if (CommandManager != null)
	        {
		        CommandManager.Execute(new CzgCommand(Resources.FrequencyGroupForm_SaveConfig_Редактирование_частотных_групп, action));
	        }
	        else
	        {
		        action();
	        }
        }

        /// <summary>
        /// For example, if a group's only phase base is toggled off, the group has no base left, so
        /// the first eligible chain makes the loop run and re-marks the toggled node itself,
        /// undoing the toggle. A group holding only non-CzgRealChain2 chains, or only
        /// Alternative-input ones, is left with no base.
        /// </summary>
        protected virtual void CorrectBaseChannelsInFraquencyGroup(TreeNode trNFreqGroup, TreeNode trNLastChangedChain, bool isLinear = false)
        {
	        // The group is left alone if it already has a phase or linear base channel or has no chains.
	        // Otherwise the last changed node, or failing that the first eligible chain, becomes
	        // the base.
	        if (trNFreqGroup.Nodes.Cast<TreeNode>().Any(trN => trN.ImageIndex == BaseChainImageIndex || trN.ImageIndex == BaseLinearChainImageIndex) || trNFreqGroup.Nodes.Count <= 0)
		        return;

	        // The last-changed node is marked as soon as any eligible chain is found, even when
	        // that node is not eligible itself.
	        foreach (var trNChain in trNFreqGroup.Nodes.Cast<TreeNode>().ToList())
	        {
		        var isSensorIn1 = trNChain.Tag is CzgRealChain2 && (trNChain.Tag as CzgRealChain2).ChainGroup.SensorInputMode == InputSensorMode.Alternative;
		        if (trNChain.Tag is CzgRealChain2 && !isSensorIn1)
		        {
			        var nodeToSetBaseChannel = trNLastChangedChain ?? trNChain;
			        nodeToSetBaseChannel.ImageIndex = nodeToSetBaseChannel.SelectedImageIndex = isLinear ? BaseLinearChainImageIndex : BaseChainImageIndex;
			        break;
		        }
	        }
        }

        /// <summary>
        /// This must be rerun whenever groups are added or removed, because each label embeds the
        /// node's position.
        /// </summary>
        private void UpdateFrequencyGroupNodesLabels()
        {
            foreach (TreeNode freqGroupTreeNode in trVwFrequencyGroup.Nodes)
                UpdateFrequencyGroupNodeLabel(freqGroupTreeNode);
        }

        /// <summary>
        /// Formats "index:" left-aligned in a four-character field, then the Tag. For example, node
        /// 2 named "Abc" becomes "2:   Abc". Throws for chain nodes.
        /// </summary>
        private static void UpdateFrequencyGroupNodeLabel(TreeNode freqGroupTreeNode)
        {
            if (freqGroupTreeNode.Level != 0)
                throw new ArgumentException("Frequency Group TreeNodeViewModel Expected", "freqGroupTreeNode");

            freqGroupTreeNode.Text = string.Format(CultureInfo.CurrentCulture, "{0, -4} {1}", (freqGroupTreeNode.Index.ToString(CultureInfo.CurrentCulture) + ":"), freqGroupTreeNode.Tag);
        }

        /// <summary>
        /// Replaces toolbar and menu icons according to the current language; other languages keep
        /// the designer images.
        /// </summary>
        private void LoadingIcons()
        {
            var currentLanguage = CommFunc.GetCurrentLanguage();
            switch (currentLanguage)
            {
                case CzgConfigLanguage.English:
                    tlStrpBtnBaseChannel.Image = Resources.BaseChain;
                    toolStripDropDownButton.Image = Resources.BaseChain;
                    tsMenuItemPhase.Image = Resources.BaseChain;
                    tsMenuItemLinear.Image = Resources.BaseLinearChain;
                    mnuItmBaseChain.Image = Resources.BaseChain;
                    tsmnDefineOnPhase.Image = Resources.BaseChain;
                    tsmnDefineOnLinear.Image = Resources.BaseLinearChain;
                    break;
                case CzgConfigLanguage.BYELORUSSIAN:
                case CzgConfigLanguage.UKRAINIAN:
                    tlStrpBtnBaseChannel.Image = Resources.BaseChainEng;
                    toolStripDropDownButton.Image = Resources.BaseChainEng;
                    tsMenuItemPhase.Image = Resources.BaseChainEng;
                    tsMenuItemLinear.Image = Resources.BaseLinearChainEng;
                    mnuItmBaseChain.Image = Resources.BaseChainEng;
                    tsmnDefineOnPhase.Image = Resources.BaseChainEng;
                    tsmnDefineOnLinear.Image = Resources.BaseLinearChainEng;
                    // Overwriting image-list slots 1 and 3 changes how every phase-base and
                    // linear-base node is drawn, while their ImageIndex values, and so the saved
                    // state, stay 1 and 3.
                    imageList1.Images[1] = imageList1.Images[4];
                    imageList1.Images[3] = imageList1.Images[5];
                    break;
            }
        }

        /// <summary>
        /// Throws for a null chain. Returns false for a null group or the chain's current group.
        /// Node 0 and empty groups accept any chain. Any other group accepts only a chain whose
        /// ADCBlock equals its first child's; for example, a group whose first chain has block 2
        /// rejects a block-3 chain. Both Tags are cast to CZGRealChain.
        /// </summary>
        protected virtual bool FrequencyGroupAcceptChain(TreeNode trNFrequencyGroup, TreeNode trNChain)
        {
            if (trNChain == null)
                throw new ArgumentNullException("trNChain");
            if (trNFrequencyGroup == null)
                return false;
            if (trNFrequencyGroup == trNChain.Parent)
                return false;
            if (trNFrequencyGroup.Index != 0 && trNFrequencyGroup.Nodes.Count > 0)
            {
                var adcBlockNumber = ((CZGRealChain)trNFrequencyGroup.Nodes[0].Tag).ADCBlock;
                return ((CZGRealChain) trNChain.Tag).ADCBlock == adcBlockNumber;
            }
            return true;
        }

        /// <summary>
        /// Free slots are FreeVectorMemorySpace plus the named groups already in the configuration,
        /// minus the named group nodes now in the tree. With 1 free, a list of 3 entries (2 named)
        /// and 4 tree nodes (3 named), the result is 1 + 2 - 3 = 0, so the add is refused.
        /// </summary>
        protected virtual bool NewFrequencyGroupMayBeAdded()
        {
	        var freeFrequencyGroupCnt = _czgConfig.FreeVectorMemorySpace + (_czgConfig.FrequecyGroupList.Count - 1) - (trVwFrequencyGroup.Nodes.Count - 1);
            return freeFrequencyGroupCnt >= 1;
        }

        /// <summary>
        /// Entry 0 of FrequecyGroupList is skipped because it stands for group 0, which LoadConfig
        /// builds with no group object. The list must hold at least that entry; an empty list makes
        /// the count passed to Range negative, and Range throws.
        /// </summary>
        protected virtual IEnumerable<ICzgChainFrequencyGroup> GetNotNullFrequencyGroups(CzgConfigBase czgConfig)
        {
            return Enumerable.Range(1, ((CZGConfig)czgConfig).FrequecyGroupList.Count - 1).Select(i => ((CZGConfig)czgConfig).FrequecyGroupList[i]).Cast<ICzgChainFrequencyGroup>();
        }

        /// <summary>
        /// Only CZGRealChain entries are returned; other chain kinds never appear in the tree and
        /// are never reassigned.
        /// </summary>
        protected virtual IEnumerable<ICzgChain> GetRealChains(CzgConfigBase czgConfig)
        {
            return ((CZGConfig)czgConfig).ChainList.OfType<CZGRealChain>().Cast<ICzgChain>();
        }

        protected virtual int GetChainFrequencyGroupNumber(ICzgChain chain)
        {
            // A return value of 0 places the chain under node 0.
            return ((CZGRealChain)chain).FrequencyGroup;
        }

        /// <summary>
        /// Returns an empty array for the null group of node 0, so LoadConfig needs no special case
        /// for it.
        /// </summary>
        protected virtual IEnumerable<ICzgChain> GetBaseChannels(ICzgChainFrequencyGroup freqGroup)
        {
            var freqGroup2 = (CZGFrequencyGroup)freqGroup;
            return freqGroup2 == null ? new ICzgChain[0] : freqGroup2.BaseChannelList.Cast<ICzgChain>();
        }

        /// <summary>
        /// Chains are numbered from 1 in labels; for example, Index 0 with the name "X" gives "1:
        /// X".
        /// </summary>
        protected virtual string GetChainTitle(ICzgChain chain)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0,-4} {1}", (chain.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", chain.Name);
        }

        /// <summary>
        /// The list is trimmed from the end, or padded, to exactly notNullFreqGroupsCount + 1
        /// entries. For example, 3 named groups and a 5-entry list means one Remove, which leaves 4
        /// entries.
        /// </summary>
        protected virtual void AcceptFrequencyGroups(CzgConfigBase czgConfig, int notNullFreqGroupsCount, List<string> freqGroupNames, List<List<ICzgChain>> freqGroupChains, List<List<ICzgChain>> baseChannels, List<bool> isLinearBaseChannels)
        {
	        var currentCzgConfig = (CZGConfig) czgConfig;
	        var freqGroupList = currentCzgConfig.FrequecyGroupList;
	        while (freqGroupList.Count > notNullFreqGroupsCount + 1)
		        freqGroupList.Remove(currentCzgConfig.FrequecyGroupList.Count - 1);

	        while (freqGroupList.Count < notNullFreqGroupsCount + 1)
		        freqGroupList.Add(string.Empty);

	        // Every real chain is reset to group 0 first, so chains left under node 0, or removed
	        // from deleted groups, end up in group 0.
	        foreach (var chain in currentCzgConfig.ChainList.OfType<CZGRealChain>())
	        {
		        chain.FrequencyGroup = 0;
	        }

	        for (var groupIndex = 0; groupIndex < notNullFreqGroupsCount + 1; groupIndex++)
	        {
		        CZGFrequencyGroup currentFreqGroup = freqGroupList[groupIndex];
		        // Cleared for every entry, including entry 0, before being refilled from the tree;
		        // group 0 stays with an empty base list.
		        currentFreqGroup.BaseChannelList.Clear();

		        if (groupIndex == 0)
			        continue;

		        var chainGroupIndex = groupIndex - 1;
		        currentFreqGroup.Name = freqGroupNames[chainGroupIndex];
		        foreach (var chain in freqGroupChains[chainGroupIndex].Cast<CZGRealChain>())
		        {
			        chain.FrequencyGroup = groupIndex;
		        }

		        currentFreqGroup.BaseChannelList.AddRange(baseChannels[chainGroupIndex].Cast<CZGRealChain>());
	        }
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK and the changes have been written back.
        /// The initial selection is the chain node whose Tag is currentChain by reference; if none
        /// matches, nothing is selected.
        /// </summary>
        public bool Execute(CZGLib.CZG.CzgConfigBase czgConfig, ICzgChain currentChain)
        {
            m_CZGConfig = czgConfig;
            LoadConfig(czgConfig);
            trVwFrequencyGroup.SelectedNode = trVwFrequencyGroup.Nodes.Cast<TreeNode>().SelectMany(item => item.Nodes.Cast<TreeNode>()).FirstOrDefault(item => item.Tag == currentChain);
            if (ShowDialog() == DialogResult.OK)
            {
                SaveConfig(czgConfig);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refreshes which base-channel controls are enabled and visible for the new selection.
        /// </summary>
        private void trVwFrequencyGroup_AfterSelect(object sender, TreeViewEventArgs e)
        {
	        // Both handlers are detached first and reattached only in the else branch. This keeps
	        // at most one subscription each; otherwise every selection would add another handler,
	        // and one click would toggle the base state several times.
	        mnuItmBaseChain.Click -= tlStrpBtnBaseChannel_Click;
	        toolStripDropDownButton.Click -= tsmnDefineOnPhase_Click;
            tlStrpBtnDeleteFrequencyGroup.Enabled = IsFrequencyGroupSelected;
            // This value is overwritten below whenever a chain is selected.
            tlStrpBtnBaseChannel.Enabled = IsChainSelected && SelectedChainTreeNode != null && SelectedChainTreeNode.Parent.Index != 0;
	        bool isSensorIn1 = false;
	        bool is3Phase = false;
	        bool isChainSelected = false;
	        if (SelectedChainTreeNode != null)
	        {
		        isSensorIn1 = IsChainSelected && SelectedChainTreeNode.Parent.Index != 0 && SelectedChainTreeNode.Tag is CzgRealChain2 && (SelectedChainTreeNode.Tag as CzgRealChain2).ChainGroup.ChainMode == CzgChainMode.Phase;
		        is3Phase = Is3PhaseChain(SelectedChainTreeNode);
		        isChainSelected = IsChainSelected && SelectedChainTreeNode.Tag is CzgRealChain2 && (SelectedChainTreeNode.Tag as CzgRealChain2).ChainGroup.SensorInputMode == InputSensorMode.Alternative;
		        // The base toggle is enabled only for a chain outside node 0 that passes
		        // IsCorrectForVersion and is not an Alternative-input CzgRealChain2.
		        tlStrpBtnBaseChannel.Enabled = IsChainSelected && SelectedChainTreeNode.Parent.Index != 0 && IsCorrectForVersion(SelectedChainTreeNode) && !isChainSelected;
	        }
	        // The separate phase and linear choices appear only when Is3PhaseChain holds and the
	        // chain is not a Phase-mode CzgRealChain2 outside node 0. Otherwise the drop-down
	        // button and the context menu item act as a plain phase toggle.
	        if (!isSensorIn1 && is3Phase)
	        {
		        tsmnDefineOnPhase.Visible = true;
		        tsmnDefineOnLinear.Visible = true;
				tsMenuItemPhase.Visible = true;
				tsMenuItemLinear.Visible = true;
		        toolStripDropDownButton.ShowDropDownArrow = true;
	        }
	        else
	        {
		        tsmnDefineOnPhase.Visible = false;
		        tsmnDefineOnLinear.Visible = false;
				tsMenuItemPhase.Visible = false;
				tsMenuItemLinear.Visible = false;
		        toolStripDropDownButton.ShowDropDownArrow = false;
		        toolStripDropDownButton.Click += tsmnDefineOnPhase_Click;
		        mnuItmBaseChain.Click += tlStrpBtnBaseChannel_Click;
	        }
	        toolStripDropDownButton.Enabled = tlStrpBtnBaseChannel.Enabled;
			// The move submenu is disabled only for an Alternative-input chain that sits in node
			// 0.
			mnuItmMoveChainToGroup.Enabled = !(isChainSelected && SelectedChainTreeNode != null) || SelectedChainTreeNode.Parent.Index != 0;
        }

        /// <summary>
        /// Hook for derived forms; the base form never blocks the base toggle here.
        /// </summary>
        protected virtual bool IsCorrectForVersion(TreeNode _treeNode)
        {
            return true;
        }
        /// <summary>
        /// Hook for derived forms; the base form treats every chain as three-phase, so the phase
        /// and linear choices are offered.
        /// </summary>
        protected virtual bool Is3PhaseChain(TreeNode _treeNode)
        {
            return true;
        }

		/// <summary>
		/// A linear base (image 3) does not count as base here, so clicking it turns it into a
		/// phase base rather than clearing it. Clicking a phase base clears it, but
		/// CorrectBaseChannelsInFraquencyGroup may re-mark it if the group would otherwise have no
		/// base.
		/// </summary>
		private void tlStrpBtnBaseChannel_Click(object sender, EventArgs e)
        {
            var chainTrNode = trVwFrequencyGroup.SelectedNode;

            var isBaseChainSelected = chainTrNode.ImageIndex == BaseChainImageIndex;
			isBaseChainSelected = !isBaseChainSelected;

			chainTrNode.ImageIndex = isBaseChainSelected ? BaseChainImageIndex : EmptyImageIndex;
            chainTrNode.SelectedImageIndex = chainTrNode.ImageIndex;
            CorrectBaseChannelsInFraquencyGroup(chainTrNode.Parent, chainTrNode);
			tlStrpBtnBaseChannel.Checked = IsChainSelected && SelectedChainTreeNode != null && SelectedChainTreeNode.ImageIndex == BaseChainImageIndex;
        }

        /// <summary>
        /// Sets item visibility for the node under the menu and rebuilds the "move to group"
        /// submenu, which replaces the designer placeholders on each opening.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            tlStrpMnuItmEditName.Visible = IsFrequencyGroupSelected;
            mnuItmDeleteGroup.Visible = IsFrequencyGroupSelected;
            mnuItmBaseChain.Visible = IsChainSelected;

            mnuItmBaseChain.Enabled = tlStrpBtnBaseChannel.Enabled;
            mnuItmBaseChain.Checked = tlStrpBtnBaseChannel.Checked;

            tlStrpMnuItmEditName.Visible = IsFrequencyGroupSelected;

            mnuItmMoveChainToGroup.Visible = IsChainSelected;

			bool sensorIn2 = IsChainSelected && SelectedChainTreeNode != null && SelectedChainTreeNode.Tag is CzgRealChain2 && (SelectedChainTreeNode.Tag as CzgRealChain2).ChainGroup.SensorInputMode == InputSensorMode.Alternative;
	        if (IsChainSelected)
	        {
		        mnuItmMoveChainToGroup.DropDownItems.Clear();
		        // Adds one item per group node, with the node in its Tag, so the click handler
		        // knows the target group without looking up labels.
		        for (var freqGroup = trVwFrequencyGroup.Nodes[0]; freqGroup != null; freqGroup = freqGroup.NextNode)
		        {
			        var group = mnuItmMoveChainToGroup.DropDownItems.Add(freqGroup.Text);
			        group.Tag = freqGroup;


			        group.Click += (sender2, e2) =>
			                       {
				                       ToolStripMenuItem menuItem = ((ToolStripMenuItem)sender2);

				                       // The selection is read again at click time, because it may
				                       // have changed since the menu opened.
				                       var selectedNode = trVwFrequencyGroup.SelectedNode.Level == 1 ? trVwFrequencyGroup.SelectedNode : null;
										if (selectedNode == null)
											return;
				                       var targetFreqGroup = (TreeNode)menuItem.Tag;
				                       var chain = selectedNode.Tag as CzgRealChain2;
				                       TreeNode treeNode = selectedNode.Parent;
				                       // A CzgRealChain2 whose ChainGroup has exactly three chains
				                       // moves with its siblings. Siblings not under the same
				                       // group node are skipped.
				                       if (chain != null && chain.ChainGroup != null && chain.ChainGroup.Chains.Count == 3)
				                       {
					                       foreach (var movingChain in chain.ChainGroup.Chains)
					                       {
						                       var movingNode = treeNode.Nodes.Cast<TreeNode>().FirstOrDefault(tn => tn.Tag == movingChain);
						                       if (movingNode == null)
							                       continue;
						                       movingNode.Parent.Nodes.Remove(movingNode);
						                       AddChainToFrequencyGroup(movingNode, targetFreqGroup);
					                       }
				                       }
				                       else
				                       {
					                       selectedNode.Parent.Nodes.Remove(selectedNode);
					                       AddChainToFrequencyGroup(selectedNode, targetFreqGroup);
				                       }

				                       // Only the selected node's base image is reset; the re-scan
				                       // below then gives each named group a default base if it
				                       // lacks one.
				                       selectedNode.ImageIndex = 0;
				                       selectedNode.SelectedImageIndex = selectedNode.ImageIndex;
				                       trVwFrequencyGroup.SelectedNode = selectedNode;
				                       SetDefaultBaseChannelsInFraquencyGroups();
			                       };
			        // The current parent group, and groups with another ADC block, are shown
			        // disabled.
			        group.Enabled = FrequencyGroupAcceptChain(freqGroup, SelectedChainTreeNode);
			        if (SelectedChainTreeNode != null)
				        ((ToolStripMenuItem) group).Checked = freqGroup == SelectedChainTreeNode.Parent;
			        // For an Alternative-input chain only the first item, node 0, is listed.
			        if (sensorIn2)
			        {
				        break;
			        }
		        }
	        }
        }

        /// <summary>
        /// Node 0 is skipped because its chains never become base channels.
        /// </summary>
        private void SetDefaultBaseChannelsInFraquencyGroups()
        {
	        for (var freqGroupIndex = 0; freqGroupIndex < trVwFrequencyGroup.Nodes.Count; freqGroupIndex++)
	        {
				if (freqGroupIndex != 0)
					CorrectBaseChannelsInFraquencyGroup(trVwFrequencyGroup.Nodes[freqGroupIndex], null);
	        }
        }

        /// <summary>
        /// The label is replaced with the bare Tag name, so the user edits the name without the
        /// "n:" prefix. LabelEdit stays on only for the duration of the edit.
        /// </summary>
        private void tlStrpMnuItmEditName_Click(object sender, EventArgs e)
        {
            trVwFrequencyGroup.SelectedNode.Text = trVwFrequencyGroup.SelectedNode.Tag.ToString();
            trVwFrequencyGroup.LabelEdit = true;
            trVwFrequencyGroup.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// A null Label means the edit was cancelled, so the old Tag is kept. CancelEdit stops the
        /// TreeView from putting the raw typed text over the rebuilt "index: name" label.
        /// </summary>
        private void trVwFrequencyGroup_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label != null)
                e.Node.Tag = e.Label;
            UpdateFrequencyGroupNodeLabel(e.Node);
            e.Node.EndEdit(true);
            e.CancelEdit = true;
            trVwFrequencyGroup.LabelEdit = false;
        }

        /// <summary>
        /// Works when either a group or one of its chains is selected. Node 0 is never deleted.
        /// </summary>
        private void tlStrpBtnDeleteFrequencyGroup_Click(object sender, EventArgs e)
        {
            if (trVwFrequencyGroup.SelectedNode == null)
                return;

            var freqGroupNode = trVwFrequencyGroup.SelectedNode.Level == 0 ? trVwFrequencyGroup.SelectedNode : trVwFrequencyGroup.SelectedNode.Parent;
            if (freqGroupNode.Index == 0)
                return;

            // Selection goes to the next group, or to the previous one when the deleted group is
            // last.
            var prevOrNextFreqGroupNode = freqGroupNode.NextNode != null ? freqGroupNode.NextNode : freqGroupNode.PrevNode;

            var chainTreeNodes = new List<TreeNode>();
            
            // The nodes are collected first because moving them while enumerating
            // freqGroupNode.Nodes would change that collection. Their base marks are cleared,
            // since node 0 never holds bases.
            foreach (TreeNode trNChain in freqGroupNode.Nodes)
            {
                chainTreeNodes.Add(trNChain);
				trNChain.ImageIndex = EmptyImageIndex;
                trNChain.SelectedImageIndex = trNChain.ImageIndex;
            }

            trVwFrequencyGroup.BeginUpdate();
            foreach (var chainTreeNode in chainTreeNodes)
            {
                trVwFrequencyGroup.Nodes.Remove(chainTreeNode);
                AddChainToFrequencyGroup(chainTreeNode, trVwFrequencyGroup.Nodes[0]);
            }
            trVwFrequencyGroup.Nodes.Remove(freqGroupNode);
            // Later groups shift up one position, so all labels are renumbered.
            UpdateFrequencyGroupNodesLabels();
            trVwFrequencyGroup.EndUpdate();
            trVwFrequencyGroup.SelectedNode = prevOrNextFreqGroupNode;
        }

        private void tlStrpBtnAddFrequencyGroup_Click(object sender, EventArgs e)
        {
            // The error text depends on whether the configuration is a CZGConfig.
            if (!NewFrequencyGroupMayBeAdded())
            {
                Common.Common.ShowError(m_CZGConfig is CZGConfig ? Resources.FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click_Ошибка_добавления_частотной_группы__превышен_размер_памяти_DSP_ : Resources.FrequencyGroupForm_MaxFreqGroup);
                return;
            }

			// Takes the number that follows a label's "n:" prefix and spaces; labels with no
			// digits in that position are ignored.
			var regex = new Regex(@"\d+:\s+(\d+)-?.*");
			var busyNumbersFreqGroup = trVwFrequencyGroup.Nodes.OfType<TreeNode>().Select(n => regex.Match(n.Text)).Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	        // The new default number is the smallest non-negative one not already taken; for
	        // example, taken numbers 0 and 1 give 2, and taken numbers 1 and 2 give 0.
	        int numberFreqGroup = 0;
	        while (numberFreqGroup.In(busyNumbersFreqGroup)) numberFreqGroup++;
            
            var trNFrequencyGroup = new TreeNode {Tag = string.Format(CultureInfo.CurrentCulture, Resources.FrequencyGroupForm_tlStrpBtnAddFrequencyGroup_Click__0__я_группа, numberFreqGroup)};

            trVwFrequencyGroup.BeginUpdate();
            trVwFrequencyGroup.Nodes.Add(trNFrequencyGroup);
            UpdateFrequencyGroupNodeLabel(trNFrequencyGroup);
            trVwFrequencyGroup.EndUpdate();
            trVwFrequencyGroup.SelectedNode = trNFrequencyGroup;
        }

        /// <summary>
        /// Only chain nodes can be dragged; group nodes are ignored.
        /// </summary>
        private void trVwFrequencyGroup_ItemDrag(object sender, ItemDragEventArgs e)
        {
	        if (e.Item != null)
		        if ((((TreeNode)e.Item).Level == 1))
					        trVwFrequencyGroup.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// The move effect is allowed only for a node from this tree over a group that accepts it.
        /// Hovering over a chain targets its parent group.
        /// </summary>
        private void trVwFrequencyGroup_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            var node = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (node != null && node.TreeView == trVwFrequencyGroup)
            {
                var targetNode = trVwFrequencyGroup.GetNodeAt(trVwFrequencyGroup.PointToClient(new Point(e.X, e.Y)));
                if (targetNode != null)
                {
                    var freqGroupNode = targetNode.Level == 0 ? targetNode : targetNode.Parent;
                    if (FrequencyGroupAcceptChain(freqGroupNode, node))
                         e.Effect = DragDropEffects.Move;
                    // The hovered group is selected as visual feedback, which also fires
                    // AfterSelect.
                    trVwFrequencyGroup.SelectedNode = freqGroupNode;
                }
            }
        }

        /// <summary>
        /// The checks are repeated here because a drop can arrive even when DragOver reported no
        /// effect.
        /// </summary>
        private void trVwFrequencyGroup_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                var chainNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (!(chainNode.Level == 1))
                    return;
                var targetNode = trVwFrequencyGroup.GetNodeAt(trVwFrequencyGroup.PointToClient(new Point(e.X, e.Y)));
                if (targetNode == null)
                    return;
                var freqGroupNode = targetNode.Level == 0 ? targetNode : targetNode.Parent;
                if (FrequencyGroupAcceptChain(freqGroupNode, chainNode))
                {
                    var currentChain = chainNode.Tag as CzgRealChain2;
                    // An Alternative-input CzgRealChain2 may be dropped only into node 0. This
                    // test reads the chain's own SensorInputMode, not that of its ChainGroup.
                    if (currentChain != null && currentChain.SensorInputMode == InputSensorMode.Alternative && freqGroupNode.Index != 0)
                        return;
                    TreeNode treeNode = chainNode.Parent;
                    // As in the context menu, the three chains of a three-chain group move
                    // together, and siblings outside the dragged node's current group are skipped.
                    if (currentChain?.ChainGroup != null && currentChain.ChainGroup.Chains.Count == 3)
                    {
                        foreach (var movingChain in currentChain.ChainGroup.Chains)
                        {
                            var movingNode = treeNode.Nodes.Cast<TreeNode>().FirstOrDefault(tn => tn.Tag == movingChain);
                            if (movingNode == null)
                                continue;
                            movingNode.Parent.Nodes.Remove(movingNode);
                            AddChainToFrequencyGroup(movingNode, freqGroupNode);
                        }
                    }
                    else
                    {
                        chainNode.Parent.Nodes.Remove(chainNode);
                        AddChainToFrequencyGroup(chainNode, freqGroupNode);
                    }
                    chainNode.ImageIndex = EmptyImageIndex;
                    chainNode.SelectedImageIndex = chainNode.ImageIndex;
                    trVwFrequencyGroup.SelectedNode = chainNode;
                    SetDefaultBaseChannelsInFraquencyGroups();
                }
            }
        }

        /// <summary>
        /// Inserts the chain node before the first child whose chain Index is greater, keeping
        /// ascending order. For children with indices 2, 5 and 9, inserting 6 lands at position 2,
        /// before 9; an equal index goes after the existing one. Throws for null arguments or a
        /// non-group target.
        /// </summary>
        private static void AddChainToFrequencyGroup(TreeNode trNChain, TreeNode trNFrequencyGroup)
        {
            if (trNChain == null)
                throw new ArgumentNullException("trNChain");
            if (trNFrequencyGroup == null)
                throw new ArgumentNullException("trNFrequencyGroup");
            if (trNFrequencyGroup.Level != 0)
                throw new ArgumentException("Incorrect Frequency Group TreeNodeViewModel", "trNFrequencyGroup");

            var chain = (ICzgChain)trNChain.Tag;
            var insertingIndex = trNFrequencyGroup.Nodes.Count;
            for (int chainIndex = 0; chainIndex < trNFrequencyGroup.Nodes.Count; chainIndex++)
            {
                var otherChain = (ICzgChain)trNFrequencyGroup.Nodes[chainIndex].Tag;
                if (chain.Index < otherChain.Index)
                {
                    insertingIndex = chainIndex;
                    break;
                }
            }
            trNFrequencyGroup.Nodes.Insert(insertingIndex, trNChain);
        }

        /// <summary>
        /// Any mouse button, including the right one, selects the node under the pointer, so the
        /// context menu acts on the clicked node rather than the old selection.
        /// </summary>
        private void trVwFrequencyGroup_MouseDown(object sender, MouseEventArgs e)
        {
            var trV = (TreeView)sender;
            if (trV.GetNodeAt(new Point(e.X, e.Y)) != null)
                trV.SelectedNode = trV.GetNodeAt(new Point(e.X, e.Y));
        }

        /// <summary>
        /// Unlike tlStrpBtnBaseChannel_Click, either kind of base counts as base here, so clicking
        /// on a linear base clears it instead of converting it.
        /// </summary>
        private void tsmnDefineOnPhase_Click(object sender, EventArgs e)
        {
            var chainTrNode = trVwFrequencyGroup.SelectedNode;

            var _isBaseChainSelected = chainTrNode.ImageIndex == BaseChainImageIndex || chainTrNode.ImageIndex == BaseLinearChainImageIndex;
            _isBaseChainSelected = !_isBaseChainSelected;

            chainTrNode.ImageIndex = _isBaseChainSelected ? BaseChainImageIndex : EmptyImageIndex;
            chainTrNode.SelectedImageIndex = chainTrNode.ImageIndex;
            CorrectBaseChannelsInFraquencyGroup(chainTrNode.Parent, chainTrNode);
			tsMenuItemPhase.Checked = IsChainSelected && SelectedChainTreeNode != null && SelectedChainTreeNode.ImageIndex == BaseChainImageIndex;
			tsMenuItemLinear.Checked = false;
        }

        /// <summary>
        /// Mirrors tsmnDefineOnPhase_Click, but marks a linear base. It passes isLinear so that any
        /// node re-marked by the correction also gets the linear image.
        /// </summary>
        private void tsmnDefineOnLinear_Click(object sender, EventArgs e)
        {
            var chainTrNode = trVwFrequencyGroup.SelectedNode;

            var _isBaseChainSelected = chainTrNode.ImageIndex == BaseChainImageIndex || chainTrNode.ImageIndex == BaseLinearChainImageIndex;
            _isBaseChainSelected = !_isBaseChainSelected;

            chainTrNode.ImageIndex = _isBaseChainSelected ? BaseLinearChainImageIndex : EmptyImageIndex;
            chainTrNode.SelectedImageIndex = chainTrNode.ImageIndex;
            CorrectBaseChannelsInFraquencyGroup(chainTrNode.Parent, chainTrNode, true);
            tsMenuItemLinear.Checked = IsChainSelected && SelectedChainTreeNode != null && SelectedChainTreeNode.ImageIndex == BaseLinearChainImageIndex;
            tsMenuItemPhase.Checked = false;

        }

        /// <summary>
        /// Runs after every ShowDialog. The explicit conversion to CZGVersion lets configurations
        /// at or above that version get the phase/linear drop-down, while others get the single
        /// toggle button. A null configuration counts as unsupported.
        /// </summary>
        private void FrequencyGroupForm_Shown(object sender, EventArgs e)
        {
            LoadingIcons();
			var isVersionSupported = m_CZGConfig != null && (m_CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.2");
			tsmnDefineOnPhase.Visible = tsmnDefineOnLinear.Visible = toolStripDropDownButton.Visible = isVersionSupported;
			tsmnDefineOnPhase.Enabled = tsmnDefineOnLinear.Enabled = isVersionSupported;
			tlStrpBtnBaseChannel.Visible = !toolStripDropDownButton.Visible;
        }

        /// <summary>
        /// Disposes the designer-created components, which own the context menu and the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and wiring. mnuItmBaseChain gets no Click handler here; AfterSelect
        /// attaches it. The add and delete menu items share the toolbar buttons' handlers, and
        /// image slots 4 and 5 exist only as replacements for LoadingIcons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FrequencyGroupForm));
            toolStrip1 = new ToolStrip();
            tlStrpBtnAddFrequencyGroup = new ToolStripButton();
            tlStrpBtnDeleteFrequencyGroup = new ToolStripButton();
            tlStrpBtnBaseChannel = new ToolStripButton();
            toolStripDropDownButton = new ToolStripDropDownButton();
            tsMenuItemPhase = new ToolStripMenuItem();
            tsMenuItemLinear = new ToolStripMenuItem();
            trVwFrequencyGroup = new TreeView();
            contextMenuStrip1 = new ContextMenuStrip(components);
            mnuItmBaseChain = new ToolStripMenuItem();
            tsmnDefineOnPhase = new ToolStripMenuItem();
            tsmnDefineOnLinear = new ToolStripMenuItem();
            mnuItmMoveChainToGroup = new ToolStripMenuItem();
            group1ToolStripMenuItem = new ToolStripMenuItem();
            group2ToolStripMenuItem = new ToolStripMenuItem();
            tlStrpMnuItmEditName = new ToolStripMenuItem();
            mnuItmAddGroup = new ToolStripMenuItem();
            mnuItmDeleteGroup = new ToolStripMenuItem();
            imageList1 = new ImageList(components);
            btnCancel = new Button();
            btnOK = new Button();
            toolStrip1.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { tlStrpBtnAddFrequencyGroup, tlStrpBtnDeleteFrequencyGroup, tlStrpBtnBaseChannel, toolStripDropDownButton });
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            // 
            // tlStrpBtnAddFrequencyGroup
            // 
            tlStrpBtnAddFrequencyGroup.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tlStrpBtnAddFrequencyGroup.Image = Resources.AddPlus;
            resources.ApplyResources(tlStrpBtnAddFrequencyGroup, "tlStrpBtnAddFrequencyGroup");
            tlStrpBtnAddFrequencyGroup.Name = "tlStrpBtnAddFrequencyGroup";
            tlStrpBtnAddFrequencyGroup.Click += tlStrpBtnAddFrequencyGroup_Click;
            // 
            // tlStrpBtnDeleteFrequencyGroup
            // 
            tlStrpBtnDeleteFrequencyGroup.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tlStrpBtnDeleteFrequencyGroup.Image = Resources.Delete;
            resources.ApplyResources(tlStrpBtnDeleteFrequencyGroup, "tlStrpBtnDeleteFrequencyGroup");
            tlStrpBtnDeleteFrequencyGroup.Name = "tlStrpBtnDeleteFrequencyGroup";
            tlStrpBtnDeleteFrequencyGroup.Click += tlStrpBtnDeleteFrequencyGroup_Click;
            // 
            // tlStrpBtnBaseChannel
            // 
            tlStrpBtnBaseChannel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tlStrpBtnBaseChannel.Image = Resources.BaseChain;
            resources.ApplyResources(tlStrpBtnBaseChannel, "tlStrpBtnBaseChannel");
            tlStrpBtnBaseChannel.Name = "tlStrpBtnBaseChannel";
            tlStrpBtnBaseChannel.Click += tlStrpBtnBaseChannel_Click;
            // 
            // toolStripDropDownButton
            // 
            toolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] { tsMenuItemPhase, tsMenuItemLinear });
            toolStripDropDownButton.Image = Resources.BaseChain;
            resources.ApplyResources(toolStripDropDownButton, "toolStripDropDownButton");
            toolStripDropDownButton.Name = "toolStripDropDownButton";
            // 
            // tsMenuItemPhase
            // 
            tsMenuItemPhase.Image = Resources.BaseChain;
            resources.ApplyResources(tsMenuItemPhase, "tsMenuItemPhase");
            tsMenuItemPhase.Name = "tsMenuItemPhase";
            tsMenuItemPhase.Click += tsmnDefineOnPhase_Click;
            // 
            // tsMenuItemLinear
            // 
            tsMenuItemLinear.Image = Resources.BaseLinearChain;
            resources.ApplyResources(tsMenuItemLinear, "tsMenuItemLinear");
            tsMenuItemLinear.Name = "tsMenuItemLinear";
            tsMenuItemLinear.Click += tsmnDefineOnLinear_Click;
            // 
            // trVwFrequencyGroup
            // 
            trVwFrequencyGroup.AllowDrop = true;
            resources.ApplyResources(trVwFrequencyGroup, "trVwFrequencyGroup");
            trVwFrequencyGroup.ContextMenuStrip = contextMenuStrip1;
            trVwFrequencyGroup.HideSelection = false;
            trVwFrequencyGroup.ImageList = imageList1;
            trVwFrequencyGroup.Name = "trVwFrequencyGroup";
            trVwFrequencyGroup.AfterLabelEdit += trVwFrequencyGroup_AfterLabelEdit;
            trVwFrequencyGroup.ItemDrag += trVwFrequencyGroup_ItemDrag;
            trVwFrequencyGroup.AfterSelect += trVwFrequencyGroup_AfterSelect;
            trVwFrequencyGroup.DragDrop += trVwFrequencyGroup_DragDrop;
            trVwFrequencyGroup.DragOver += trVwFrequencyGroup_DragOver;
            trVwFrequencyGroup.MouseDown += trVwFrequencyGroup_MouseDown;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { mnuItmBaseChain, mnuItmMoveChainToGroup, tlStrpMnuItmEditName, mnuItmAddGroup, mnuItmDeleteGroup });
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            // 
            // mnuItmBaseChain
            // 
            mnuItmBaseChain.DropDownItems.AddRange(new ToolStripItem[] { tsmnDefineOnPhase, tsmnDefineOnLinear });
            mnuItmBaseChain.Image = Resources.BaseChain;
            resources.ApplyResources(mnuItmBaseChain, "mnuItmBaseChain");
            mnuItmBaseChain.Name = "mnuItmBaseChain";
            // 
            // tsmnDefineOnPhase
            // 
            tsmnDefineOnPhase.Image = Resources.BaseChain;
            resources.ApplyResources(tsmnDefineOnPhase, "tsmnDefineOnPhase");
            tsmnDefineOnPhase.Name = "tsmnDefineOnPhase";
            tsmnDefineOnPhase.Click += tsmnDefineOnPhase_Click;
            // 
            // tsmnDefineOnLinear
            // 
            tsmnDefineOnLinear.Image = Resources.BaseLinearChain;
            resources.ApplyResources(tsmnDefineOnLinear, "tsmnDefineOnLinear");
            tsmnDefineOnLinear.Name = "tsmnDefineOnLinear";
            tsmnDefineOnLinear.Click += tsmnDefineOnLinear_Click;
            // 
            // mnuItmMoveChainToGroup
            // 
            mnuItmMoveChainToGroup.DropDownItems.AddRange(new ToolStripItem[] { group1ToolStripMenuItem, group2ToolStripMenuItem });
            mnuItmMoveChainToGroup.Name = "mnuItmMoveChainToGroup";
            resources.ApplyResources(mnuItmMoveChainToGroup, "mnuItmMoveChainToGroup");
            // 
            // group1ToolStripMenuItem
            // 
            group1ToolStripMenuItem.Name = "group1ToolStripMenuItem";
            resources.ApplyResources(group1ToolStripMenuItem, "group1ToolStripMenuItem");
            // 
            // group2ToolStripMenuItem
            // 
            group2ToolStripMenuItem.Name = "group2ToolStripMenuItem";
            resources.ApplyResources(group2ToolStripMenuItem, "group2ToolStripMenuItem");
            // 
            // tlStrpMnuItmEditName
            // 
            tlStrpMnuItmEditName.Name = "tlStrpMnuItmEditName";
            resources.ApplyResources(tlStrpMnuItmEditName, "tlStrpMnuItmEditName");
            tlStrpMnuItmEditName.Click += tlStrpMnuItmEditName_Click;
            // 
            // mnuItmAddGroup
            // 
            mnuItmAddGroup.Image = Resources.AddPlus;
            resources.ApplyResources(mnuItmAddGroup, "mnuItmAddGroup");
            mnuItmAddGroup.Name = "mnuItmAddGroup";
            mnuItmAddGroup.Click += tlStrpBtnAddFrequencyGroup_Click;
            // 
            // mnuItmDeleteGroup
            // 
            mnuItmDeleteGroup.Image = Resources.Delete;
            resources.ApplyResources(mnuItmDeleteGroup, "mnuItmDeleteGroup");
            mnuItmDeleteGroup.Name = "mnuItmDeleteGroup";
            mnuItmDeleteGroup.Click += tlStrpBtnDeleteFrequencyGroup_Click;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Magenta;
            imageList1.Images.SetKeyName(0, "Empty.bmp");
            imageList1.Images.SetKeyName(1, "BaseChain.bmp");
            imageList1.Images.SetKeyName(2, "Chain_Group.bmp");
            imageList1.Images.SetKeyName(3, "BaseLinearChain.bmp");
            imageList1.Images.SetKeyName(4, "CalcChain.bmp");
            imageList1.Images.SetKeyName(5, "BaseLinearChainEng.bmp");
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // FrequencyGroupForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(trVwFrequencyGroup);
            Controls.Add(toolStrip1);
            Name = "FrequencyGroupForm";
            Shown += FrequencyGroupForm_Shown;
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
