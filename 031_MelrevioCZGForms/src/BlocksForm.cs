/*
 * A docked document view that lists the configuration's blocks and shows the selected block's
 * settings in two grids: one for general parameters, one for per-circuit names and relay flags.
 * User edits become undoable commands. Edits pass through a grid's CellParsing, CellValidating and
 * CellEndEdit handlers into a ChangeCurrentBlock… method, which compares against the block's
 * current value, builds a command whose action changes the block, and then redraws the affected
 * grid. The list selection is the only record of the current block: CurrentBlock reads the first
 * selected item's Tag, and the refresh methods read it again each time instead of keeping a block
 * of their own. New blocks come from LZGBlock objects dropped onto the form. Editing, deletion and
 * the diagnostic editor are locked or hidden when neither IsAllGeneratorVersion nor
 * IsFullGeneratorVersion holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms
{
    public class BlocksForm : CZGDocumentView
    {
        /// <summary>
        /// Designer container for components such as the context menus, image list and action list;
        /// Dispose releases it when disposing managed resources.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-created controls; their layout, resources, action bindings and event handlers
        /// are all set in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox grpBxBlockParameters;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.DataGridView dataGrdVwBlockGeneralParameters;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.DataGridView dataGrdVwBlockBits;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView lstVwBlocks;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actDelBlocks;
        private Crad.Windows.Forms.Actions.Action actSetAllBlockCircuitsRelays;
        private Crad.Windows.Forms.Actions.Action actResetAllBlockCircuitsRelays;
        private System.Windows.Forms.ContextMenuStrip cntxtMnuStrpBlockBits;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem eToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cntxtMnuStrpBlocksList;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tlBtnDeleteBlocks;
        private System.Windows.Forms.ToolStripButton tlStrpBtnDiagnosticOutput;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemImportBlocksFromShkafInputsTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;

        /// <summary>
        /// Read through CZGConfig on each access, so it always refers to the block list of the
        /// configuration the view currently holds.
        /// </summary>
        private CZGBlockList BlockList
        {
            get { return CZGConfig.BlockList; }
        }

        /// <summary>
        /// The block of the first selected list item, or null when nothing is selected; each item's
        /// Tag holds its CZGBlock, set in ReloadBlockList. The setter deselects every other item,
        /// selects the block's own item if it is not already selected, and gives it focus;
        /// assigning null clears the selection.
        /// </summary>
        protected CZGBlock CurrentBlock
        {
            get 
            { 
                return lstVwBlocks.SelectedItems.Count > 0 ? (CZGBlock)lstVwBlocks.SelectedItems[0].Tag : null; 
            }
            set 
            {
                if (value != null)
                {
                    foreach (ListViewItem item in lstVwBlocks.Items)
                    {
                        var block = GetListItemBlock(item);
                        if (!ReferenceEquals(block, value))
                            item.Selected = false;
                    }

                    // After the loop only the target's item can still be selected, so it is
                    // selected here only when it was not selected already.
                    if (lstVwBlocks.SelectedItems.Count == 0)
                        GetBlockListItem(value).Selected = true;

                    lstVwBlocks.FocusedItem = GetBlockListItem(value);
                }
                else
                {
                    lstVwBlocks.SelectedItems.Clear();
                }
            }
        }

        /// <summary>
        /// Builds the fixed layout of both grids once: five general-parameter rows with their
        /// captions in column 0, and a bits grid whose first column shows row numbers starting at
        /// 1.
        /// </summary>
        public BlocksForm()
        {
            InitializeComponent();

            dataGrdVwBlockGeneralParameters.RowCount = BlockGeneralParametersCount;

            dataGrdVwBlockGeneralParameters.Rows[BlockNameRowIndex].Cells[0].Value = 
                Melrevio.CZGForms.Properties.Resources.BlocksForm_BlocksForm_Наименование;

            dataGrdVwBlockGeneralParameters.Rows[LZGBlockRowIndex].Cells[0].Value = 
                Melrevio.CZGForms.Properties.Resources.BlocksForm_BlocksForm_Библ__блок;
            // The library block row only displays the library block's name and title, so its value
            // cell is locked and greyed.
            dataGrdVwBlockGeneralParameters.Rows[LZGBlockRowIndex].Cells[1].ReadOnly = true;
            dataGrdVwBlockGeneralParameters.Rows[LZGBlockRowIndex].Cells[1].Style.BackColor = Features.ReadOnlyCellBackColor;

            dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Cells[0].Value =
                Melrevio.CZGForms.Properties.Resources.BlocksForm_BlocksForm_Адрес;
            // The address cell is replaced by a combo box holding ints, and the old text cell is
            // disposed first. DisplayStyle Nothing hides the drop-down button until editing
            // starts. UpdateCurrentBlockParametersView fills the items for each block.
            dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Cells[1].Dispose();
            dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Cells[1] = new DataGridViewComboBoxCell();
            dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Cells[1].ValueType = typeof(int);
            ((DataGridViewComboBoxCell)dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Cells[1]).DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            dataGrdVwBlockGeneralParameters.Rows[BlockPositionInCassetteRowIndex].Cells[0].Value =
                Melrevio.CZGForms.Properties.Resources.BlocksForm_BlocksForm_Позиция_в_кассете;
            dataGrdVwBlockGeneralParameters.Rows[BlockPositionInCassetteRowIndex].Cells[1].ValueType = typeof(int);

            dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Cells[0].Value =
                Properties.Resources.BlocksForm_BlocksForm_Номер_блока_ПрЦ;
            // The recept-circuit block number gets the same combo box swap; its items come from
            // ReceptBlocksCount, both on refresh and in CellBeginEdit.
            dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Cells[1].Dispose();
            dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Cells[1] = new DataGridViewComboBoxCell();
            dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Cells[1].ValueType = typeof(int);
            ((DataGridViewComboBoxCell)dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Cells[1]).DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            // Rows show 1..32 while the row index itself, starting at 0, is used elsewhere
            // directly as the circuit index.
            dataGrdVwBlockBits.RowCount = 32;
            foreach (DataGridViewRow row in dataGrdVwBlockBits.Rows)
                row.Cells[0].Value = row.Index + 1;

            // Keeps list items sorted by their text through BlockNameComparer, so ReloadBlockList
            // can add items in block-list order.
            lstVwBlocks.ListViewItemSorter = new BlockListItemByNameComparer();
        }

        /// <summary>
        /// Subscribes after the base wiring, and OnUnwiringCzgEvents unsubscribes before the base
        /// unwiring, mirroring the order, so circuit renames in the block list reach this view only
        /// while it is wired.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();

            CZGConfig.BlockList.BlockCircuitNameChanged += BlockList_BlockCircuitNameChanged;
        }

        protected override void OnUnwiringCzgEvents()
        {
            CZGConfig.BlockList.BlockCircuitNameChanged -= BlockList_BlockCircuitNameChanged;

            base.OnUnwiringCzgEvents();
        }


        /// <summary>
        /// When neither IsAllGeneratorVersion nor IsFullGeneratorVersion holds, the general grid
        /// becomes read-only and the delete action and diagnostic button are hidden. The same
        /// condition also cancels the list's context menu and locks the relay column.
        /// </summary>
        protected override void ApplyUserPermissions()
        {
            base.ApplyUserPermissions();

            if (!IsAllGeneratorVersion && !IsFullGeneratorVersion)
            {
                dataGrdVwBlockGeneralParameters.ReadOnly = true;
                actDelBlocks.Visible = false;
                tlStrpBtnDiagnosticOutput.Visible = false;
            }
        }


        /// <summary>
        /// Redraws only the renamed circuit's row, and only when that circuit's Owner.Owner is the
        /// selected block, because the grid only ever shows the selected block.
        /// </summary>
        private void BlockList_BlockCircuitNameChanged(object sender, CzgBlockCircuitEventArgs e)
        {
            var blockCircuit = e.Circuit;
            if (ReferenceEquals(blockCircuit.Owner.Owner, CurrentBlock))
                UpdateCurrentBlockBitView(blockCircuit.Index);
        }

        /// <summary>
        /// Rebuilds the whole parameters panel from CurrentBlock and hides the group box when there
        /// is none. Digital blocks show the address row, the bits label and the bits grid. The
        /// recept-number row appears only when the block has Recept circuits.
        /// </summary>
        private void UpdateCurrentBlockParametersView()
        {
            if (CurrentBlock == null)
            {
                grpBxBlockParameters.Visible = false;
            }
            else
            {
                grpBxBlockParameters.Visible = true;

                label1.Visible = CurrentBlock.IsDigitalBlock;
                dataGrdVwBlockBits.Visible = CurrentBlock.IsDigitalBlock;

                dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Visible = CurrentBlock.IsDigitalBlock;

                dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Visible =
                    CurrentBlock.ContainsCircuitsOfType(Block8Type.Recept);

                // Rows 0 and 1 are BlockNameRowIndex and LZGBlockRowIndex; the library row reads
                // as "Name (Title)" of the library block.
                dataGrdVwBlockGeneralParameters.Rows[0].Cells[1].Value = CurrentBlock.Name;
                dataGrdVwBlockGeneralParameters.Rows[1].Cells[1].Value = string.Format("{0} ({1})", 
                    CurrentBlock.LZGBlock.Name, CurrentBlock.LZGBlock.Title);

                dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Visible = CurrentBlock.IsDigitalBlock;

                if (CurrentBlock.IsDigitalBlock)
                {
                    var blockAddressComboBox = (DataGridViewComboBoxCell)dataGrdVwBlockGeneralParameters.Rows[BlockAddressRowIndex].Cells[1];
                    blockAddressComboBox.Items.Clear();
                    // Virtual blocks may use addresses 9 to 12 (Range(9, 4)) and other digital
                    // blocks 1 to 8. Items are boxed ints, so Contains compares by value. A stored
                    // address outside the range, for example 0, leaves the cell empty, and
                    // CellEndEdit ignores an empty address.
                    blockAddressComboBox.Items.AddRange((CurrentBlock.IsVirtualBlock ? Enumerable.Range(9, 4) : Enumerable.Range(1, 8)).Select(item => (object)item).ToArray());
                    blockAddressComboBox.ReadOnly = false;
                    blockAddressComboBox.Value = blockAddressComboBox.Items.Contains(CurrentBlock.Address) ? (object)CurrentBlock.Address : null;
                }
                dataGrdVwBlockGeneralParameters.Rows[BlockPositionInCassetteRowIndex].Cells[1].Value = 
                    CurrentBlock.PositionInCassette;

                if (CurrentBlock.ContainsCircuitsOfType(Block8Type.Recept))
                {
                    dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Visible = true;
                    var cell = (DataGridViewComboBoxCell)dataGrdVwBlockGeneralParameters.Rows[ReceptCircuitBlockNumberRowIndex].Cells[1];

                    cell.Items.Clear();
                    // Choices run from 1 to ReceptBlocksCount; with a count of 0 the list is
                    // empty.
                    cell.Items.AddRange(Enumerable.Range(1, CZGConfig.BlockList.ReceptBlocksCount).Select(item => (object)item).ToArray());
                    cell.Value = CurrentBlock.ReceptBlockNumber;
                }
                
                // Redraws each circuit row from 0 to CircuitCount - 1 of the library block.
                foreach (int bitIndex in Enumerable.Range(0, LZGBlock.CircuitCount))
                    UpdateCurrentBlockBitView(bitIndex);

                // The relay column is shown only when at least one circuit is a Load or Relay
                // circuit.
                var containsLoadOrRelayCircuits =
                    CurrentBlock?.Circuits.Any(circuit => circuit.CircuitType == Block8Type.Load
                        || circuit.CircuitType == Block8Type.Relay) ?? false;
                dataGrdVwBlockBits.Columns[2].Visible = containsLoadOrRelayCircuits;
                // Without the full or all generator version the whole relay column is locked and
                // greyed.
                if (!IsAllGeneratorVersion && !IsFullGeneratorVersion)
                {
                    dataGrdVwBlockBits.Columns[2].ReadOnly = true;
                    dataGrdVwBlockBits.Columns[2].DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
                }
            }
        }

        /// <summary>
        /// Redraws one circuit row: the name cell in column 1 and the relay cell in column 2. It
        /// returns early when nothing is selected and expects bitIndex to be valid for both
        /// Circuits and the grid rows.
        /// </summary>
        private void UpdateCurrentBlockBitView(int bitIndex)
        {
            if (CurrentBlock == null)
                return;

            var blockCircuit = CurrentBlock.Circuits[bitIndex];

            var cell = dataGrdVwBlockBits[1, bitIndex];

            // Circuits form groups of eight, and each group takes its Block8Type from the library
            // block. Name editing is locked for the whole of a Reserve group. In a Recept group it
            // is locked for the group's last bit (bitIndex % 8 == 7), and for bits 0 to 4, which
            // can only fall in group 0. Example: bitIndex 15 is in group 1 and is its last bit, so
            // it is locked when group 1 is Recept; bitIndex 3 is locked only when group 0 is
            // Recept.
            var block8Index = bitIndex / 8;
            if ((CurrentBlock.LZGBlock.GetBlock8Type(block8Index) == Block8Type.Recept
                    && ((bitIndex >= 0 && bitIndex < 5) || (bitIndex % 8 == 7)))
                || (CurrentBlock.LZGBlock.GetBlock8Type(block8Index) == Block8Type.Reserve))
            {
                cell.ReadOnly = true;
                cell.Style.BackColor = Features.ReadOnlyCellBackColor;
            }
            else
            {
                cell.ReadOnly = false;
                cell.Style.BackColor = dataGrdVwBlockBits.Columns[2].InheritedStyle.BackColor;
            }
            cell.Value = CurrentBlock.Circuits[bitIndex].Name;

            // Only Load and Relay circuits get a checkbox, and the Relay read below casts such
            // circuits to CZGOutputBlockCircuit.
            var containsLoadOrRelayCircuits =  blockCircuit.CircuitType == Block8Type.Load
                || blockCircuit.CircuitType == Block8Type.Relay;

            cell = dataGrdVwBlockBits[2, bitIndex];

            if (containsLoadOrRelayCircuits)
            {
                // Column 2 mixes checkboxes and blank text cells, so the cell type is swapped in
                // place: the old cell is disposed and the new one is put back into the grid before
                // its value is set.
                if (!(cell is DataGridViewCheckBoxCell))
                {
                    cell.Dispose();
                    cell = new DataGridViewCheckBoxCell();
                    dataGrdVwBlockBits[2, bitIndex] = cell;
                }

                cell.Value = ((CZGOutputBlockCircuit)blockCircuit).Relay;
                cell.ReadOnly = false;
                cell.Style.BackColor = dataGrdVwBlockBits.Columns[2].InheritedStyle.BackColor;
            }
            else
            {
                if (!(cell is DataGridViewTextBoxCell))
                {
                    cell.Dispose();
                    cell = new DataGridViewTextBoxCell();
                    dataGrdVwBlockBits[2, bitIndex] = cell;
                }

                // Circuits other than Load and Relay show a blank, read-only, greyed text cell.
                cell.ValueType = typeof(string);
                cell.Value = string.Empty;
                cell.ReadOnly = true;
                cell.Style.BackColor = Features.ReadOnlyCellBackColor;
            }
        }

        /// <summary>
        /// Linear search that matches Tag by reference; it returns null when the block has no item,
        /// for example after the block was removed.
        /// </summary>
        private ListViewItem GetBlockListItem(CZGBlock block)
        {
            foreach (ListViewItem item in lstVwBlocks.Items)
                if (item.Tag == block)
                    return item;

            return null;
        }

        /// <summary>
        /// Returns null for items whose Tag is not a CZGBlock.
        /// </summary>
        private static CZGBlock GetListItemBlock(ListViewItem blockItem)
        {
            return blockItem.Tag as CZGBlock;
        }

        /// <summary>
        /// Rebuilds the list from the block list while keeping the selection. The selected blocks
        /// are captured first, items are recreated with each block as Tag, and the same block
        /// objects are reselected afterwards. BeginUpdate and EndUpdate suppress repainting during
        /// the rebuild.
        /// </summary>
        private void ReloadBlockList()
        {
            var prevSelectedBlocks = GetSelectedBlocks();

            lstVwBlocks.BeginUpdate();
            lstVwBlocks.Items.Clear();

            foreach (var block in BlockList)
            {
                var item = lstVwBlocks.Items.Add(block.Name);
                item.Tag = block;
            }

            lstVwBlocks.EndUpdate();

            SetSelectedBlocks(prevSelectedBlocks);
        }

        /// <summary>
        /// Collects the Tag of each selected item; an empty list means nothing is selected.
        /// </summary>
        protected IList<CZGBlock> GetSelectedBlocks()
        {
            List<CZGBlock> selectedBlocks = new List<CZGBlock>();

            foreach (ListViewItem item in lstVwBlocks.SelectedItems)
                selectedBlocks.Add((CZGBlock)item.Tag);

            return selectedBlocks;
        }

        /// <summary>
        /// Clears the selection, then reselects the given blocks, skipping those without a list
        /// item.
        /// </summary>
        protected void SetSelectedBlocks(IEnumerable<CZGBlock> blocks)
        {
            lstVwBlocks.SelectedItems.Clear();

            foreach (var block in blocks)
                if (GetBlockListItem(block) != null)
                    GetBlockListItem(block).Selected = true;
        }


        /// <summary>
        /// Static, so the diagnostic editor can be opened for any configuration without an instance
        /// of this view.
        /// </summary>
        internal static bool ExecuteDiagnosticBitsEditor(CZGConfig czgConfig)
        {
            return EditDiagnosticBits(czgConfig);
        }

        /// <summary>
        /// Full refresh. The list is rebuilt and the first block is picked if nothing is selected.
        /// The cassette-position row is shown only when the configuration's CZG version is at least
        /// the version given here. Finally the parameters are redrawn.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            ReloadBlockList();

            if (CurrentBlock == null)
                CurrentBlock = lstVwBlocks.Items.Count > 0 ?
                    GetListItemBlock(lstVwBlocks.Items[0]) : null;

            dataGrdVwBlockGeneralParameters.Rows[BlockPositionInCassetteRowIndex].Visible = 
                CZGConfig.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.0.2.0";

            UpdateCurrentBlockParametersView();
        }

        /// <summary>
        /// Application.Idle is a static event, so the handler is attached once the form is shown
        /// and detached on close; otherwise the closed form would stay referenced and its handler
        /// would keep running.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            Application.Idle += Application_Idle;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= Application_Idle;

            base.OnFormClosed(e);
        }

        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }


        /// <summary>
        /// Creates a CZGBlock from a dropped library block and adds it through an undoable command.
        /// A digital block needs a free address of its kind, virtual or not; a result of 0 means
        /// none is free, and the add is refused with a message. Non-digital blocks keep address 0.
        /// </summary>
        private void AddBlock(LZGBlock lzgBlock)
        {
            int blockAddress = 0;
            if (lzgBlock.IsDigital)
            {
                blockAddress = CZGConfig.BlockList.GetFreeBlockAddress(lzgBlock.IsVirtual);
                if (blockAddress == 0)
                {
                    MessageBox.Show(Properties.Resources.BlocksForm_AddBlock_Ошибка_добавления_блока__Количество_блоков_данного_типа_достигло_максимума_,
                        Properties.Resources.BlocksForm_AddBlock_CZG_generator, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            // The name prefix is V for virtual, A for non-digital, otherwise E, followed by the
            // block count plus one; with three blocks present, a non-virtual digital block is
            // named E4.
            string prefixName = "E";
            if (lzgBlock.IsVirtual)
                prefixName = "V";
            else if (!lzgBlock.IsDigital)
                prefixName = "A";

            var blockName = prefixName + (CZGConfig.BlockList.Count + 1)
                .ToString(System.Globalization.CultureInfo.CurrentCulture);
            CZGBlock czgBlock = new CZGBlock(null, lzgBlock, blockName, blockAddress);
            // Takes the next free cassette position from the block list when the block is created.
            czgBlock.PositionInCassette = CZGConfig.BlockList.GetFreeBlockPositionInCassette();

            var cmdName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BlocksForm_AddBlock_Добавление_блока__0_, czgBlock.LZGBlock.Name);
            CzgCommand command = new CzgCommand(cmdName);
            // Executing adds the block, refreshes the view and selects the new block. Undo
            // restores the selection captured just below, refreshing the whole document when
            // CzgDocument is set and only this view otherwise.
            command.Action = () => { CZGConfig.BlockList.Add(czgBlock); };
            command.AfterExecute += (sender, e) => { UpdateView(); CurrentBlock = czgBlock; };

            var prevSelectedBlocks = GetSelectedBlocks();

            command.AfterUndo += (sender, e) => { if (CzgDocument != null) CzgDocument.UpdateView(); else UpdateView(); SetSelectedBlocks(prevSelectedBlocks); };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Removes every selected block in one undoable command, then selects the item now at the
        /// first removed item's position, or the last item if the list has become shorter.
        /// </summary>
        private void RemoveSelectedBlocks()
        {
            IList<CZGBlock> delBlocks = GetSelectedBlocks();
            if (delBlocks.Count == 0)
                return;

            string allDelBlocksNames = string.Empty;
            // Joins entries as Name(LibraryName) separated by ", "; for blocks E1 and E2 from
            // library block X the text is "E1(X), E2(X)". The loop reads delBlocks[0] before any
            // check, which the early return above keeps valid.
            for (int i = 0; ; )
            {
                var block = delBlocks[i];
                allDelBlocksNames += block.Name + "(" + block.LZGBlock.Name + ")";
                i++;
                if (i >= delBlocks.Count)
                    break;

                allDelBlocksNames += ", ";
            }

            // Index of the first selected item. Example: with items 0..4 and items 3 and 4
            // removed, index 3 is past the three remaining items, so index 2 is selected.
            int selIndex = 0;
            for (int i = 0; i < lstVwBlocks.Items.Count; i++)
            {
                var item = lstVwBlocks.Items[i];
                if (item.Selected)
                {
                    selIndex = item.Index;
                    break;
                }
            }

            // Here ExecuteCommand takes the resource format and its arguments, and the returned
            // object's Action method receives the deletion delegate; the view is refreshed
            // directly afterwards rather than from an AfterExecute handler.
            var command = ExecuteCommand(Properties.Resources.BlocksForm_RemoveSelectedBlocks_Удаление_блоков__0_, allDelBlocksNames);
            command.Action(() =>
            {
                foreach (var block in delBlocks)
                {
                    CZGConfig.BlockList.RemoveBlock(block);
                }
            });

            UpdateView();

            if (lstVwBlocks.Items.Count > 0)
            {
                int index = selIndex < lstVwBlocks.Items.Count ? selIndex : lstVwBlocks.Items.Count - 1;
                CurrentBlock = GetListItemBlock(lstVwBlocks.Items[index]);
            }
            else
            {
                CurrentBlock = null;
            }
        }

        /// <summary>
        /// Renames the selected block unless the new name is ordinally equal to the current one,
        /// which makes the check case-sensitive. The block is held in a local so the delegate
        /// changes the block that was selected when the edit ended.
        /// </summary>
        private void ChangeCurrentBlockName(string newName)
        {
            var currentBlock = CurrentBlock;

            if (currentBlock == null)
                return;

            if (string.CompareOrdinal(newName, currentBlock.Name) == 0)
                return;
            
            var command = ExecuteCommand(Properties.Resources.BlocksForm_ChangeCurrentBlockName_Переименование_блока,
                currentBlock.Name, currentBlock.LZGBlock.Name, newName);

            command.Action(() => { currentBlock.Name = newName; });
            UpdateView();
        }

        /// <summary>
        /// Sets the selected block's address. For digital blocks, any other block of the same kind
        /// (virtual or not) that already holds that address is moved to a free one; if none is
        /// free, a CzgException is thrown from inside the command action. Example: setting E1 to 3
        /// while E2 holds 3 gives E2 whatever GetFreeBlockAddress returns.
        /// </summary>
        private void ChangeCurrentBlockAddress(int newAddress)
        {
            var currentBlock = CurrentBlock;

            if (currentBlock == null)
                return;

            if (currentBlock.Address == newAddress)
                return;

            var cmdName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BlocksForm_ChangeCurrentBlockAddress_Изменение_адреса_блока, currentBlock.Name, currentBlock.LZGBlock.Name, currentBlock.Address, newAddress);
            CzgCommand command = new CzgCommand(cmdName);

            var blockList = CZGConfig.BlockList;

            command.Action = () =>
            {
                // The address is set first, so the loop compares other blocks against the new
                // value and GetFreeBlockAddress sees it as taken.
                currentBlock.Address = newAddress;

                if (currentBlock.IsDigitalBlock)
                {
                    foreach (CZGBlock block in blockList)
                    {
                        if (block != currentBlock && block.IsVirtualBlock == currentBlock.IsVirtualBlock)
                        {
                            if (currentBlock.Address == block.Address)
                            {
                                var blockAddress = blockList.GetFreeBlockAddress(currentBlock.IsVirtualBlock);
                                if (blockAddress == 0)
                                    throw new CzgException(Properties.Resources.BlocksForm_ChangeCurrentBlockAddress_Не_найден_свободный_адрес_);

                                block.Address = blockAddress;
                            }
                        }
                    }
                }
            };

            // Only the parameters panel is redrawn, since the list shows names, not addresses.
            command.AfterExecute += (sender, e) => 
            { 
                UpdateCurrentBlockParametersView(); 
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Sets the cassette position. Position 0 is exempt from collision handling; any other
        /// value moves each other block holding the same position to
        /// GetFreeBlockPositionInCassette().
        /// </summary>
        private void ChangeCurrentBlockPositionInCassette(int newPositionInCassette)
        {
            var currentBlock = CurrentBlock;
            if (currentBlock == null)
                return;

            if (currentBlock.PositionInCassette == newPositionInCassette)
                return;

            var cmdName = string.Format(
                System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BlocksForm_ChangeCurrentBlockPositionInCassette_Изменение_позиции_в_кассете_блока, currentBlock.Name, currentBlock.LZGBlock.Name, currentBlock.PositionInCassette, newPositionInCassette
                );

            CzgCommand command = new CzgCommand(cmdName);

            var blockList = CZGConfig.BlockList;

            command.Action = () =>
            {
                currentBlock.PositionInCassette = newPositionInCassette;

                if (newPositionInCassette != 0)
                {
                    foreach (CZGBlock block in blockList.Where(b => !ReferenceEquals(b, currentBlock)))
                    {
                        if (block.PositionInCassette == currentBlock.PositionInCassette)
                            block.PositionInCassette = blockList.GetFreeBlockPositionInCassette();
                    }
                }
            };

            command.AfterExecute += (sender, e) =>
            {
                // Reselects the edited block before redrawing, so the panel shows it even if the
                // selection moved in the meantime.
                CurrentBlock = currentBlock;
                UpdateCurrentBlockParametersView();
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Changes the recept-circuit block number; unlike the address and cassette position, other
        /// blocks are not adjusted.
        /// </summary>
        private void ChangeCurrentBlockReceptBlockNumber(int newReceptBlockNumber)
        {
            var currentBlock = CurrentBlock;

            if (currentBlock == null)
                return;

            if (newReceptBlockNumber == currentBlock.ReceptBlockNumber)
                return;
                        
            var cmdName = string.Format(Melrevio.CZGForms.Properties.Resources.BlocksForm_ChangeCurrentBlockReceptBlockNumber_Изменение_у_блока__0___1___номера_блока_приёмных_цепей__с__2__на__3_, currentBlock.Name, currentBlock.LZGBlock.Name, currentBlock.ReceptBlockNumber, newReceptBlockNumber);
            CzgCommand command = new CzgCommand(cmdName);

            command.Action = () =>
            {
                currentBlock.ReceptBlockNumber = newReceptBlockNumber;
            };

            command.AfterExecute += (sender, e) =>
            {
                CurrentBlock = currentBlock;
                UpdateCurrentBlockParametersView();
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Renames one circuit through a CzgBlockCommand that is given the block. After execution
        /// the block is reselected and only that circuit's row is redrawn.
        /// </summary>
        private void ChangeCurrentBlockCircuitName(int circuitIndex, string newName)
        {
            var currentBlock = CurrentBlock;

            if (currentBlock == null)
                return;

            var blockCircuit = currentBlock.Circuits[circuitIndex];

            if (string.CompareOrdinal(newName, blockCircuit.Name) == 0)
                return;

            var cmdName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.BlocksForm_ChangeCurrentBlockCircuitName_Переименование_цепи__0__блока, circuitIndex + 1, currentBlock.Name, currentBlock.LZGBlock.Name, blockCircuit.Name, newName); 
            var command = new CzgBlockCommand(cmdName, currentBlock);

            command.Action = () => { blockCircuit.Name = newName; };

            command.AfterExecute += (sender, e) =>
            {
                CurrentBlock = currentBlock;
                UpdateCurrentBlockBitView(circuitIndex);
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Only CZGOutputBlockCircuit circuits carry a relay flag; other circuits and unchanged
        /// values are ignored.
        /// </summary>
        private void ChangeCurrentBlockCircuitRelay(int circuitIndex, bool newValue)
        {
            var currentBlock = CurrentBlock;

            if (currentBlock == null)
                return;

            var blockCircuit = currentBlock.Circuits[circuitIndex] as CZGOutputBlockCircuit;

            if (blockCircuit == null)
                return;

            if (newValue == blockCircuit.Relay)
                return;

            var command = ExecuteCommand(
                Properties.Resources.BlocksForm_ChangeCurrentBlockCircuitRelay_Изменение_состояния_реле_цепи__0__блока,
                    circuitIndex + 1, currentBlock.Name, currentBlock.LZGBlock.Name, blockCircuit.Relay, newValue);

            command.Action(() => { blockCircuit.Relay = newValue; });
        }

        /// <summary>
        /// Sets Relay on every output circuit of the selected block in one command, with OfType
        /// skipping circuits of other types.
        /// </summary>
        private void SetAllCircuitsRelayOfCurrentBlock()
        {
            var currentBlock = CurrentBlock;

            if (currentBlock == null)
                return;

            var command = ExecuteCommand(Melrevio.CZGForms.Properties.Resources.BlocksForm_SetAllCircuitsRelayOfCurrentBlock_Установка_всех_реле_блока__0___1__, currentBlock.Name, currentBlock.LZGBlock.Name);
            command.Action(() =>
            {
                var circuits = currentBlock.Circuits.OfType<CZGOutputBlockCircuit>();
                
                foreach (var blockCircuit in circuits)
                {
                    blockCircuit.Relay = true;
                }
            });
            UpdateView();
        }

        /// <summary>
        /// Clears Relay on every output circuit in one command, then reselects the block and
        /// refreshes the view.
        /// </summary>
        private void ResetAllCircuitsRelayOfCurrentBlock()
        {
            var currentBlock = CurrentBlock;

            if (currentBlock == null)
                return;

            var cmdName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.BlocksForm_ResetAllCircuitsRelayOfCurrentBlock_Сброс_всех_реле_блока__0___1__, currentBlock.Name, currentBlock.LZGBlock.Name); 
            var command = new CzgCommand(cmdName);

            command.Action = () =>
            {
                var circuits = currentBlock.Circuits.OfType<CZGOutputBlockCircuit>();

                foreach (var blockCircuit in circuits)
                {
                    blockCircuit.Relay = false;
                }
            };

            command.AfterExecute += (sender, e) =>
            {
                CurrentBlock = currentBlock;
                UpdateView();
            };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Creates and disposes the diagnostic output form, returning true only when its Execute
        /// returns true.
        /// </summary>
        private static bool EditDiagnosticBits(CZGConfig czgConfig)
        {
            using (var form = new DiagnosticOutputToBlocksForm())
            {
                if (form.Execute(czgConfig))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Refills the recept-number choices with 1 to ReceptBlocksCount each time editing starts,
        /// so they match the current count even if it changed since the last refresh.
        /// </summary>
        private void dataGrdVwBlockGeneralParameters_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var grdVwBlockGeneral = (DataGridView)sender;
            #region Обработка номера блока приёмных цепей
            if (e.ColumnIndex == 1)
            {
                if (e.RowIndex == ReceptCircuitBlockNumberRowIndex)
                {
                    var cell = (DataGridViewComboBoxCell)grdVwBlockGeneral.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    cell.Items.Clear();
                    for (int i = 1; i <= CZGConfig.BlockList.ReceptBlocksCount; i++)
                        cell.Items.Add(i);
                }
            }
            #endregion
        }

        /// <summary>
        /// Routes a finished edit in column 1 to the matching change method by row index. The combo
        /// box and position cells hold ints because their ValueType was set to int in the
        /// constructor. An empty address is ignored.
        /// </summary>
        private void dataGrdVwBlockGeneralParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (CurrentBlock == null)
                return;

            var grdVwBlockGeneral = (DataGridView)sender;
            #region Обработка параметров блока
            if (e.ColumnIndex == 1)
            {
                if (e.RowIndex == BlockNameRowIndex) // Имя блока
                {
                    ChangeCurrentBlockName((string)grdVwBlockGeneral[e.ColumnIndex, e.RowIndex].Value);
                }
                else if (e.RowIndex == BlockAddressRowIndex) // Адрес блока
                {
                    if (grdVwBlockGeneral[e.ColumnIndex, e.RowIndex].Value != null)
                    {
                        ChangeCurrentBlockAddress((int)grdVwBlockGeneral[e.ColumnIndex, e.RowIndex].Value);
                    }
                }
                else if (e.RowIndex == BlockPositionInCassetteRowIndex) // Позиция блока в кассете
                {
                    ChangeCurrentBlockPositionInCassette((int)grdVwBlockGeneral.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                }
                else if (e.RowIndex == ReceptCircuitBlockNumberRowIndex)
                {
                    ChangeCurrentBlockReceptBlockNumber((int)grdVwBlockGeneral[1, e.RowIndex].Value);
                }
            }
            #endregion
        }

        /// <summary>
        /// Rejects a block name that is empty after trimming, and a cassette position that is not
        /// an int or is negative. Unparsable text is mapped to -1, so both position cases share one
        /// message. Setting Cancel keeps the cell in edit mode.
        /// </summary>
        private void dataGrdVwBlockGeneralParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                string errMessage = string.Empty;

                if (e.RowIndex == BlockNameRowIndex) // Имя блока
                {
                    string strFormattedValue = e.FormattedValue.ToString().Trim();
                    if (string.IsNullOrEmpty(strFormattedValue))
                        errMessage = Melrevio.CZGForms.Properties.Resources.BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Пустая_строка_не_допустима_в_качестве_имени_блока__Повторите_ввод_названия_блока_;
                }
                else if (e.RowIndex == BlockPositionInCassetteRowIndex) // Позиция блока в кассете
                {
                    int positionInCassette;
                    if (!int.TryParse(e.FormattedValue.ToString(), out positionInCassette))
                        positionInCassette = -1;
                    if (positionInCassette < 0)
                    {
                        errMessage = Melrevio.CZGForms.Properties.Resources.BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Неверно_введена_позиция_блока_в_кассете__Введите_целое_неотрицательное_число_;
                    }
                }

                if (!string.IsNullOrEmpty(errMessage))
                {
                    MessageBox.Show(errMessage, Melrevio.CZGForms.Properties.Resources.BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Редактор_блоков, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Stores block names trimmed, so "  E1 " is saved as "E1"; ParsingApplied tells the grid
        /// not to apply its own parsing.
        /// </summary>
        private void dataGrdVwBlockGeneralParameters_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                if (e.RowIndex == BlockNameRowIndex) // Название блока
                {
                    e.Value = (e.Value ?? string.Empty).ToString().Trim();
                    e.ParsingApplied = true;
                }
            }
        }

        /// <summary>
        /// Column 1 edits rename the circuit and column 2 edits change its relay flag. The row is
        /// redrawn afterwards in every case, so a cell whose edit produced no command shows the
        /// block's actual value again.
        /// </summary>
        private void dataGrdVwBlockBits_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (CurrentBlock == null)
                return;

            var rowIndex = e.RowIndex;
            var columnIndex = e.ColumnIndex;
            var grdVwBlockBits = (DataGridView)sender;

            if (columnIndex == 1)
            {
                ChangeCurrentBlockCircuitName(rowIndex, (string)grdVwBlockBits[columnIndex, rowIndex].Value);
            }
            else if (columnIndex == 2)
            {
                // The relay change is attempted only for output circuits; other circuits have a
                // read-only text cell in that column.
                if (CurrentBlock.Circuits[rowIndex] is CZGOutputBlockCircuit)
                {
                    ChangeCurrentBlockCircuitRelay(
                        rowIndex, (bool)grdVwBlockBits[columnIndex, rowIndex].FormattedValue);
                }
            }

            UpdateCurrentBlockBitView(rowIndex);
        }

        /// <summary>
        /// Trims circuit names in column 1, skipping negative row indices.
        /// </summary>
        private void dataGrdVwBlockBits_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == 1)
            {
                e.Value = (e.Value ?? string.Empty).ToString().Trim();
                e.ParsingApplied = true;
            }
        }

        private void tlStrpBtnDiagnosticOutput_Click(object sender, EventArgs e)
        {
            ExecuteDiagnosticBitsEditor(CZGConfig);
        }

        /// <summary>
        /// Accepts drags carrying an LZGBlock as a copy; other data leaves the effect unchanged.
        /// </summary>
        private void BlocksForm_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(LZGBlock)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Each dropped LZGBlock becomes a new block through AddBlock.
        /// </summary>
        private void BlocksForm_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(LZGBlock)))
            {
                e.Effect = DragDropEffects.Copy;
                LZGBlock lzgBlock = (LZGBlock)e.Data.GetData(typeof(LZGBlock));
                AddBlock(lzgBlock);
            }
        }
        
        /// <summary>
        /// Set on each list resize and cleared on the next idle pass, so the column is auto-sized
        /// once per run of resizes instead of inside every Resize event.
        /// </summary>
        private bool m_lstVwBlocksResized;

        private void lstVwBlocks_Resize(object sender, EventArgs e)
        {
            m_lstVwBlocksResized = true;
        }

        private void lstVwBlocks_SelectedIndexChanged(object sender, EventArgs e)
        {
            var lstView = (ListView)sender;
            
            // Fix bug, when show save dialog etc second clicking to the blocks listview not interpreting as clicking.
            lstView.Select();

            // When nothing is selected but blocks exist, the panel is left as it is, so it is
            // hidden only when the list is empty.
            if (CurrentBlock == null && CZGConfig.BlockList.Count > 0)
                return;

            UpdateCurrentBlockParametersView();
        }

        private void actDelBlocks_Execute(object sender, EventArgs e)
        {
            RemoveSelectedBlocks();
        }

        /// <summary>
        /// Enables delete only while at least one block is selected.
        /// </summary>
        private void actDelBlocks_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = GetSelectedBlocks().Count > 0;
        }

        /// <summary>
        /// Selects the first item when the form is first shown, if there is one.
        /// </summary>
        private void BlocksForm_Shown(object sender, EventArgs e)
        {
            if (lstVwBlocks.Items.Count > 0)
            {
                CurrentBlock = (CZGBlock)lstVwBlocks.Items[0].Tag;
            }
        }

        private void actSetAllBlockCircuitsRelays_Execute(object sender, EventArgs e)
        {
            SetAllCircuitsRelayOfCurrentBlock();
        }

        private void actResetAllBlockCircuitsRelays_Execute(object sender, EventArgs e)
        {
            ResetAllCircuitsRelayOfCurrentBlock();
        }

        /// <summary>
        /// Opens the import options form with block import allowed and passes it, with this view's
        /// configuration, to ImportShkafInputsTable; the options form is disposed afterwards.
        /// </summary>
        private void toolStripMenuItemImportBlocksFromShkafInputsTable_Click(object sender, EventArgs e)
        {
            using (var importOptionsForm = new Melrevio.CzgServices.CZGImport.ImportShkafInputTableOptionsForm())
            {
                importOptionsForm.AllowImportBlocks = true;

                ImportShkafInputsTable(importOptionsForm, this.CZGConfig);
            }
        }

        /// <summary>
        /// Sizes the single column to its header only when a resize was flagged since the last idle
        /// pass.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (m_lstVwBlocksResized)
            {
                lstVwBlocks.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
                m_lstVwBlocksResized = false;
            }
        }

        /// <summary>
        /// Orders list items by comparing their text with BlockNameComparer.
        /// </summary>
        private class BlockListItemByNameComparer : System.Collections.Generic.Comparer<System.Windows.Forms.ListViewItem>
        {
            private BlockNameComparer m_BlockNameComparer = new BlockNameComparer();

            public override int Compare(System.Windows.Forms.ListViewItem x, System.Windows.Forms.ListViewItem y)
            {
                return m_BlockNameComparer.Compare(x.Text, y.Text);
            }
        }

        /// <summary>
        /// Cancels the list's context menu, which holds delete and import, unless the full or all
        /// generator version is active.
        /// </summary>
        private void cntxtMnuStrpBlocksList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !IsAllGeneratorVersion && !IsFullGeneratorVersion;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup of controls, resources, action bindings and event handlers. The delete
        /// action is bound to both the toolbar button and the list's context menu item, and the two
        /// relay actions to the bits grid's context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlocksForm));
            System.Windows.Forms.DataGridViewCellStyle generalHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle generalCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle captionColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle bitNumberColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstVwBlocks = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.cntxtMnuStrpBlocksList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportBlocksFromShkafInputsTable = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tlBtnDeleteBlocks = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDiagnosticOutput = new System.Windows.Forms.ToolStripButton();
            this.grpBxBlockParameters = new System.Windows.Forms.GroupBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dataGrdVwBlockGeneralParameters = new System.Windows.Forms.DataGridView();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.dataGrdVwBlockBits = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cntxtMnuStrpBlockBits = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.eToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actDelBlocks = new Crad.Windows.Forms.Actions.Action();
            this.actSetAllBlockCircuitsRelays = new Crad.Windows.Forms.Actions.Action();
            this.actResetAllBlockCircuitsRelays = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cntxtMnuStrpBlocksList.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.grpBxBlockParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockGeneralParameters)).BeginInit();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockBits)).BeginInit();
            this.cntxtMnuStrpBlockBits.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lstVwBlocks);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grpBxBlockParameters);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // lstVwBlocks
            // 
            resources.ApplyResources(this.lstVwBlocks, "lstVwBlocks");
            this.lstVwBlocks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lstVwBlocks.ContextMenuStrip = this.cntxtMnuStrpBlocksList;
            this.lstVwBlocks.FullRowSelect = true;
            this.lstVwBlocks.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstVwBlocks.HideSelection = false;
            this.lstVwBlocks.Name = "lstVwBlocks";
            this.lstVwBlocks.SmallImageList = this.imageList1;
            this.lstVwBlocks.UseCompatibleStateImageBehavior = false;
            this.lstVwBlocks.View = System.Windows.Forms.View.Details;
            this.lstVwBlocks.SelectedIndexChanged += new System.EventHandler(this.lstVwBlocks_SelectedIndexChanged);
            this.lstVwBlocks.Resize += new System.EventHandler(this.lstVwBlocks_Resize);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // cntxtMnuStrpBlocksList
            // 
            this.cntxtMnuStrpBlocksList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItemImportBlocksFromShkafInputsTable});
            this.cntxtMnuStrpBlocksList.Name = "cntxtMnuStrpBlocksList";
            resources.ApplyResources(this.cntxtMnuStrpBlocksList, "cntxtMnuStrpBlocksList");
            this.cntxtMnuStrpBlocksList.Opening += new System.ComponentModel.CancelEventHandler(this.cntxtMnuStrpBlocksList_Opening);
            // 
            // toolStripMenuItem6
            // 
            this.actionList1.SetAction(this.toolStripMenuItem6, this.actDelBlocks);
            this.toolStripMenuItem6.Image = Melrevio.CZGForms.Properties.Resources.Delete;
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // toolStripMenuItemImportBlocksFromShkafInputsTable
            // 
            this.toolStripMenuItemImportBlocksFromShkafInputsTable.Name = "toolStripMenuItemImportBlocksFromShkafInputsTable";
            resources.ApplyResources(this.toolStripMenuItemImportBlocksFromShkafInputsTable, "toolStripMenuItemImportBlocksFromShkafInputsTable");
            this.toolStripMenuItemImportBlocksFromShkafInputsTable.Click += new System.EventHandler(this.toolStripMenuItemImportBlocksFromShkafInputsTable_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlBtnDeleteBlocks,
            this.tlStrpBtnDiagnosticOutput});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tlBtnDeleteBlocks
            // 
            this.actionList1.SetAction(this.tlBtnDeleteBlocks, this.actDelBlocks);
            this.tlBtnDeleteBlocks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlBtnDeleteBlocks.Image = Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.tlBtnDeleteBlocks, "tlBtnDeleteBlocks");
            this.tlBtnDeleteBlocks.Name = "tlBtnDeleteBlocks";
            // 
            // tlStrpBtnDiagnosticOutput
            // 
            this.tlStrpBtnDiagnosticOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnDiagnosticOutput.Image = Melrevio.CZGForms.Properties.Resources.DiagnosticToBlock;
            resources.ApplyResources(this.tlStrpBtnDiagnosticOutput, "tlStrpBtnDiagnosticOutput");
            this.tlStrpBtnDiagnosticOutput.Name = "tlStrpBtnDiagnosticOutput";
            this.tlStrpBtnDiagnosticOutput.Click += new System.EventHandler(this.tlStrpBtnDiagnosticOutput_Click);
            // 
            // grpBxBlockParameters
            // 
            this.grpBxBlockParameters.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.grpBxBlockParameters, "grpBxBlockParameters");
            this.grpBxBlockParameters.Name = "grpBxBlockParameters";
            this.grpBxBlockParameters.TabStop = false;
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dataGrdVwBlockGeneralParameters);
            this.splitContainer2.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.label1);
            this.splitContainer2.Panel2.Controls.Add(this.panel10);
            // 
            // dataGrdVwBlockGeneralParameters
            // 
            this.dataGrdVwBlockGeneralParameters.AllowUserToAddRows = false;
            this.dataGrdVwBlockGeneralParameters.AllowUserToDeleteRows = false;
            this.dataGrdVwBlockGeneralParameters.AllowUserToOrderColumns = true;
            this.dataGrdVwBlockGeneralParameters.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGrdVwBlockGeneralParameters, "dataGrdVwBlockGeneralParameters");
            generalHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            generalHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            generalHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            generalHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            generalHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            generalHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            generalHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrdVwBlockGeneralParameters.ColumnHeadersDefaultCellStyle = generalHeaderStyle;
            this.dataGrdVwBlockGeneralParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrdVwBlockGeneralParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column4,
            this.Column5});
            generalCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            generalCellStyle.BackColor = System.Drawing.SystemColors.Window;
            generalCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            generalCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            generalCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            generalCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            generalCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrdVwBlockGeneralParameters.DefaultCellStyle = generalCellStyle;
            this.dataGrdVwBlockGeneralParameters.MultiSelect = false;
            this.dataGrdVwBlockGeneralParameters.Name = "dataGrdVwBlockGeneralParameters";
            this.dataGrdVwBlockGeneralParameters.RowHeadersVisible = false;
            this.dataGrdVwBlockGeneralParameters.RowTemplate.Height = 18;
            this.dataGrdVwBlockGeneralParameters.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGrdVwBlockGeneralParameters_CellBeginEdit);
            this.dataGrdVwBlockGeneralParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrdVwBlockGeneralParameters_CellEndEdit);
            this.dataGrdVwBlockGeneralParameters.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGrdVwBlockGeneralParameters_CellParsing);
            this.dataGrdVwBlockGeneralParameters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGrdVwBlockGeneralParameters_CellValidating);
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            captionColumnStyle.BackColor = System.Drawing.SystemColors.Control;
            this.Column4.DefaultCellStyle = captionColumnStyle;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel10
            // 
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.dataGrdVwBlockBits);
            this.panel10.Name = "panel10";
            // 
            // dataGrdVwBlockBits
            // 
            this.dataGrdVwBlockBits.AllowUserToAddRows = false;
            this.dataGrdVwBlockBits.AllowUserToDeleteRows = false;
            this.dataGrdVwBlockBits.AllowUserToResizeRows = false;
            this.dataGrdVwBlockBits.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGrdVwBlockBits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrdVwBlockBits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dataGrdVwBlockBits.ContextMenuStrip = this.cntxtMnuStrpBlockBits;
            resources.ApplyResources(this.dataGrdVwBlockBits, "dataGrdVwBlockBits");
            this.dataGrdVwBlockBits.Name = "dataGrdVwBlockBits";
            this.dataGrdVwBlockBits.RowHeadersVisible = false;
            this.dataGrdVwBlockBits.RowTemplate.Height = 18;
            this.dataGrdVwBlockBits.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrdVwBlockBits_CellEndEdit);
            this.dataGrdVwBlockBits.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGrdVwBlockBits_CellParsing);
            // 
            // Column1
            // 
            bitNumberColumnStyle.BackColor = System.Drawing.SystemColors.Control;
            this.Column1.DefaultCellStyle = bitNumberColumnStyle;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // cntxtMnuStrpBlockBits
            // 
            this.cntxtMnuStrpBlockBits.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.eToolStripMenuItem});
            this.cntxtMnuStrpBlockBits.Name = "cntxtMnuStrpBlockBits";
            resources.ApplyResources(this.cntxtMnuStrpBlockBits, "cntxtMnuStrpBlockBits");
            // 
            // toolStripMenuItem5
            // 
            this.actionList1.SetAction(this.toolStripMenuItem5, this.actSetAllBlockCircuitsRelays);
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // eToolStripMenuItem
            // 
            this.actionList1.SetAction(this.eToolStripMenuItem, this.actResetAllBlockCircuitsRelays);
            this.eToolStripMenuItem.Name = "eToolStripMenuItem";
            resources.ApplyResources(this.eToolStripMenuItem, "eToolStripMenuItem");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actDelBlocks);
            this.actionList1.Actions.Add(this.actSetAllBlockCircuitsRelays);
            this.actionList1.Actions.Add(this.actResetAllBlockCircuitsRelays);
            this.actionList1.ContainerControl = this;
            // 
            // actDelBlocks
            // 
            this.actDelBlocks.Image = Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actDelBlocks, "actDelBlocks");
            this.actDelBlocks.Execute += new System.EventHandler(this.actDelBlocks_Execute);
            this.actDelBlocks.Update += new System.EventHandler(this.actDelBlocks_Update);
            // 
            // actSetAllBlockCircuitsRelays
            // 
            resources.ApplyResources(this.actSetAllBlockCircuitsRelays, "actSetAllBlockCircuitsRelays");
            this.actSetAllBlockCircuitsRelays.Execute += new System.EventHandler(this.actSetAllBlockCircuitsRelays_Execute);
            // 
            // actResetAllBlockCircuitsRelays
            // 
            resources.ApplyResources(this.actResetAllBlockCircuitsRelays, "actResetAllBlockCircuitsRelays");
            this.actResetAllBlockCircuitsRelays.Execute += new System.EventHandler(this.actResetAllBlockCircuitsRelays_Execute);
            // 
            // BlocksForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "BlocksForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.Shown += new System.EventHandler(this.BlocksForm_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.BlocksForm_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.BlocksForm_DragOver);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.cntxtMnuStrpBlocksList.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.grpBxBlockParameters.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockGeneralParameters)).EndInit();
            this.panel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockBits)).EndInit();
            this.cntxtMnuStrpBlockBits.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// Row layout of the general-parameters grid. The constructor creates
        /// BlockGeneralParametersCount rows, so the indices below must stay within 0 to 4 and match
        /// the captions it assigns.
        /// </summary>
        private const int BlockGeneralParametersCount = 5;

        private const int BlockNameRowIndex = 0;
        private const int LZGBlockRowIndex = 1;
        private const int BlockAddressRowIndex = 2;
        private const int BlockPositionInCassetteRowIndex = 3;
        private const int ReceptCircuitBlockNumberRowIndex = 4;

        /// <summary>
        /// Bits grid columns: 0 shows the row number, 1 the circuit name, 2 the relay flag.
        /// </summary>
        private const int ColIndex_BlockCircuitName = 1;
        private const int ColIndex_BlockCircuitRelay = 2;
    }
}
