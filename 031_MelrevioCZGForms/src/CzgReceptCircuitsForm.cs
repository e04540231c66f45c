/*
 * Shows the receive circuits of the loaded configuration as rows of a DataGridView, and turns each
 * user edit into a command run through ExecuteCommand. OnInitalizing loads the cabinet input and
 * library switch lists. The wiring overrides subscribe to block-list and cabinet-input events,
 * which, like OnUpdatingView, rebuild the grid through UpdateReceptCircuitsList or, for a
 * CzgConfig2 that supports BI blocks, through UpdateReceptCircuistList2. Cell, mouse and key
 * handlers send each column to a Change... method, which compares the new value with the model and
 * issues no command when nothing differs. The virtual members in the Weaved Methods region read
 * circuits from the CZGConfig block list, and a subclass can override them to use another source.
 * A grid row index is used directly as the receive-circuit index, so rows must stay in the order
 * of the circuit source.
 */
#region
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Melrevio.CzgServices.TransactionService;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib;
using Melrevio.CZGForms.Properties;
#endregion

namespace Melrevio.CZGForms
{
    public class CzgReceptCircuitsForm : CzgDocumentViewBase
    {
        #region Private Fileds

        /// <summary>
        /// Holds two images: index 0 is shown when a circuit's ValueOnDeactivate is false and index
        /// 1 when it is true (see UpdateReceptCircuitValueOnDeactivateView).
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBxWorkDt;
        private System.Windows.Forms.TextBox txtBxReturnDt;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Data source of the switch-type combo column. The constructor binds it to the presenter
        /// type, and OnInitalizing replaces it with a list of presenters built from the library
        /// cabinet elements.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSrcLibShkafSwitches;
        protected System.Windows.Forms.DataGridView dtGrdVwReceptCircuits;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actMoveBlockUp;
        private Crad.Windows.Forms.Actions.Action actMoveBlockDown;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private Label label4;
        /// <summary>
        /// Three-state box; its click handler applies one EnableInverse value to all circuits
        /// through ChangeReceptCircuitEnableInverseAll.
        /// </summary>
        protected CheckBox checkBoxEnableInverse;
        private DataGridViewTextBoxColumn clmnNumb;
        /// <summary>
        /// Extended text column. Its cells carry RowSpan and vertical text, so one cell labels the
        /// whole run of rows in a category.
        /// </summary>
        private DataGridViewTextBoxColumnEx clmnBlockCategory;
        /// <summary>
        /// Same extended column type as the category column; one spanning cell per block shows
        /// "Name (LzgName)".
        /// </summary>
        private DataGridViewTextBoxColumnEx clmnBlockName;
        private DataGridViewTextBoxColumn clmnBitNumber;
        protected DataGridViewTextBoxColumn clmnName;
        protected DataGridViewCheckBoxColumn clmnReceptCircuitDisableAllowed;
        private DataGridViewCheckBoxColumn clmnReceptCircuitEnabled;
        /// <summary>
        /// Image column, not a check box: its value is toggled by the mouse-down and Space key
        /// handlers rather than by an edit.
        /// </summary>
        private DataGridViewImageColumn clmnReceptCircuitValueWhenDisabled;
        protected DataGridViewCheckBoxNoCacheColumn ColumnEnableInverse;
        protected DataGridViewCheckBoxNoCacheColumn ColumnInverse;
        private DataGridViewComboBoxColumn clmnShkafDigitalInput;
        private DataGridViewComboBoxColumn clmnShkafSwitchType;
        private DataGridViewTextBoxColumn clmnSwitchName;
        private DataGridViewComboBoxColumn clmnShkafSwitchActiveState;
        /// <summary>
        /// Per-circuit work delay in ms. The constructor sets ValueType to int, and CellEndEdit
        /// casts the committed value to int.
        /// </summary>
        private DataGridViewTextBoxColumn columnWorkDtInMs;
        /// <summary>
        /// Per-circuit return delay. The constructor hides it, and
        /// ShowReturnDtsForEachReceptCircuit makes it visible again.
        /// </summary>
        private DataGridViewTextBoxColumn columnReturnDtInMs;

        #endregion

        /// <summary>
        /// Assigned in OnInitalizing; UpdateShkafDigitalInputList builds the cabinet-input combo
        /// list from it, so that list can only be built after initialization.
        /// </summary>
        protected CzgDigitalCabinetInputList DigitalCabinetInputList { get; private set; }
        /// <summary>
        /// Maps the return-delay summary box's ReadOnly flag to an "allowed" flag, so true means
        /// the box is editable.
        /// </summary>
        protected bool ChangeReturnDtAllowed { get { return !txtBxReturnDt.ReadOnly; } set { txtBxReturnDt.ReadOnly = !value; } }

        /// <summary>
        /// Builds the designer controls, then prepares the combo columns so they can bind before
        /// any configuration is loaded.
        /// </summary>
        public CzgReceptCircuitsForm()
        {
            InitializeComponent();

            // The return-delay summary box starts read-only and the per-row return column starts
            // hidden. ChangeReturnDtAllowed and ShowReturnDtsForEachReceptCircuit open them again.
            ChangeReturnDtAllowed = false;
            HideReturnDtsForEachReceptCircuit();

            // Binding to the type gives the combo column the presenter's property schema while
            // there is no data yet; OnInitalizing later swaps in the real list.
            bindingSrcLibShkafSwitches.DataSource = typeof (LibCabinetSwitchPresenter);
            // GetMemberName.Of takes the property name from a lambda, so these Value/Display
            // members follow renames of the presenter properties.
            clmnShkafSwitchType.ValueMember = GetMemberName.Of<LibCabinetSwitchPresenter>(x => x.LibCabinetSwitch);
            clmnShkafSwitchType.DataSource = bindingSrcLibShkafSwitches;
            clmnShkafSwitchType.DisplayMember = GetMemberName.Of<LibCabinetSwitchPresenter>(x => x.Title);
            clmnShkafSwitchActiveState.ValueMember = GetMemberName.Of<CabinetSwitchStatePresenter>(x => x.SwitchState);
            clmnShkafSwitchActiveState.DisplayMember = GetMemberName.Of<CabinetSwitchStatePresenter>(x => x.Title);

            // Both delay columns hold int values; CellEndEdit and the Change...Dt methods rely on
            // that type.
            columnWorkDtInMs.ValueType = columnReturnDtInMs.ValueType = typeof (int);
        }

        /// <summary>
        /// Runs after the base initialization, once CZGConfig is available, and loads the lists
        /// that the rebuilds and combo columns read.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            DigitalCabinetInputList = CZGConfig.GetComponent<CzgDigitalCabinetInputList>();
            // Enumerable.Repeat puts one null element first, so the switch combo begins with a
            // "none" entry that the presenter titles with the none resource. Union also drops any
            // duplicate elements of the library list.
            bindingSrcLibShkafSwitches.DataSource =
                Enumerable.Repeat<LzgCabinetElement>(null, 1)
                    .Union(CZGConfig.LZGConfig.CabinetElementList)
                    .Select(lzgShkafElement => new LibCabinetSwitchPresenter(lzgShkafElement))
                    .ToList();
            // The four cabinet columns (input, switch type, switch name, active state) are hidden
            // here; none of the code shown makes them visible again.
            HideShkafTerminalsPart();

            clmnReceptCircuitDisableAllowed.Visible = CZGConfig.CzgVersion < "4.3.0.0";
            ColumnInverse.Visible = CZGConfig.CzgVersion >= "4.3.0.1";
        }

        // ReceptCircuitsView2 wires only the base view's events through these, skipping this form's own.
        protected void BaseOnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();
        }

        protected void BaseOnUnwiringCzgEvents()
        {
            base.OnUnwiringCzgEvents();
        }

        /// <summary>
        /// Subscribes after the base wiring. The cast throws if CZGConfig is not a CZGConfig.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();

            var czgConfig = (CZGConfig) CZGConfig;
            czgConfig.BlockList.BlockAdded += BlockList_BlockAddedOrRemoved;
            czgConfig.BlockList.BlockRemoved += BlockList_BlockAddedOrRemoved;
            czgConfig.BlockList.BlockCircuitNameChanged += BlockList_BlockCircuitNameChanged;
            czgConfig.BlockList.ReceptBlockNumberChanged += BlockList_ReceptBlockNumberChanged;
            czgConfig.BlockList.ReceptCircuitCabinetInputChanged += BlockListReceptCircuitCabinetInputChanged;
            czgConfig.DigitalCabinetInputList.DigitalCabinetInputAdded += DigitalCabinetInputListDigitalCabinetInputAdded;
            czgConfig.DigitalCabinetInputList.DigitalCabinetInputRemoved += DigitalCabinetInputListDigitalCabinetInputRemoved;
            czgConfig.DigitalCabinetInputList.DigitalCabinetInputNameChanged += DigitalCabinetInputListDigitalCabinetInputNameChanged;
        }

        /// <summary>
        /// Removes the same eight handlers that OnWiringCzgEvents added, then lets the base unwire
        /// last, mirroring the wiring order.
        /// </summary>
        protected override void OnUnwiringCzgEvents()
        {
            var czgConfig = (CZGConfig)CZGConfig;
            czgConfig.BlockList.BlockAdded -= BlockList_BlockAddedOrRemoved;
            czgConfig.BlockList.BlockRemoved -= BlockList_BlockAddedOrRemoved;
            czgConfig.BlockList.BlockCircuitNameChanged -= BlockList_BlockCircuitNameChanged;
            czgConfig.BlockList.ReceptBlockNumberChanged -= BlockList_ReceptBlockNumberChanged;
            czgConfig.BlockList.ReceptCircuitCabinetInputChanged -= BlockListReceptCircuitCabinetInputChanged;
            czgConfig.DigitalCabinetInputList.DigitalCabinetInputAdded -= DigitalCabinetInputListDigitalCabinetInputAdded;
            czgConfig.DigitalCabinetInputList.DigitalCabinetInputRemoved -= DigitalCabinetInputListDigitalCabinetInputRemoved;
            czgConfig.DigitalCabinetInputList.DigitalCabinetInputNameChanged -= DigitalCabinetInputListDigitalCabinetInputNameChanged;

            base.OnUnwiringCzgEvents();
        }

        /// <summary>
        /// A rename triggers a full rebuild only when the renamed circuit is of the receive-block
        /// type; other circuit renames leave the grid alone.
        /// </summary>
        void BlockList_BlockCircuitNameChanged(object sender, CzgBlockCircuitEventArgs e)
        {
            var circuit = e.Circuit;
            if (circuit.LZGCircuit.EightType == Block8Type.ReceptBlock)
                UpdateReceptCircuitsList();
        }

        /// <summary>
        /// One handler serves both BlockAdded and BlockRemoved, because either can change the row
        /// count and the block grouping.
        /// </summary>
        void BlockList_BlockAddedOrRemoved(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            UpdateReceptCircuitsList();
        }

        private void BlockList_ReceptBlockNumberChanged(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            UpdateReceptCircuitsList();
        }

        /// <summary>
        /// Refreshes only one row. It depends on the grid row for a circuit having the same index
        /// as that circuit in BlockList.ReceptCircuits.
        /// </summary>
        void BlockListReceptCircuitCabinetInputChanged(object sender, CzgObjectEventArgs<CZGReceptCircuit> e)
        {
            var czgConfig = (CZGConfig)CZGConfig;
            var index = czgConfig.BlockList.ReceptCircuits.IndexOf(e.Element);
            UpdateReceptCircuitShkafInputView(index);
        }

        /// <summary>
        /// Adding, removing or renaming a cabinet input only rebuilds the input combo list; the row
        /// values stay the same objects.
        /// </summary>
        private void DigitalCabinetInputListDigitalCabinetInputAdded(object sender, CzgElementEventArgs<CzgDigitalCabinetInput> e)
        {
            UpdateShkafDigitalInputList();
        }

        private void DigitalCabinetInputListDigitalCabinetInputRemoved(object sender, CzgElementEventArgs<CzgDigitalCabinetInput> e)
        {
            UpdateShkafDigitalInputList();
        }

        private void DigitalCabinetInputListDigitalCabinetInputNameChanged(object sender, CzgElementEventArgs<CzgDigitalCabinetInput> e)
        {
            UpdateShkafDigitalInputList();
        }

        /// <summary>
        /// Hides the unused tail of the "VInput_OpKeys" virtual-input block. The block's row range
        /// is [prevBlockStartRow, endRow), and only as many rows stay visible as the indication
        /// block's operational key has entries. Any other block, or a config that is not CzgConfig2
        /// or has no indication block, hides nothing.
        /// </summary>
        private void HideRows(ICzgBlock prevBlock, int prevBlockStartRow, int endRow)
        {
            CzgConfig2 config2;
            if (prevBlock is CzgVirtualInputsBlock && prevBlock.LzgName.Equals("VInput_OpKeys") && (config2 = CZGConfig as CzgConfig2) != null && config2.BlockList.IndicationBlock != null)
            {
				// OperationalKey is stored 1-based; subtracting 1 gives the list index, so a value
				// of 0 becomes -1 and the range check below yields null.
				var opKeyNumber = config2.BlockList.IndicationBlock.LzgBlock.OperationalKey - 1;

                var operationalKey = config2.LZGConfig.OperationalKeysList.Count > opKeyNumber && opKeyNumber >= 0
                    ? config2.LZGConfig.OperationalKeysList[opKeyNumber]
                    : null;
				if (operationalKey != null)
				{
					// Example: a block occupying rows 10 to 25 (endRow 26) with a key of 4 entries
					// keeps rows 10 to 13 and hides rows 14 to 25.
					for (var i = prevBlockStartRow + operationalKey.Count; i < endRow; i++)
						dtGrdVwReceptCircuits.Rows[i].Visible = false;
				}	
            }
        }

        /// <summary>
        /// Full refresh. It commits any open edit, picks the rebuild path by config type, then
        /// enables and fills the delay summary boxes.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            // Autosizing of these columns is switched off while rows are filled;
            // UpdateReceptCircuitsList sets header-based sizing again when it finishes.
            clmnNumb.AutoSizeMode = clmnName.AutoSizeMode = 
            clmnReceptCircuitDisableAllowed.AutoSizeMode = clmnReceptCircuitEnabled.AutoSizeMode = 
            clmnReceptCircuitValueWhenDisabled.AutoSizeMode = ColumnInverse.AutoSizeMode = 
                DataGridViewAutoSizeColumnMode.NotSet;
            // Commits a cell edit in progress before the rows are rewritten under it.
            dtGrdVwReceptCircuits.EndEdit();

            var czgConfig = CZGConfig;
            var czgConfig2 = czgConfig as CzgConfig2;
            // A CzgConfig2 that reports BlockBISupported gets the grouped layout built from
            // digital blocks. Every other config uses the per-circuit walk.
            if(czgConfig2 != null && czgConfig2.BlockBISupported())
                UpdateReceptCircuistList2(czgConfig2);
            else
                UpdateReceptCircuitsList();

            txtBxWorkDt.Enabled = txtBxReturnDt.Enabled = czgConfig.CzgVersion >= "4.0.3.0";
            UpdateSummaryDtsView();
        }

        /// <summary>
        /// Fills rows by walking digital blocks (each with its extended blocks) instead of walking
        /// ReceptCircuits. The rows get their values in block order, while the per-row helpers it
        /// calls still read circuits through GetReceptCircuit by row index. Category cells are
        /// placed from counts, before the walk starts.
        /// </summary>
        private void UpdateReceptCircuistList2(CzgConfig2 config2)
        {
            dtGrdVwReceptCircuits.RowCount = ReceptCircuitsCount;
            if (ReceptCircuitsCount == 0)
                return;
            // Running row index shared across all blocks; each receive circuit written advances it
            // by one.
            int iReceptCircuitcount = 0;

            // Rows from virtual-input blocks are taken to be the last rows of the grid, so the
            // hardware category spans the rows before them.
            var backplateDigitalInputsBlocksCount = config2.BlockList.VirtualInputsBlockList.Sum(x => x.CircuitCount);
            var wfBlock = config2.BlockList.WaveFaultBlock;
            var cell = (DataGridViewTextBoxCellEx)dtGrdVwReceptCircuits[clmnBlockCategory.Index, 0];
            cell.IsVerticalTextOrientation = true;
            // Example: 40 rows with 16 from virtual-input blocks. The first category cell at row 0
            // spans 24 rows and the second starts at row 24 and spans 16. If every row were
            // virtual, the span falls back to 1 and the second cell is also row 0, so its value
            // and span of 40 overwrite the first.
            int rowSpan = ReceptCircuitsCount - backplateDigitalInputsBlocksCount;
            cell.RowSpan = rowSpan > 0 ? rowSpan : 1;
            cell.Value = Resources.CzgReceptCircuitsForm_UpdateReceptCircuitsList_Аппаратные_дискретные_входы;
            if (backplateDigitalInputsBlocksCount > 0)
            {
                cell = (DataGridViewTextBoxCellEx) dtGrdVwReceptCircuits[clmnBlockCategory.Index, ReceptCircuitsCount - backplateDigitalInputsBlocksCount];
                cell.Value = Resources.CzgReceptCircuitsForm_UpdateReceptCircuitsList_Цифровые_дискретные_входы;
                cell.RowSpan = backplateDigitalInputsBlocksCount;
                cell.IsVerticalTextOrientation = true;
            }

            foreach (var digitalBlock in config2.BlockList.GetDigitalInputsBlocksWithControlBlock)
            {
                int iBitIndex = 1;
                var addedBlocks = new List<CzgDigitalBlock> {digitalBlock};
                // With more than one added block, only a CzgDigitalInputsBlock can bring its
                // extended blocks. Any other block type is skipped whole here: none of its rows
                // are written and the row index does not advance.
                if (digitalBlock.LzgBlock.AddedBlockCount > 1)
                {
					var digitalInputsBlock = digitalBlock as CzgDigitalInputsBlock;
					if (!(digitalBlock is CzgDigitalInputsBlock))
                        continue;
                    // Extended blocks join this block's list, so their circuits share one
                    // block-name span and continue the same bit numbering.
                    digitalInputsBlock.ExtendedBlocks.Each(x => addedBlocks.Add(x));
                }
                // Counts only CzgReceptBlockCircuit2 circuits, the same filter the inner loop uses
                // to write rows, so the span matches the number of rows written.
                int cntReceptCircuitsInBlock = addedBlocks.Sum(x => x.Circuits.Count(c => c is CzgReceptBlockCircuit2));

                var blockNameCell = (DataGridViewTextBoxCellEx)dtGrdVwReceptCircuits[clmnBlockName.Index, iReceptCircuitcount];
                // Throws ArgumentException when the grid has fewer rows than this one block has
                // circuits.
                if (dtGrdVwReceptCircuits.RowCount < cntReceptCircuitsInBlock)
                    throw new ArgumentException("RowCount");
                blockNameCell.RowSpan = cntReceptCircuitsInBlock;
                blockNameCell.IsVerticalTextOrientation = true;
                // An extended block whose name matches the extended-block pattern is labelled with
                // its owner's name, or with an empty string if there is no owner.
                var oname = Regex.IsMatch(digitalBlock.Name, Features.PatternFindExtendedDigitalBlock)
                    ? digitalBlock.OwnerBlock?.Name ?? string.Empty
                    : digitalBlock.Name;
                blockNameCell.Value = $"{oname} ({digitalBlock.OwnerBlock?.LzgName ?? digitalBlock.LzgName})";
                // Circuits of the block that feeds the wave fault block's input get read-only,
                // greyed names; the color is applied further down.
                var backplateDigitalInputsBlock = digitalBlock == wfBlock?.InputBlock;
                var readWriteBackColor = backplateDigitalInputsBlock 
                    ? Features.ReadOnlyCellBackColor 
                    : Features.ReadWriteCellBackColor;

                foreach (var block in addedBlocks.Where(x => x.Circuits.Any()))
                {
                    foreach (var dCircuit in block.Circuits.OfType<CzgReceptBlockCircuit2>())
                    {
                        // Column values: the row number is 1-based over the whole grid. The bit
                        // number restarts at 1 for each digital block and runs through its
                        // extended blocks, so a block of 8 plus one extended block of 8 shows bits
                        // 1 to 16.
                        dtGrdVwReceptCircuits[clmnNumb.Index, iReceptCircuitcount].Value = (iReceptCircuitcount + 1);
                        dtGrdVwReceptCircuits[clmnBitNumber.Index, iReceptCircuitcount].Value = (iBitIndex++);
                        dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuitcount].Value = dCircuit.Name;
                        dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuitcount].ReadOnly = !dCircuit.AllowUserEditName;

                        // These two check-box columns need DataGridViewCheckBoxCellNoCache cells.
                        // The type test swaps a cell once, disposing the old one, and later
                        // rebuilds reuse the swapped cell.
                        if (!(dtGrdVwReceptCircuits[clmnReceptCircuitDisableAllowed.Index, iReceptCircuitcount] is DataGridViewCheckBoxCellNoCache))
                        {
                            dtGrdVwReceptCircuits[clmnReceptCircuitDisableAllowed.Index, iReceptCircuitcount].Dispose();
                            dtGrdVwReceptCircuits[clmnReceptCircuitDisableAllowed.Index, iReceptCircuitcount] = new DataGridViewCheckBoxCellNoCache();
                        }
                        if (!(dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, iReceptCircuitcount] is DataGridViewCheckBoxCellNoCache))
                        {
                            dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, iReceptCircuitcount].Dispose();
                            dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, iReceptCircuitcount] = new DataGridViewCheckBoxCellNoCache();
                        }
                        // Order matters: the value-when-disabled ReadOnly set by
                        // UpdateReceptCircuitValueOnDeactivateView comes after the Activated view,
                        // so its rule, which also covers Activated, is the one left in place.
                        UpdateReceptCircuitDeactivateEnableView(iReceptCircuitcount);
                        UpdateReceptCircuitActivatedView(iReceptCircuitcount);
                        UpdateReceptCircuitValueOnDeactivateView(iReceptCircuitcount);
                        UpdateReceptCircuitInverseView(iReceptCircuitcount);

                        //дополнительные параметры
                        dtGrdVwReceptCircuits[clmnShkafDigitalInput.Index, iReceptCircuitcount].Value = dCircuit.DigitalCabinetInput;
                        dtGrdVwReceptCircuits[clmnShkafSwitchType.Index, iReceptCircuitcount].Value =
                            dCircuit.CabinetDigitalInputSwitch?.LzgCabinetElement;

                        // The active-state and switch-name cells are editable only while a switch
                        // is assigned; without one they are cleared, made read-only and greyed.
                        var cbox1 = dtGrdVwReceptCircuits[clmnShkafSwitchActiveState.Index, iReceptCircuitcount];
                        var cbox2 = dtGrdVwReceptCircuits[clmnSwitchName.Index, iReceptCircuitcount];
                        if (dCircuit.CabinetDigitalInputSwitch != null)
                        {
                            cbox1.Value = dCircuit.ShakfDigitalInputActiveState;
                            cbox1.ReadOnly = false;

                            cbox2.Value = dCircuit.CabinetDigitalInputSwitch.Name;
                            cbox2.ReadOnly = false;
                        }
                        else
                        {
                            cbox1.Value = null;
                            cbox1.ReadOnly = true;
                            cbox1.Style.BackColor = Features.ReadOnlyCellBackColor;

                            cbox2.Value = string.Empty;
                            cbox2.ReadOnly = true;
                            cbox2.Style.BackColor = Features.ReadOnlyCellBackColor;
                        }

                        // This assignment replaces the AllowUserEditName-based ReadOnly set above,
                        // so in this path only the wave-fault input block decides whether names
                        // can be edited.
                        dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuitcount].ReadOnly = backplateDigitalInputsBlock;
                        dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuitcount].Style.BackColor = readWriteBackColor;

                        // DT:
                        dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuitcount].Value = GetReceptCircuitWorkDtInMs(iReceptCircuitcount);
                        // Delay values come through the virtual getters. The base return getter
                        // yields 0, and the return column is hidden unless a subclass shows it.
                        dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuitcount].Value = GetReceptCircuitReturnDtInMs(iReceptCircuitcount);
                        dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuitcount].ReadOnly =
                            dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuitcount].ReadOnly =
                                !DigitalInputHasDts(iReceptCircuitcount);
                        // Grey is applied only to read-only delay cells; editable cells keep
                        // whatever background they already had.
                        if (dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuitcount].ReadOnly)
                            dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuitcount].Style.BackColor = Features.ReadOnlyCellBackColor;
                        if (dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuitcount].ReadOnly)
                            dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuitcount].Style.BackColor = Features.ReadOnlyCellBackColor;

                        iReceptCircuitcount++;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from ReceptCircuits in order, grouping consecutive rows of the same
        /// block under one block-name cell and consecutive blocks of the same kind under one
        /// category cell. A span is only known when its group ends, so each group start cell is
        /// closed either when a new block begins or after the loop.
        /// </summary>
        private void UpdateReceptCircuitsList()
        {
            // Refreshes the cabinet-input combo first, so the DigitalCabinetInput values written
            // per row below are among its items.
            UpdateShkafDigitalInputList();

            dtGrdVwReceptCircuits.RowCount = ReceptCircuitsCount;

            ICzgBlock prevBlock = null;
            // prevBlockStartRow is the first row of the current block, prevBlockCategoryStartRow
            // the first row of the current category, and bitNumber is the fallback bit counter for
            // circuits that are not CzgDigitalBlockCircuit.
            int prevBlockStartRow = 0, prevBlockCategoryStartRow = 0, bitNumber = 1;
            var wfBlock = (CZGConfig as CzgConfig2)?.BlockList.WaveFaultBlock;
            for (int iReceptCircuit = 0; iReceptCircuit < ReceptCircuitsCount; iReceptCircuit++)
            {
                var circuit = GetReceptCircuit(iReceptCircuit);
                var block = GetBlockOfReceptCircuit(circuit);
				var digitalBlock = block as CzgDigitalBlock;

                // On each row the open block and category start cells are reset to a span of 1;
                // the real spans are set only when the group closes.
                var blockNameCell = (DataGridViewTextBoxCellEx)dtGrdVwReceptCircuits[clmnBlockName.Index, prevBlockStartRow];
                blockNameCell.RowSpan = 1;
                blockNameCell.IsVerticalTextOrientation = true;
                var blockCategotyCell = (DataGridViewTextBoxCellEx)dtGrdVwReceptCircuits[clmnBlockCategory.Index, prevBlockCategoryStartRow];
                blockCategotyCell.RowSpan = 1;
                blockCategotyCell.IsVerticalTextOrientation = true;
                var backplateDigitalInputsBlock = digitalBlock != null && digitalBlock == wfBlock?.InputBlock;

                // A new block begins. Example: block A on rows 0 to 7 and block B on rows 8 to 15.
                // At row 8 the cell at row 0 gets RowSpan 8 - 0 = 8, and after the loop the cell
                // at row 8 gets 16 - 8 = 8.
                if (prevBlock != block)
                {
                    if(prevBlock != null)
                        blockNameCell.RowSpan = iReceptCircuit - prevBlockStartRow;
                    dtGrdVwReceptCircuits[clmnBlockName.Index, iReceptCircuit].Value = $"{block.Name} ({block.LzgName})";
                    // Applies the operational-key row hiding to the block that just ended. On the
                    // first row prevBlock is null, the type test fails, and nothing is hidden.
                    HideRows(prevBlock, prevBlockStartRow, iReceptCircuit);

                    prevBlockStartRow = iReceptCircuit;
                    var czgBlock = block as CZGBlock;

                    bool addNewBlockCategoty;
                    if (prevBlock != null)
                    {
                        if (CZGConfig.CzgVersion >= "4.1.0.0" 
                            && (prevBlock as CzgDigitalBlock)?.IsPhysicalAndNotTwfl !=
                               (digitalBlock as CzgDigitalBlock)?.IsPhysicalAndNotTwfl)
                            addNewBlockCategoty = true;
                        else
                            addNewBlockCategoty = CZGConfig.CzgVersion >= "4.1.0.0"
                                ? false
                                : (prevBlock as CZGBlock)?.IsDigitalBlock != czgBlock?.IsDigitalBlock;
                    }
                    else
                        addNewBlockCategoty = false;
                    if (addNewBlockCategoty)
                    {
                        blockCategotyCell.RowSpan = iReceptCircuit - prevBlockCategoryStartRow;
                        prevBlockCategoryStartRow = iReceptCircuit;
                    }

                    dtGrdVwReceptCircuits[clmnBlockCategory.Index, iReceptCircuit].Value =
                        CZGConfig.CzgVersion >= "4.1.0.0" && digitalBlock != null && digitalBlock.IsPhysicalAndNotTwfl ||
                        CZGConfig.CzgVersion < "4.1.0.0" && czgBlock != null && czgBlock.IsDigitalBlock
                            ? Resources.CzgReceptCircuitsForm_UpdateReceptCircuitsList_Цифровые_дискретные_входы
                            : Resources.CzgReceptCircuitsForm_UpdateReceptCircuitsList_Аппаратные_дискретные_входы;

                    prevBlock = block;
                    // The fallback bit counter restarts with each block.
                    bitNumber = 1;
                }

                var dCircuit = circuit as CzgDigitalBlockCircuit;
                dtGrdVwReceptCircuits[clmnNumb.Index, iReceptCircuit].Value = (iReceptCircuit + 1);
                // A digital circuit shows its own Index + 1. Otherwise `?.` yields null and the
                // running counter is used and advanced, so three such circuits in one block show
                // 1, 2 and 3.
                dtGrdVwReceptCircuits[clmnBitNumber.Index, iReceptCircuit].Value = dCircuit?.Index + 1 ?? bitNumber++;
                dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuit].Value = circuit.Name;
                dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuit].ReadOnly = dCircuit != null && !dCircuit.AllowUserEditName;

                // Swaps the cell type once, as in the grouped path; the type test keeps rebuilds
                // from replacing the cell again.
                if (!(dtGrdVwReceptCircuits[clmnReceptCircuitDisableAllowed.Index, iReceptCircuit] is DataGridViewCheckBoxCellNoCache))
                {
                    dtGrdVwReceptCircuits[clmnReceptCircuitDisableAllowed.Index, iReceptCircuit].Dispose();
                    dtGrdVwReceptCircuits[clmnReceptCircuitDisableAllowed.Index, iReceptCircuit] = new DataGridViewCheckBoxCellNoCache();
                }
                if (!(dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, iReceptCircuit] is DataGridViewCheckBoxCellNoCache))
                {
                    dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, iReceptCircuit].Dispose();
                    dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, iReceptCircuit] = new DataGridViewCheckBoxCellNoCache();
                }
                // Same order as in the grouped path: the value-when-disabled view comes last, so
                // its ReadOnly rule wins over the one set by the Activated view.
                UpdateReceptCircuitDeactivateEnableView(iReceptCircuit);
                UpdateReceptCircuitActivatedView(iReceptCircuit);
                UpdateReceptCircuitValueOnDeactivateView(iReceptCircuit);
                UpdateReceptCircuitInverseView(iReceptCircuit);

                //дополнительные параметры
                dtGrdVwReceptCircuits[clmnShkafDigitalInput.Index, iReceptCircuit].Value = circuit.DigitalCabinetInput;
                dtGrdVwReceptCircuits[clmnShkafSwitchType.Index, iReceptCircuit].Value = circuit.CabinetDigitalInputSwitch?.LzgCabinetElement;

                // With a switch assigned, its active state and name become editable; otherwise
                // both cells are cleared, locked and greyed.
                if (circuit.CabinetDigitalInputSwitch != null)
                {
                    dtGrdVwReceptCircuits[clmnShkafSwitchActiveState.Index, iReceptCircuit].Value =
                        circuit.ShakfDigitalInputActiveState;
                    dtGrdVwReceptCircuits[clmnShkafSwitchActiveState.Index, iReceptCircuit].ReadOnly = false;

                    dtGrdVwReceptCircuits[clmnSwitchName.Index, iReceptCircuit].Value =
                        circuit.CabinetDigitalInputSwitch.Name;
                    dtGrdVwReceptCircuits[clmnSwitchName.Index, iReceptCircuit].ReadOnly = false;
                }
                else
                {
                    dtGrdVwReceptCircuits[clmnShkafSwitchActiveState.Index, iReceptCircuit].Value = null;
                    dtGrdVwReceptCircuits[clmnShkafSwitchActiveState.Index, iReceptCircuit].ReadOnly = true;
                    dtGrdVwReceptCircuits[clmnShkafSwitchActiveState.Index, iReceptCircuit].Style.BackColor = Features.ReadOnlyCellBackColor;

                    dtGrdVwReceptCircuits[clmnSwitchName.Index, iReceptCircuit].Value = string.Empty;
                    dtGrdVwReceptCircuits[clmnSwitchName.Index, iReceptCircuit].ReadOnly = true;
                    dtGrdVwReceptCircuits[clmnSwitchName.Index, iReceptCircuit].Style.BackColor = Features.ReadOnlyCellBackColor;
                }

                // Overrides the AllowUserEditName result from above: only rows of the wave-fault
                // input block end up with read-only names.
                dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuit].ReadOnly = backplateDigitalInputsBlock;
                dtGrdVwReceptCircuits[clmnName.Index, iReceptCircuit].Style.BackColor = backplateDigitalInputsBlock ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;

                // DT:
                dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuit].Value = GetReceptCircuitWorkDtInMs(iReceptCircuit);
                dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuit].Value = GetReceptCircuitReturnDtInMs(iReceptCircuit);
                // Both delay cells of a row share one ReadOnly flag taken from DigitalInputHasDts,
                // which returns true in this class.
                dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuit].ReadOnly = dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuit].ReadOnly = !DigitalInputHasDts(iReceptCircuit);
                if (dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuit].ReadOnly)
                    dtGrdVwReceptCircuits[columnWorkDtInMs.Index, iReceptCircuit].Style.BackColor = Features.ReadOnlyCellBackColor;
                if (dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuit].ReadOnly)
                    dtGrdVwReceptCircuits[columnReturnDtInMs.Index, iReceptCircuit].Style.BackColor = Features.ReadOnlyCellBackColor;
            }

            // Sizes these columns from their headers again now that the rows are filled, undoing
            // the NotSet applied in OnUpdatingView.
            clmnNumb.AutoSizeMode = clmnShkafSwitchType.AutoSizeMode =
            clmnShkafDigitalInput.AutoSizeMode = clmnSwitchName.AutoSizeMode =
            clmnShkafSwitchActiveState.AutoSizeMode = clmnReceptCircuitEnabled.AutoSizeMode =
            clmnReceptCircuitDisableAllowed.AutoSizeMode = ColumnInverse.AutoSizeMode =
            clmnReceptCircuitValueWhenDisabled.AutoSizeMode = ColumnEnableInverse.AutoSizeMode =
                DataGridViewAutoSizeColumnMode.ColumnHeader;
            clmnName.AutoSizeMode =
                DataGridViewAutoSizeColumnMode.None;
            // Closes the spans of the last block and the last category, which the loop never
            // closes. It is skipped when there are no rows.
            if (prevBlock != null)
            {
                var blockNameCell = (DataGridViewTextBoxCellEx)dtGrdVwReceptCircuits[clmnBlockName.Index, prevBlockStartRow];
                blockNameCell.RowSpan = ReceptCircuitsCount - prevBlockStartRow;
                blockNameCell.IsVerticalTextOrientation = true;
                var blockCategotyCell = (DataGridViewTextBoxCellEx)dtGrdVwReceptCircuits[clmnBlockCategory.Index, prevBlockCategoryStartRow];
                blockCategotyCell.RowSpan = ReceptCircuitsCount - prevBlockCategoryStartRow;
                blockCategotyCell.IsVerticalTextOrientation = true;
            }

            UpdateEnableInverseCheckBoxState();

            // Applies operational-key hiding to the last block, which the loop never hands to
            // HideRows.
            HideRows(prevBlock, prevBlockStartRow, ReceptCircuitsCount);

            // Loads each row's active-state combo items last, after the switch of every row is
            // known.
            ReloadReceptCircuitsSwitchStates();
        }

        /// <summary>
        /// Empty hook called after each rebuild, so a subclass can set checkBoxEnableInverse from
        /// the circuits.
        /// </summary>
        protected virtual void UpdateEnableInverseCheckBoxState()
        { }

        private void UpdateReceptCircuitValueOnDeactivateView(int receptCircuitIndex)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            dtGrdVwReceptCircuits.Rows[receptCircuitIndex].Cells[clmnReceptCircuitValueWhenDisabled.Index].Value =
                receptCircuit.ValueOnDeactivate ? imageList1.Images[1] : imageList1.Images[0];
            dtGrdVwReceptCircuits[clmnReceptCircuitValueWhenDisabled.Index, receptCircuitIndex].ReadOnly =
                !(IsAllGeneratorVersion || IsFullGeneratorVersion || receptCircuit.DeactivateEnable 
                || CZGConfig.CzgVersion >= "4.3.0.0") || receptCircuit.Activated;
            // Only greys the cell. An editable cell gets its white background from
            // UpdateReceptCircuitActivatedView.
            if (dtGrdVwReceptCircuits[clmnReceptCircuitValueWhenDisabled.Index, receptCircuitIndex].ReadOnly)
                dtGrdVwReceptCircuits[clmnReceptCircuitValueWhenDisabled.Index, receptCircuitIndex].Style.BackColor = Features.ReadOnlyCellBackColor;
        }

        /// <summary>
        /// Empty here; a subclass fills the inverse cells. Rebuilds and the all-inverse check box
        /// click call it for each row.
        /// </summary>
        protected virtual void UpdateReceptCircuitInverseView(int receptCircuitIndex)
        {
            
        }

        private void UpdateReceptCircuitDeactivateEnableView(int receptCircuitIndex)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            dtGrdVwReceptCircuits.Rows[receptCircuitIndex].Cells[clmnReceptCircuitDisableAllowed.Index].Value = receptCircuit.DeactivateEnable;
        }

        /// <summary>
        /// Writes Activated. The cell is editable only with an All or Full license or when the
        /// circuit allows deactivation. It also locks the value-when-disabled cell while the
        /// circuit is activated and paints it white when not.
        /// </summary>
        protected virtual void UpdateReceptCircuitActivatedView(int receptCircuitIndex)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, receptCircuitIndex].Value = receptCircuit.Activated;
            dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, receptCircuitIndex].ReadOnly = !IsAllGeneratorVersion && !IsFullGeneratorVersion && !receptCircuit.DeactivateEnable;
            if (dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, receptCircuitIndex].ReadOnly)
                dtGrdVwReceptCircuits[clmnReceptCircuitEnabled.Index, receptCircuitIndex].Style.BackColor = Features.ReadOnlyCellBackColor;
            dtGrdVwReceptCircuits[clmnReceptCircuitValueWhenDisabled.Index, receptCircuitIndex].ReadOnly = receptCircuit.Activated;
            dtGrdVwReceptCircuits[clmnReceptCircuitValueWhenDisabled.Index, receptCircuitIndex].Style.BackColor = receptCircuit.Activated ? Features.ReadOnlyCellBackColor : Color.White;
        }

        /// <summary>
        /// Rebuilds the cabinet-input combo items: one "none" presenter wrapping null first, then
        /// one per input. ValueMember "Source" makes a cell's value the CzgDigitalCabinetInput
        /// itself, or null. The string member names must match the presenter's properties.
        /// </summary>
        protected void UpdateShkafDigitalInputList()
        {
            clmnShkafDigitalInput.DisplayMember = "Title";
            clmnShkafDigitalInput.ValueMember = "Source";

            var source = DigitalCabinetInputList.Select(shkafInput => 
                new DigitalCabinetInputPresenter(shkafInput)).ToList();
            source.Insert(0, new DigitalCabinetInputPresenter(null));

            clmnShkafDigitalInput.DataSource = source;
        }
        /// <summary>
        /// Rewrites only the input cell of one row, from the circuit at the same index.
        /// </summary>
        protected void UpdateReceptCircuitShkafInputView(int receptCircuitIndex)
        {
            dtGrdVwReceptCircuits[clmnShkafDigitalInput.Index, receptCircuitIndex].Value = GetReceptCircuit(receptCircuitIndex).DigitalCabinetInput;
        }
        /// <summary>
        /// Each row's active-state combo gets its own item list: the states its switch offers, or
        /// an empty list when there is no switch.
        /// </summary>
        private void ReloadReceptCircuitsSwitchStates()
        {
            for (int i = 0; i < ReceptCircuitsCount; i++)
            {
                var circuit = GetReceptCircuit(i);
                var switchStatesSource = circuit.CabinetDigitalInputSwitch?.AvailableStates ?? Enumerable.Empty<LzgCabinetElementState>();
                ((DataGridViewComboBoxCell)dtGrdVwReceptCircuits[clmnShkafSwitchActiveState.Index, i]).DataSource =
                    switchStatesSource.Select(switchState => new CabinetSwitchStatePresenter(switchState)).ToList();
            }
        }

        protected void HideShkafTerminalsPart()
        {
            clmnShkafDigitalInput.Visible = clmnShkafSwitchType.Visible = clmnShkafSwitchActiveState.Visible = clmnSwitchName.Visible = false;
        }

        protected void ShowReturnDtsForEachReceptCircuit()
        {
            columnReturnDtInMs.Visible = true;
        }

        protected void HideReturnDtsForEachReceptCircuit()
        {
            columnReturnDtInMs.Visible = false;
        }

        /// <summary>
        /// ReceptCircuitWorkDt reports -1 when circuits disagree, and any negative value is shown
        /// as an empty box, which the Validated handlers then leave alone.
        /// </summary>
        protected void UpdateSummaryDtsView()
        {
            txtBxWorkDt.Text = ReceptCircuitWorkDt >= 0 ? ReceptCircuitWorkDt.ToString(CultureInfo.CurrentCulture) : string.Empty;
            txtBxReturnDt.Text = ReceptCircuitReturnDt >= 0 ? ReceptCircuitReturnDt.ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// Reads directly from BlockList.ReceptCircuits by row index, not through GetReceptCircuit.
        /// </summary>
        protected virtual int GetReceptCircuitWorkDtInMs(int receptCircuitIndex)
        {
            return ((CZGConfig)CZGConfig).BlockList.ReceptCircuits[receptCircuitIndex].WorkDtValueInMs;
        }

        /// <summary>
        /// The base class keeps no per-circuit return delay, so every row shows 0.
        /// </summary>
        protected virtual int GetReceptCircuitReturnDtInMs(int receptCircuitIndex)
        {
            return 0;
        }

        /// <summary>
        /// In this class every row's delay cells can be edited; a subclass can lock them per input.
        /// </summary>
        protected virtual bool DigitalInputHasDts(int digitalInputIndex)
        {
            return true;
        }

        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();

            checkBoxEnableInverse.Enabled = IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCGeneratorVersion;

            ColumnEnableInverse.Visible = 
                CZGConfig != null &&
                CZGConfig.CzgVersion >= "4.5.0.2" &&
                (
                    (IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion) ||
                    IsFreeBCGeneratorVersion);
            label4.Visible = checkBoxEnableInverse.Visible = ColumnEnableInverse.Visible;

            // The same five license kinds decide both the "disable allowed" column visibility and
            // whether the move-block toolbar is enabled.
            clmnReceptCircuitDisableAllowed.Visible = toolStrip1.Enabled = (IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion) || IsFreeBCGeneratorVersion;

            // EnableInverse cells can be edited only when the toolbar is enabled, tying them to
            // the same five licenses.
            ColumnEnableInverse.ReadOnly = !toolStrip1.Enabled;

            // Only the work-delay box follows the read-only access mode here; the return box keeps
            // the state set through ChangeReturnDtAllowed.
            txtBxWorkDt.ReadOnly = UserAccessMode == CzgViewUserAccessMode.ReadOnly;
            txtBxWorkDt.BackColor = txtBxWorkDt.ReadOnly ? Features.ReadOnlyCellBackColor : Color.White;
        }

        /// <summary>
        /// Empty override, so the base user-permission handling is not applied to this view.
        /// </summary>
        protected override void ApplyUserPermissions()
        {
        }
        #region Weaved Methods

        /// <summary>
        /// Number of grid rows in both rebuild paths; every row loop and index guard in this class
        /// uses it.
        /// </summary>
        protected virtual int ReceptCircuitsCount
        {
            get { return ((CZGConfig)CZGConfig).BlockList.ReceptCircuits.Count; }
        }

        /// <summary>
        /// Maps a row index straight onto the block list's ReceptCircuits, with no bounds check.
        /// </summary>
        protected virtual ICzgBlockReceptCircuit GetReceptCircuit(int index)
        {
            return ((CZGConfig)CZGConfig).BlockList.ReceptCircuits[index];
        }

        /// <summary>
        /// Returns the common work delay, or -1 when the values differ or there are no circuits.
        /// Example: 500, 500, 500 gives 500; 500 and 300 give -1. The setter writes one value to
        /// every circuit.
        /// </summary>
        protected virtual int ReceptCircuitWorkDt
        {
            get
            {
                var dts = ((CZGConfig)CZGConfig).BlockList.ReceptCircuits.Select(item => item.WorkDtValueInMs).Distinct().ToList();
                return dts.Count == 1 ? dts[0] : -1;
            }
            set
            {
                foreach (var circuit in ((CZGConfig)CZGConfig).BlockList.ReceptCircuits)
                    circuit.WorkDtValueInMs = value;
            }
        }

        /// <summary>
        /// Unlike the work delay, the return delay is a single value kept on the block list, not
        /// per circuit.
        /// </summary>
        protected virtual int ReceptCircuitReturnDt
        {
            get { return ((CZGConfig)CZGConfig).BlockList.ReceptCircuitReturnDtInMs; }
            set { ((CZGConfig)CZGConfig).BlockList.ReceptCircuitReturnDtInMs = value; }
        }

        /// <summary>
        /// The cast throws for any circuit that is not a CZGReceptCircuit.
        /// </summary>
        protected virtual ICzgBlock GetBlockOfReceptCircuit(ICzgBlockReceptCircuit circuit)
        {
            var czgCircuit = (CZGReceptCircuit)circuit;

            return czgCircuit.Block;
        }

        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }

        /// <summary>
        /// Sets every circuit's work delay in one command whose description shows the old and new
        /// values. It issues nothing when the common value already matches, then refreshes the
        /// whole view.
        /// </summary>
        protected virtual void ChangeReceptCircuitsWorkDt(int newValue)
        {
            if (ReceptCircuitWorkDt == newValue)
                return;
            ExecuteCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitsWorkDt_Изменение_выдержки_времени_приёмных_цепей_на_срабатывание__с__0__на__1_, ReceptCircuitWorkDt, newValue).Action(() =>
            {
                ReceptCircuitWorkDt = newValue;
            });
            UpdateView();
        }

        /// <summary>
        /// Same pattern for the single return delay, but no UpdateView follows, so the grid
        /// refreshes only through events.
        /// </summary>
        protected virtual void ChangeReceptCircuitsReturnDt(int newValue)
        {
            if (ReceptCircuitReturnDt == newValue)
                return;
            ExecuteCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitsWorkDt_Изменение_выдержки_времени_приёмных_цепей_на_срабатывание__с__0__на__1_, ReceptCircuitReturnDt, newValue).Action(() =>
            {
                ReceptCircuitReturnDt = newValue;
            });
        }

        /// <summary>
        /// Ordinal comparison, so a change in letter case alone still counts as a rename and issues
        /// a command.
        /// </summary>
        protected virtual void ChangeReceptCircuitName(int receptCircuitIndex, string newName)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            if (string.CompareOrdinal(receptCircuit.Name, newName) == 0)
                return;
            ExecuteCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitName_Изменение_наименования_приёмной_цепи__0__на__1_, receptCircuit.Name, newName).Action(() =>
            {
                receptCircuit.Name = newName;
            });
        }

        /// <summary>
        /// The description is formatted with the name and both values before the command runs; the
        /// lambda captures the circuit object, not the row index.
        /// </summary>
        private void ChangeReceptCircuitDeactivateEnable(int receptCircuitIndex, bool newValue)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            if (receptCircuit.DeactivateEnable == newValue)
                return;
            var description = $"{string.Format(CultureInfo.CurrentCulture,Resources.CZGReceptCircuitsForm_ChangeReceptCircuitDeactivateEnable_Изменение_возможности_вывода_приемной_цепи, receptCircuit.Name, receptCircuit.DeactivateEnable, newValue)}";
            ExecuteCommand(new CzgCommand(description)
            {
                Action = () =>
                {
                    receptCircuit.DeactivateEnable = newValue;
                }
            });
        }

        /// <summary>
        /// After the command runs, AfterExecute refreshes the row's Activated view, which also
        /// updates the lock on the value-when-disabled cell.
        /// </summary>
        private void ChangeReceptCircuitActivated(int receptCircuitIndex, bool newValue)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            if (receptCircuit.Activated == newValue)
                return;
            var description = $"{string.Format(CultureInfo.CurrentCulture,Resources.CZGReceptCircuitsForm_ChangeReceptCircuitActivated_Изменение_состояния_активности_приемной_цепи, receptCircuit.Name, receptCircuit.Activated, newValue)}";
            var command = new CzgCommand(description)
            {
                Action = () =>
                {
                    receptCircuit.Activated = newValue;
                }
            };
            command.AfterExecute += (sender, e) => UpdateReceptCircuitActivatedView(receptCircuitIndex);
            ExecuteCommand(command);
        }
        
        protected virtual void ChangeReceptCircuitInverse(int receptCircuitIndex, bool newValue)
        {
            
        }

        protected virtual void ChangeReceptCircuitEnableInverse(int receptCircuitIndex, bool newValue)
        {

        }

        protected virtual void ChangeReceptCircuitEnableInverseAll(bool newValue)
        {

        }

        /// <summary>
        /// Toggled from the image column. AfterExecute redraws the row's 0 or 1 image and its
        /// read-only state.
        /// </summary>
        private void ChangeReceptCircuitValueOnDeactivate(int receptCircuitIndex, bool newValue)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            if (receptCircuit.ValueOnDeactivate == newValue)
                return;
            var description = $"{string.Format(CultureInfo.CurrentCulture,Resources.CZGReceptCircuitsForm_ChangeReceptCircuitValueOnDeactivate_Изменение_значения_приемной_цепи__0__при_выводе, receptCircuit.Name, receptCircuit.ValueOnDeactivate, newValue)}";
            var command = new CzgCommand(description)
            {
                Action = () =>
                {
                    receptCircuit.ValueOnDeactivate = newValue;
                }
            };
            command.AfterExecute += (sender, e) => UpdateReceptCircuitValueOnDeactivateView(receptCircuitIndex);
            ExecuteCommand(command);
        }

        /// <summary>
        /// Has no equality check, so each end of an edit in the input column issues a command, even
        /// when the value is unchanged.
        /// </summary>
        private void ChangeReceptCircuitShkafDigitalInput(int receptCircuitIndex, CzgDigitalCabinetInput cabinetInput)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            var command = new CzgCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitShkafDigitalInput_Изменение_входа_шкафа_приёмной_цепи)
            {
                Action = () =>
                {
                    receptCircuit.DigitalCabinetInput = cabinetInput;
                }
            };
            ExecuteCommand(command);
        }

        /// <summary>
        /// The (object) cast forces a reference comparison. Assigning a switch also resets the
        /// active state to the switch's first available state, or to null when the switch is
        /// removed.
        /// </summary>
        private void ChangeReceptCircuitShkafSwitch(int receptCircuitIndex, CzgCabinetElement cabinetSwitch)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            if ((object)receptCircuit.CabinetDigitalInputSwitch == cabinetSwitch)
                return;
            var command = new CzgCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitch_Изменение_переключателя_шкафа)
            {
                Action = () =>
                {
                    receptCircuit.CabinetDigitalInputSwitch = cabinetSwitch;
                    receptCircuit.ShakfDigitalInputActiveState = cabinetSwitch?.AvailableStates.FirstOrDefault();
                }
            };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Reference comparison: the command is skipped only when the combo gives back the same
        /// state object.
        /// </summary>
        private void ChangeReceptCircuitShkafSwitchActiveState(int receptCircuitIndex, LzgCabinetElementState cabinetSwitchState)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            var currentState = receptCircuit.ShakfDigitalInputActiveState;
            if ((object)currentState == cabinetSwitchState)
                return;
            var command = new CzgCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitchActiveState_Изменение_активного_состояния_переключателя_шкафа)
            {
                Action = () =>
                {
                    receptCircuit.ShakfDigitalInputActiveState = cabinetSwitchState;
                }
            };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Renames the switch object already assigned to the circuit. Without a switch, or with an
        /// identical name, nothing is issued.
        /// </summary>
        private void ChangeReceptCircuitShkafSwitchName(int receptCircuitIndex, string newShkafSwitchName)
        {
            var receptCircuit = GetReceptCircuit(receptCircuitIndex);
            var shkafSwitch = receptCircuit.CabinetDigitalInputSwitch;
            if (shkafSwitch == null)
                return;
            if (string.CompareOrdinal(newShkafSwitchName, shkafSwitch.Name) == 0)
                return;
            var command = new CzgCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitchName_Изменение_имени_переключателя_шкафа)
            {
                Action = () =>
                {
                    shkafSwitch.Name = newShkafSwitchName;
                }
            };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Moves the whole block, not just the circuit, by decrementing its ReceptBlockNumber, then
        /// refreshes the view to show the new order.
        /// </summary>
        protected virtual void MoveReceptCircuitBlockUp(ICzgBlockReceptCircuit receptCircuit)
        {
            var czgReceptCircuit = (CZGReceptCircuit)receptCircuit;
            var block = czgReceptCircuit.Block;
            ExecuteCommand(Resources.CZGReceptCircuitsForm_MoveReceptCircuitBlockUp_Перемещение_блока_приёмных_цепей_вверх_).Action(() =>
            {
                block.ReceptBlockNumber--;
            });
            UpdateView();
        }

        /// <summary>
        /// Moving up is allowed unless the block is first among the blocks holding receive
        /// circuits, ordered by ReceptBlockNumber.
        /// </summary>
        protected virtual bool MoveReceptCircuitBlockUpEnabled(ICzgBlockReceptCircuit receptCircuit)
        {
            var czgReceptCircuit = (CZGReceptCircuit)receptCircuit;
            var block = czgReceptCircuit.Block;
            var czgConfig = (CZGConfig)CZGConfig;
            var allReceptsBlocks = czgConfig.BlockList.Where(item => item.ContainsCircuitsOfType(Block8Type.ReceptBlock)).OrderBy(item => item.ReceptBlockNumber).ToList();
            return block != allReceptsBlocks.First();
        }

        /// <summary>
        /// Increments ReceptBlockNumber and refreshes the view; the Enabled check below keeps the
        /// last block from moving down.
        /// </summary>
        protected virtual void MoveReceptCircuitBlockDown(ICzgBlockReceptCircuit receptCircuit)
        {
            var czgReceptCircuit = (CZGReceptCircuit)receptCircuit;
            var block = czgReceptCircuit.Block;
            ExecuteCommand(Resources.CZGReceptCircuitsForm_MoveReceptCircuitBlockDown_Перемещение_блока_приёмных_цепей_вниз_).Action(() =>
            {
                block.ReceptBlockNumber++;
            });
            UpdateView();
        }

        protected virtual bool MoveReceptCircuitBlockDownEnabled(ICzgBlockReceptCircuit receptCircuit)
        {
            var czgReceptCircuit = (CZGReceptCircuit)receptCircuit;
            var block = czgReceptCircuit.Block;
            var czgConfig = (CZGConfig)CZGConfig;
            var allReceptsBlocks = czgConfig.BlockList.Where(item => item.ContainsCircuitsOfType(Block8Type.ReceptBlock)).OrderBy(item => item.ReceptBlockNumber).ToList();
            return block != allReceptsBlocks.Last();
        }

        /// <summary>
        /// WithArguments passes the circuit and value into the action as an anonymous object.
        /// Refreshing the summary afterwards can empty it: all at 500 with one row changed to 300
        /// makes ReceptCircuitWorkDt -1, shown as blank.
        /// </summary>
        protected virtual void ChangeReceptCircuitWorkDt(int receptCircuitIndex, int valueInMs)
        {
            var receptCircuit = ((CZGConfig)CZGConfig).BlockList.ReceptCircuits[receptCircuitIndex];
            if (receptCircuit.WorkDtValueInMs == valueInMs)
                return;
            ExecuteCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitWorkDt_Изменение_Сраб_DT_приёмной_цепи_)
                .WithArguments(new {receptCircuit, valueInMs})
                .Action(args =>
                {
                    args.receptCircuit.WorkDtValueInMs = args.valueInMs;
                });
            UpdateSummaryDtsView();
        }

        protected virtual void ChangeReceptCircuitReturnDt(int receptCircuitIndex, int valueInMs)
        {
        }
        #endregion

        /// <summary>
        /// Clicking the image column toggles ValueOnDeactivate. Header rows (index -1), read-only
        /// access mode and read-only cells are ignored.
        /// </summary>
        void dtGrdVwReceptCircuits_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == clmnReceptCircuitValueWhenDisabled.Index
                && e.RowIndex >= 0)
            {
                var dataGridView = (DataGridView)sender;
                if (UserAccessMode != CzgViewUserAccessMode.ReadOnly
                    && !dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly)
                {
                    var receptCircuitIndex = e.RowIndex;
                    var receptCircuit = GetReceptCircuit(receptCircuitIndex);
                    ChangeReceptCircuitValueOnDeactivate(receptCircuitIndex, !receptCircuit.ValueOnDeactivate);
                }
            }
        }
        /// <summary>
        /// Space on the image column does the same toggle as a click, with the same guards, for
        /// keyboard users.
        /// </summary>
        void dtGrdVwReceptCircuits_KeyDown(object sender, KeyEventArgs e)
        {
            if (dtGrdVwReceptCircuits.CurrentCell == null)
                return;
            if (dtGrdVwReceptCircuits.CurrentCell.ColumnIndex == clmnReceptCircuitValueWhenDisabled.Index
                && dtGrdVwReceptCircuits.CurrentCell.RowIndex >= 0)
                if (e.KeyCode == Keys.Space)
                {
                    if (UserAccessMode != CzgViewUserAccessMode.ReadOnly
                        && !dtGrdVwReceptCircuits.CurrentCell.ReadOnly)
                    {
                        var receptCircuitIndex = dtGrdVwReceptCircuits.CurrentCell.RowIndex;
                        var receptCircuit = GetReceptCircuit(receptCircuitIndex);
                        ChangeReceptCircuitValueOnDeactivate(receptCircuitIndex, !receptCircuit.ValueOnDeactivate);
                    }
                }
        }

        /// <summary>
        /// Checks a typed delay against the configuration limits before it is committed. A rejected
        /// value cancels the edit, which restores the old value, and shows an error; e.Cancel is
        /// not set, so the cell can still be left.
        /// </summary>
        protected virtual void dtGrdVwReceptCircuits_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == columnWorkDtInMs.Index || e.ColumnIndex == columnReturnDtInMs.Index)
            {
                string message = null;
                int newValue;
                // The work and return columns read different limit entries from LimitsList.
                var blockLimitName = e.ColumnIndex == columnWorkDtInMs.Index
                    ? "Module_BinaryInput_2"
                    : "Module_BinaryInput_3";

                var config2 = CZGConfig as CzgConfig2;
                if (config2 != null)
                {
                    var limit = config2.LZGConfig.LimitsList[blockLimitName] as LzgLimitRange;
                    if (limit != null)
                    {
                        // The limits are kept in shared fields, so the summary box validation
                        // later uses whichever limits were read here last, or 0 and 9999 if none
                        // were.
                        _minDelayTime = (int) limit.Min;
                        _maxDelayTime = (int) limit.Max;
                    }
                }

                // Example with the default limits: "12000" is out of range and "abc" does not
                // parse; both give the message with 0 and 9999.
                if (!int.TryParse(e.FormattedValue.ToString(), out newValue)
                    || newValue.NotInRange(_minDelayTime, _maxDelayTime))
                {
                    message = string.Format(Resources.IncorrectDelayTimeValue, _minDelayTime, _maxDelayTime);
                }

                if (message != null)
                {
                    dtGrdVwReceptCircuits.CancelEdit();
                    Common.Common.ShowError(message);
                }
            }
        }

        /// <summary>
        /// Dispatches a committed edit to the matching Change... method by column. The delay
        /// columns pass their int value straight through.
        /// </summary>
        void dtGrdVwReceptCircuits_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            var dataGridView = (DataGridView) sender;
            var receptCircuitIndex = e.RowIndex;
            if (e.ColumnIndex == clmnName.Index)
            {
                //Имя
                ChangeReceptCircuitName(receptCircuitIndex, dataGridView[e.ColumnIndex, e.RowIndex].FormattedValue.Maybe(item => item.ToString(), String.Empty));
            }
            else if (e.ColumnIndex == clmnShkafDigitalInput.Index)
            {
                //Вход шкафа
                ChangeReceptCircuitShkafDigitalInput(receptCircuitIndex, (CzgDigitalCabinetInput)dataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
            else if (e.ColumnIndex == clmnShkafSwitchType.Index)
            {
                //Переключатель шкафа
                var libShkafSwitch = (LzgCabinetElement)dataGridView[e.ColumnIndex, e.RowIndex].Value;

                // Compares library elements by reference. Only a real change builds a new
                // CzgCabinetElement around the chosen library element, or passes null for "none".
                var receptCircuit = GetReceptCircuit(receptCircuitIndex);
                var oldLzgShkafSwitch = receptCircuit.CabinetDigitalInputSwitch != null
                    ? receptCircuit.CabinetDigitalInputSwitch.LzgCabinetElement
                    : null;
                if ((object) libShkafSwitch != oldLzgShkafSwitch)
                {
                    var shkafSwitch = libShkafSwitch != null ? new CzgCabinetElement(libShkafSwitch) : null;
                    ChangeReceptCircuitShkafSwitch(receptCircuitIndex, shkafSwitch);
                }

            }
            else if (e.ColumnIndex == clmnShkafSwitchActiveState.Index)
            {
                //Активное состояние переключателя шкафа
                ChangeReceptCircuitShkafSwitchActiveState(receptCircuitIndex, (LzgCabinetElementState)dataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
            else if (e.ColumnIndex == clmnSwitchName.Index)
            {
                //Имя переключателя шкафа
                ChangeReceptCircuitShkafSwitchName(receptCircuitIndex, (string)dataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
            else if (e.ColumnIndex == columnWorkDtInMs.Index)
            {
                ChangeReceptCircuitWorkDt(receptCircuitIndex, (int)dataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
            else if (e.ColumnIndex == columnReturnDtInMs.Index)
            {
                ChangeReceptCircuitReturnDt(receptCircuitIndex, (int)dataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        /// <summary>
        /// Check-box columns commit through this handler. The grid also raises it when rebuilds set
        /// cell values, and the equality checks in the Change... methods keep those writes from
        /// issuing commands.
        /// </summary>
        void dtGrdVwReceptCircuits_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            var receptCircuitIndex = e.RowIndex;
            if (e.ColumnIndex == clmnReceptCircuitDisableAllowed.Index)
            {
                //Возможность вывода
                ChangeReceptCircuitDeactivateEnable(receptCircuitIndex, (bool)dtGrdVwReceptCircuits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
            else if (e.ColumnIndex == clmnReceptCircuitEnabled.Index)
            {
                //Обходная перемычка
                ChangeReceptCircuitActivated(receptCircuitIndex, (bool)dtGrdVwReceptCircuits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
            else if (e.ColumnIndex == ColumnInverse.Index)
            {
                ChangeReceptCircuitInverse(receptCircuitIndex, (bool)dtGrdVwReceptCircuits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
            else if (e.ColumnIndex == ColumnEnableInverse.Index)
            {
                ChangeReceptCircuitEnableInverse(receptCircuitIndex, (bool)dtGrdVwReceptCircuits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
        }

        /// <summary>
        /// Normalizes typed text before the grid stores it: names and switch names are trimmed,
        /// with null becoming empty, and delay text goes through DataParser.ParseDouble.
        /// </summary>
        void dtGrdVwReceptCircuits_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == clmnName.Index || e.ColumnIndex == clmnSwitchName.Index)
            {
                e.Value = (e.Value ?? string.Empty).ToString().Trim();
                e.ParsingApplied = true;
            }
            else if (e.ColumnIndex == columnWorkDtInMs.Index || e.ColumnIndex == columnReturnDtInMs.Index)
            {
                e.Value = DataParser.ParseDouble(e.Value.ToString());
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Shared Validating handler for both summary boxes. Empty text is accepted; unparsable or
        /// out-of-range text shows an error, undoes the text and keeps focus in the box.
        /// </summary>
        void txtBxWorkDt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var control = ((TextBox)sender);
            if (string.IsNullOrEmpty(control.Text))
                return;

            string message = null;
            int newValue;

            if (!int.TryParse(control.Text, out newValue)
                || newValue.NotInRange(_minDelayTime, _maxDelayTime))
            {
                message = string.Format(Resources.IncorrectDelayTimeValue, _minDelayTime, _maxDelayTime);
            }

            if (message != null)
            {
                MessageBox.Show(message, Application.ProductName, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                control.Undo();
                e.Cancel = true;
            }
            // Records the validation result so Destroy refuses to close the view while a box holds
            // invalid text.
            _canDestroy = !e.Cancel;
        }

        /// <summary>
        /// Runs only after Validating passed, so int.Parse gets valid text. Empty text, which means
        /// mixed values, changes nothing.
        /// </summary>
        void txtBxWorkDt_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null)
                return;
            var control = ((TextBox)sender);
            if (string.IsNullOrEmpty(control.Text))
                return;

            //Не трогаем блоки не приёмных цепей!
            ChangeReceptCircuitsWorkDt(int.Parse(control.Text));
        }

        /// <summary>
        /// Same as the work box, but for the single return delay, and only reachable once
        /// ChangeReturnDtAllowed makes the box editable.
        /// </summary>
        void txtBxReturnDt_Validated(object sender, EventArgs e)
        {
            if (CZGConfig == null)
                return;
            var control = ((TextBox)sender);
            if (string.IsNullOrEmpty(control.Text))
                return;

            //Не трогаем блоки не приёмных цепей!
            ChangeReceptCircuitsReturnDt(int.Parse(control.Text));
        }

        /// <summary>
        /// Uses the current cell's row as the circuit index; the Update handler keeps the action
        /// disabled when that row is -1 or past the end.
        /// </summary>
        private void actMoveBlockUp_Execute(object sender, System.EventArgs e)
        {
            var receptCircuitIndex = dtGrdVwReceptCircuits.CurrentCellAddress.Y;
            MoveReceptCircuitBlockUp(GetReceptCircuit(receptCircuitIndex));
        }

        /// <summary>
        /// Enables or disables the action and its toolbar button together; the bounds check avoids
        /// calling GetReceptCircuit with no current row.
        /// </summary>
        private void actMoveBlockUp_Update(object sender, System.EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            var receptCircuitIndex = dtGrdVwReceptCircuits.CurrentCellAddress.Y;
            action.Enabled =
                toolStripButton1.Enabled =
                receptCircuitIndex >= 0 && receptCircuitIndex < ReceptCircuitsCount &&
                MoveReceptCircuitBlockUpEnabled(GetReceptCircuit(receptCircuitIndex));
        }

        private void actMoveBlockDown_Execute(object sender, System.EventArgs e)
        {
            var receptCircuitIndex = dtGrdVwReceptCircuits.CurrentCellAddress.Y;
            MoveReceptCircuitBlockDown(GetReceptCircuit(receptCircuitIndex));
        }

        private void actMoveBlockDown_Update(object sender, System.EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            var receptCircuitIndex = dtGrdVwReceptCircuits.CurrentCellAddress.Y;
            action.Enabled =
                toolStripButton2.Enabled =
                receptCircuitIndex >= 0 && receptCircuitIndex < ReceptCircuitsCount &&
                MoveReceptCircuitBlockDownEnabled(GetReceptCircuit(receptCircuitIndex));
        }

        /// <summary>
        /// Adjusts the look of each painted cell. Read-only name and delay cells are greyed. For
        /// CzgReceptBlockCircuit2 circuits, cells whose parameter IsChanged get the configured
        /// highlight color, and cells tied to a reserved electronic key or IMOS name are made
        /// read-only.
        /// </summary>
        private void dtGrdVwReceptCircuits_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dataGridView = (DataGridView) sender;
            if (e.RowIndex >= 0 &&
                e.RowIndex < ReceptCircuitsCount)
            {
                var blockCircuit = GetReceptCircuit(e.RowIndex) as CzgReceptBlockCircuit2;
                if (e.ColumnIndex == columnWorkDtInMs.Index ||
                    e.ColumnIndex == columnReturnDtInMs.Index ||
                    e.ColumnIndex == clmnName.Index)
                {
                    if (dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly)
                        e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;
                }
                if (blockCircuit == null)
                    return;
                if (e.ColumnIndex == clmnName.Index && blockCircuit.Name_Param.IsChanged ||
                    e.ColumnIndex == columnReturnDtInMs.Index && blockCircuit.ReturnDt_Param.IsChanged ||
                    e.ColumnIndex == columnWorkDtInMs.Index && blockCircuit.WorkDt_Param.IsChanged ||
                    e.ColumnIndex == ColumnEnableInverse.Index && blockCircuit.EnableInverse_Param.IsChanged ||
                    e.ColumnIndex == ColumnInverse.Index && blockCircuit.Inverse_Param.IsChanged ||
                    e.ColumnIndex == clmnReceptCircuitEnabled.Index && blockCircuit.Activated_Param.IsChanged)
                {
                    e.CellStyle.BackColor = Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
                }

                var configV2 = CZGConfig as CzgConfig2;
                if (e.ColumnIndex == clmnName.Index ||
                    e.ColumnIndex == clmnReceptCircuitEnabled.Index ||
                    e.ColumnIndex == clmnReceptCircuitValueWhenDisabled.Index ||
                    e.ColumnIndex == ColumnEnableInverse.Index ||
                    e.ColumnIndex == ColumnInverse.Index)
                {
                    if ((blockCircuit.GetElectronicKey != null &&
                         blockCircuit.GetElectronicKey.IsReservedName) ||
                        (blockCircuit.GetImos != null && configV2 != null &&
                         configV2.SettingSuiteList.CheckReservedImosName(blockCircuit.GetImos)))
                    {
                        // Sets ReadOnly on the cell itself during formatting, so the lock stays
                        // after this paint.
                        dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly = true;
                        e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Reports the view as destroyed only when the last summary-box validation passed.
        /// </summary>
        public override void Destroy()
        {
            Destroyed = _canDestroy;
        }

        /// <summary>
        /// With a three-state box only Checked counts as true; Unchecked and Indeterminate both
        /// apply false to all circuits, then every row's inverse view is redrawn.
        /// </summary>
        void checkBoxEnableInverse_Click(object sender, EventArgs e)
        {
            var newValue = checkBoxEnableInverse.CheckState == CheckState.Checked;
            ChangeReceptCircuitEnableInverseAll(newValue);
            for(int i = 0; i < ReceptCircuitsCount; i++)
            {
                UpdateReceptCircuitInverseView(i);
            }
        }

        /// <summary>
        /// Delay bounds used by both validators. CellValidating overwrites them from the
        /// configuration limits.
        /// </summary>
        private int _minDelayTime = 0;
        private int _maxDelayTime = 9999;
        /// <summary>
        /// Set by the summary-box validation and read by Destroy; it starts true, so the view can
        /// close before any edit.
        /// </summary>
        private bool _canDestroy = true;

        #region Windows Form Generated Code

        /// <summary>
        /// Disposes the designer container and its components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer setup. The AddRange order fixes the column order, both summary boxes share one
        /// Validating handler, and the return box starts read-only. The eight dataGridView...Column
        /// fields are created here but not added to the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CzgReceptCircuitsForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            this.dtGrdVwReceptCircuits = new System.Windows.Forms.DataGridView();
            this.clmnNumb = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnBlockCategory = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.clmnBlockName = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.clmnBitNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnReceptCircuitDisableAllowed = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnReceptCircuitEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnReceptCircuitValueWhenDisabled = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnEnableInverse = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.ColumnInverse = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.clmnShkafDigitalInput = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnShkafSwitchType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnSwitchName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnShkafSwitchActiveState = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnWorkDtInMs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnReturnDtInMs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBxWorkDt = new System.Windows.Forms.TextBox();
            this.txtBxReturnDt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.bindingSrcLibShkafSwitches = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxEnableInverse = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actMoveBlockUp = new Crad.Windows.Forms.Actions.Action();
            this.actMoveBlockDown = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwReceptCircuits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSrcLibShkafSwitches)).BeginInit();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // dtGrdVwReceptCircuits
            // 
            this.dtGrdVwReceptCircuits.AllowUserToAddRows = false;
            this.dtGrdVwReceptCircuits.AllowUserToDeleteRows = false;
            this.dtGrdVwReceptCircuits.AllowUserToResizeRows = false;
            this.dtGrdVwReceptCircuits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwReceptCircuits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNumb,
            this.clmnBlockCategory,
            this.clmnBlockName,
            this.clmnBitNumber,
            this.clmnName,
            this.clmnReceptCircuitDisableAllowed,
            this.clmnReceptCircuitEnabled,
            this.clmnReceptCircuitValueWhenDisabled,
            this.ColumnEnableInverse,
            this.ColumnInverse,
            this.clmnShkafDigitalInput,
            this.clmnShkafSwitchType,
            this.clmnSwitchName,
            this.clmnShkafSwitchActiveState,
            this.columnWorkDtInMs,
            this.columnReturnDtInMs});
            resources.ApplyResources(this.dtGrdVwReceptCircuits, "dtGrdVwReceptCircuits");
            this.dtGrdVwReceptCircuits.MultiSelect = false;
            this.dtGrdVwReceptCircuits.Name = "dtGrdVwReceptCircuits";
            this.dtGrdVwReceptCircuits.RowHeadersVisible = false;
            this.dtGrdVwReceptCircuits.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dtGrdVwReceptCircuits.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwReceptCircuits_CellEndEdit);
            this.dtGrdVwReceptCircuits.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwReceptCircuits_CellFormatting);
            this.dtGrdVwReceptCircuits.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dtGrdVwReceptCircuits_CellMouseDown);
            this.dtGrdVwReceptCircuits.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwReceptCircuits_CellParsing);
            this.dtGrdVwReceptCircuits.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwReceptCircuits_CellValidating);
            this.dtGrdVwReceptCircuits.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwReceptCircuits_CellValueChanged);
            this.dtGrdVwReceptCircuits.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtGrdVwReceptCircuits_KeyDown);
            // 
            // clmnNumb
            // 
            this.clmnNumb.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.clmnNumb.DefaultCellStyle = dataGridViewCellStyle1;
            this.clmnNumb.Frozen = true;
            resources.ApplyResources(this.clmnNumb, "clmnNumb");
            this.clmnNumb.Name = "clmnNumb";
            this.clmnNumb.ReadOnly = true;
            this.clmnNumb.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnBlockCategory
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.clmnBlockCategory.DefaultCellStyle = dataGridViewCellStyle2;
            this.clmnBlockCategory.Frozen = true;
            resources.ApplyResources(this.clmnBlockCategory, "clmnBlockCategory");
            this.clmnBlockCategory.Name = "clmnBlockCategory";
            this.clmnBlockCategory.ReadOnly = true;
            // 
            // clmnBlockName
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.clmnBlockName.DefaultCellStyle = dataGridViewCellStyle3;
            this.clmnBlockName.Frozen = true;
            resources.ApplyResources(this.clmnBlockName, "clmnBlockName");
            this.clmnBlockName.Name = "clmnBlockName";
            this.clmnBlockName.ReadOnly = true;
            // 
            // clmnBitNumber
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.clmnBitNumber.DefaultCellStyle = dataGridViewCellStyle4;
            this.clmnBitNumber.Frozen = true;
            resources.ApplyResources(this.clmnBitNumber, "clmnBitNumber");
            this.clmnBitNumber.Name = "clmnBitNumber";
            this.clmnBitNumber.ReadOnly = true;
            // 
            // clmnName
            // 
            this.clmnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.clmnName.Frozen = true;
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.Name = "clmnName";
            this.clmnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnReceptCircuitDisableAllowed
            // 
            this.clmnReceptCircuitDisableAllowed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.clmnReceptCircuitDisableAllowed, "clmnReceptCircuitDisableAllowed");
            this.clmnReceptCircuitDisableAllowed.Name = "clmnReceptCircuitDisableAllowed";
            // 
            // clmnReceptCircuitEnabled
            // 
            this.clmnReceptCircuitEnabled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.clmnReceptCircuitEnabled, "clmnReceptCircuitEnabled");
            this.clmnReceptCircuitEnabled.Name = "clmnReceptCircuitEnabled";
            // 
            // clmnReceptCircuitValueWhenDisabled
            // 
            this.clmnReceptCircuitValueWhenDisabled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.clmnReceptCircuitValueWhenDisabled.DividerWidth = 1;
            resources.ApplyResources(this.clmnReceptCircuitValueWhenDisabled, "clmnReceptCircuitValueWhenDisabled");
            this.clmnReceptCircuitValueWhenDisabled.Name = "clmnReceptCircuitValueWhenDisabled";
            // 
            // ColumnEnableInverse
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnEnableInverse.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnEnableInverse.DividerWidth = 1;
            resources.ApplyResources(this.ColumnEnableInverse, "ColumnEnableInverse");
            this.ColumnEnableInverse.Name = "ColumnEnableInverse";
            // 
            // ColumnInverse
            // 
            this.ColumnInverse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnInverse.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnInverse.DividerWidth = 1;
            resources.ApplyResources(this.ColumnInverse, "ColumnInverse");
            this.ColumnInverse.Name = "ColumnInverse";
            // 
            // clmnShkafDigitalInput
            // 
            this.clmnShkafDigitalInput.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnShkafDigitalInput, "clmnShkafDigitalInput");
            this.clmnShkafDigitalInput.Name = "clmnShkafDigitalInput";
            // 
            // clmnShkafSwitchType
            // 
            this.clmnShkafSwitchType.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnShkafSwitchType, "clmnShkafSwitchType");
            this.clmnShkafSwitchType.Name = "clmnShkafSwitchType";
            // 
            // clmnSwitchName
            // 
            resources.ApplyResources(this.clmnSwitchName, "clmnSwitchName");
            this.clmnSwitchName.Name = "clmnSwitchName";
            this.clmnSwitchName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnShkafSwitchActiveState
            // 
            this.clmnShkafSwitchActiveState.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnShkafSwitchActiveState, "clmnShkafSwitchActiveState");
            this.clmnShkafSwitchActiveState.Name = "clmnShkafSwitchActiveState";
            // 
            // columnWorkDtInMs
            // 
            resources.ApplyResources(this.columnWorkDtInMs, "columnWorkDtInMs");
            this.columnWorkDtInMs.Name = "columnWorkDtInMs";
            this.columnWorkDtInMs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnReturnDtInMs
            // 
            resources.ApplyResources(this.columnReturnDtInMs, "columnReturnDtInMs");
            this.columnReturnDtInMs.Name = "columnReturnDtInMs";
            this.columnReturnDtInMs.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "One_bit_0.bmp");
            this.imageList1.Images.SetKeyName(1, "One_bit.bmp");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtBxWorkDt
            // 
            resources.ApplyResources(this.txtBxWorkDt, "txtBxWorkDt");
            this.txtBxWorkDt.Name = "txtBxWorkDt";
            this.txtBxWorkDt.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxWorkDt_Validating);
            this.txtBxWorkDt.Validated += new System.EventHandler(this.txtBxWorkDt_Validated);
            // 
            // txtBxReturnDt
            // 
            resources.ApplyResources(this.txtBxReturnDt, "txtBxReturnDt");
            this.txtBxReturnDt.Name = "txtBxReturnDt";
            this.txtBxReturnDt.ReadOnly = true;
            this.txtBxReturnDt.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxWorkDt_Validating);
            this.txtBxReturnDt.Validated += new System.EventHandler(this.txtBxReturnDt_Validated);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBoxEnableInverse);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtBxWorkDt);
            this.panel1.Controls.Add(this.txtBxReturnDt);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // checkBoxEnableInverse
            // 
            resources.ApplyResources(this.checkBoxEnableInverse, "checkBoxEnableInverse");
            this.checkBoxEnableInverse.Name = "checkBoxEnableInverse";
            this.checkBoxEnableInverse.ThreeState = true;
            this.checkBoxEnableInverse.UseVisualStyleBackColor = true;
            this.checkBoxEnableInverse.Click += new System.EventHandler(this.checkBoxEnableInverse_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.actionList1.SetAction(this.toolStripButton1, this.actMoveBlockUp);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.actionList1.SetAction(this.toolStripButton2, this.actMoveBlockDown);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actMoveBlockUp);
            this.actionList1.Actions.Add(this.actMoveBlockDown);
            this.actionList1.ContainerControl = this;
            // 
            // actMoveBlockUp
            // 
            this.actMoveBlockUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.actMoveBlockUp, "actMoveBlockUp");
            this.actMoveBlockUp.Execute += new System.EventHandler(this.actMoveBlockUp_Execute);
            this.actMoveBlockUp.Update += new System.EventHandler(this.actMoveBlockUp_Update);
            // 
            // actMoveBlockDown
            // 
            this.actMoveBlockDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.actMoveBlockDown, "actMoveBlockDown");
            this.actMoveBlockDown.Execute += new System.EventHandler(this.actMoveBlockDown_Execute);
            this.actMoveBlockDown.Update += new System.EventHandler(this.actMoveBlockDown_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn2.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn2, "dataGridViewCheckBoxColumn2");
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            // 
            // CzgReceptCircuitsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dtGrdVwReceptCircuits);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "CzgReceptCircuitsForm";
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwReceptCircuits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSrcLibShkafSwitches)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Private Classes

        /// <summary>
        /// Combo item for the cabinet-input column; Source is the cell value and Title the text
        /// shown.
        /// </summary>
        private class DigitalCabinetInputPresenter
        {
            public CzgDigitalCabinetInput Source { get; private set; }

            public string Title
            {
                get
                {
                    // Shows a 1-based number and the name, so index 2 named "K1" is shown as "3:
                    // K1"; the null entry shows the "none" resource text.
                    return Source != null
                        ? string.Format(CultureInfo.CurrentCulture, "{0}: {1}", (Source.Index + 1), Source.Name)
                        : Resources.ShkafDigitalInputPresenter_Title__нет_;
                }
            }

            public DigitalCabinetInputPresenter(CzgDigitalCabinetInput cabinetInput)
            {
                Source = cabinetInput;
            }
        }

        /// <summary>
        /// Combo item for the switch-type column, wrapping one library element or null for "none";
        /// titles are built the same way as for cabinet inputs.
        /// </summary>
        private class LibCabinetSwitchPresenter
        {
            public LzgCabinetElement LibCabinetSwitch { get; private set; }

            public string Title
            {
                get
                {
                    return LibCabinetSwitch != null
                        ? string.Format(CultureInfo.CurrentCulture, "{0}: {1}", (LibCabinetSwitch.Index + 1), LibCabinetSwitch.Name)
                        : Resources.ShkafDigitalInputPresenter_Title__нет_;
                }
            }

            public LibCabinetSwitchPresenter(LzgCabinetElement libCabinetSwitch)
            {
                LibCabinetSwitch = libCabinetSwitch;
            }
        }

        /// <summary>
        /// Combo item for the active-state column. Title has no null branch;
        /// ReloadReceptCircuitsSwitchStates builds these only from AvailableStates entries.
        /// </summary>
        private class CabinetSwitchStatePresenter
        {
            public LzgCabinetElementState SwitchState { get; private set; }

            public string Title
            {
                get
                {
                    return SwitchState.Name;
                }
            }

            public CabinetSwitchStatePresenter(LzgCabinetElementState switchState)
            {
                SwitchState = switchState;
            }
        }
        #endregion
    }
}
