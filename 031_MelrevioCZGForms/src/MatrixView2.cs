/*
 * Shows the output matrix of a CZG configuration as a grid. Each tab of tabCntrlBlocks holds one
 * digital output block, and that block's circuits become the columns. The rows are three header
 * rows (relay, signal fixing, permission to change signal assignment) followed by one row per
 * matrix input. ReloadMatirxInputs builds the rows, then ReloadMatrixOutputBlocks rebuilds the
 * block tabs and calls UpdateCurrentMatrixOutputBlockView to fill the columns, so inputs must be
 * loaded first. Cell formatting and painting read values from CZGConfig on every repaint, while
 * clicks toggle values through ExecuteCommand. Matrix and block-list events request view-update
 * actions, are ignored during batch changes, and request a full view update when a batch
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using System.Drawing;

namespace Melrevio.CZGForms
{
    /// <inheritdoc />
    public class MatrixView2 : CzgDocumentView2
    {
        #region Constants
        /// <summary>
        /// Both colours are read once from application settings when the type loads; the
        /// per-instance properties below start from these values and can be overridden.
        /// </summary>
        private static readonly Color DisabledMatrixCellDefaultColor = Settings.Default.DisabledDataGridViewCellBackColor;
        private static readonly Color ChangedMatrixCellDefaultColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;

        /// <summary>
        /// Matrix row indices of the three header rows; the first input row follows them, so input
        /// n sits at matrix row 3 + n.
        /// </summary>
        private const int RowIndex_BlockCircuitRelay = 0;
        private const int RowIndex_BlockCircuitSignalFixing = 1;
        private const int RowIndex_SignalSettingChangeEnabled = 2;
        private const int RowIndex_ImosStart = 3;

        /// <summary>
        /// Subtracted from a matrix row index to get the input index, e.g. matrix row 5 is input 2.
        /// </summary>
        private const int RowCount_Header = 3;

        /// <summary>
        /// Same value as RowCount_Header; used where loops convert between input indices and grid
        /// rows and where the loop runs over only the rows below the header.
        /// </summary>
        private const int CountFrozenRows = 3;

        private const int ColumnIndex_BlockCircuitsStart = 0;

        #endregion

        #region Cols
        /// <summary>
        /// True while the toolbar toggle restricts the grid to inputs that have at least one bit
        /// set in the current block; survives reloads because EnableDisplayModeActive is re-applied
        /// with it.
        /// </summary>
        private bool modeActive;
        /// <summary>
        /// Handles created once in CreateViewUpdateActions; event handlers pass them to
        /// RequestViewUpdateAction instead of calling the reload methods directly.
        /// </summary>
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_ReloadMatrixOutputBlocks;
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_ReloadMatirxInputs;
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_UpdateCurrentMatrixOutputBlockView;
        private Color m_DisabledMatrixCellColor = DisabledMatrixCellDefaultColor;
        private Color m_ChangedMatrixCellColor = ChangedMatrixCellDefaultColor;
        /// <summary>
        /// Pool of group tab pages, one per possible setting group; OnUpdatingView adds or removes
        /// pages from tabControlSelectGroup, and a page's position in this list is the setting
        /// group index.
        /// </summary>
        private List<TabPage> tabPagesGroups = new List<TabPage>();
        #endregion

        #region Ctor

        public MatrixView2()
            : base()
        {
            // The designer builds the controls first; everything below touches them.
            InitializeComponent();

            // Double buffering reduces flicker, because every cell is formatted and painted from
            // configuration data on each repaint.
            SetControlDoubleBuffered.SetDoubleBufferedValue(dataGridViewMatrix, true);

            pnlMatrix.Dock = DockStyle.Fill;

            // Creates Features.MaxGroupsCount pages named Group1..GroupN; any pages already on the
            // group tab control are appended after them.
            Enumerable.Range(1, Features.MaxGroupsCount)
                .Each(index => { tabPagesGroups.Add(new TabPage {Name = "tabPageGroup" + index, Text = "Group" + index, UseVisualStyleBackColor = true}); });
            foreach (var tp in tabControlSelectGroup.TabPages)
                tabPagesGroups.Add(tp as TabPage);

            // Must run before any event can fire, since the handlers pass these action fields to
            // RequestViewUpdateAction.
            CreateViewUpdateActions();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Получает индекс выбранной группы уставок или -1, если список групп уставок не поддерживается на вкладке (отображается одна матрица для всех групп)
        /// </summary>
        public int SelectedGroupIndex
        {
            get
            {
                // The tab's position in tabPagesGroups is used, not its position in the tab
                // control, so the index stays equal to the setting group number even when some
                // pages are removed. Returns -1 both when groups are not displayed and when no
                // group tab is selected.
                return NeedDisplayMatrixesForGroups
                    ? tabControlSelectGroup.SelectedTab != null
                        ? tabPagesGroups.IndexOf(tabControlSelectGroup.SelectedTab)
                        : -1
                    : -1;
            }
        }

        /// <summary> Указывает что необходимо отображать матрицы для каждой группы уставок </summary>
        public bool NeedDisplayMatrixesForGroups
        {
            get { return CZGConfig.CzgVersion >= (CZGLib.CZG.Version.CZGVersion) "4.5.0.7" && CZGConfig.SettingSuiteList.Count > 1 && !CZGConfig.SettingSuiteList.CommonMatrixForAllSettingGroups; }
        }

        public Color DisabledMatrixCellColor
        {
            get { return m_DisabledMatrixCellColor; }
            set { m_DisabledMatrixCellColor = value; }
        }

        public Color ChangedMatrixCellColor
        {
            get { return m_ChangedMatrixCellColor; }
            set { m_ChangedMatrixCellColor = value; }
        }

        public bool ImosReadOnly { get; set; }

        protected bool CircuitRelayChangeEnabled
        {
            // Only the All and Full generator versions report this as true.
            get { return IsAllGeneratorVersion || IsFullGeneratorVersion; }
        }

        #endregion

        #region Private properties
        private CzgDigitalBlock CurrentOutputBlock
        {
            // Each block tab stores its CzgDigitalBlock in Tag; with no selected tab the result is
            // null and callers treat that as "no block".
            get { return tabCntrlBlocks.SelectedTab != null ? (CzgDigitalBlock) tabCntrlBlocks.SelectedTab.Tag : null; }
            // Tag is object, so == compares references: the page must hold the very same block
            // instance. If none matches, FirstOrDefault yields null and the selection is cleared.
            set { tabCntrlBlocks.SelectedTab = value != null ? tabCntrlBlocks.TabPages.Cast<TabPage>().FirstOrDefault(page => page.Tag == value) : null; }
        }
        #endregion

        #region Overrides

        protected override void OnInitalizing()
        {
            // Inputs are reloaded before blocks because ReloadMatrixOutputBlocks ends in
            // UpdateCurrentMatrixOutputBlockView, which loops over the grid rows that
            // ReloadMatirxInputs creates.
            base.OnInitalizing();

            ReloadMatirxInputs();
            ReloadMatrixOutputBlocks();
        }

        protected override void OnUninitalizing()
        {
            // Tabs and grid are emptied before the base class tears down, so no tab Tag or cell
            // still refers to the old configuration.
            tabCntrlBlocks.TabPages.Clear();
            dataGridViewMatrix.MatrixColumnsCount = 0;
            dataGridViewMatrix.MatrixRowsCount = 0;

            base.OnUninitalizing();
        }

        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();

            // Every subscription here has a matching removal in OnUnwiringCzgEvents; both must be
            // changed together or handlers would leak or fire twice.
            var matrix = CZGConfig.Matrix;
            matrix.OutputBlockAdded += czgMatrix_OutputBlockAdded;
            matrix.OutputBlockRemoved += czgMatrix_OutputBlockRemoved;
            matrix.RowAdded += czgMatrix_RowAdded;
            matrix.RowRemoved += czgMatrix_RowRemoved;
            matrix.ImosNameChanged += czgMatrix_ImosNameChanged;
            matrix.BatchChangingComplete += czgMatrix_BatchChangingComplete;

            var blocksList = CZGConfig.BlockList;
            blocksList.BlockBitNameChanged += blocksList_BlockBitNameChanged;
            blocksList.BlockBitRelayChanged += blocksList_BlockBitRelayChanged;
            blocksList.BatchChangingComplete += blocksList_BatchChangingComplete;
            blocksList.NameChanged += blocksList_NameChanged;
        }

        protected override void OnUnwiringCzgEvents()
        {
            // Mirrors OnWiringCzgEvents but unsubscribes before calling the base, the reverse of
            // the wiring order.
            var matrix = CZGConfig.Matrix;
            matrix.OutputBlockAdded -= czgMatrix_OutputBlockAdded;
            matrix.OutputBlockRemoved -= czgMatrix_OutputBlockRemoved;
            matrix.RowAdded -= czgMatrix_RowAdded;
            matrix.RowRemoved -= czgMatrix_RowRemoved;
            matrix.ImosNameChanged -= czgMatrix_ImosNameChanged;
            matrix.BatchChangingComplete -= czgMatrix_BatchChangingComplete;

            var blocksList = CZGConfig.BlockList;
            blocksList.BlockBitNameChanged -= blocksList_BlockBitNameChanged;
            blocksList.BlockBitRelayChanged -= blocksList_BlockBitRelayChanged;
            blocksList.BatchChangingComplete -= blocksList_BatchChangingComplete;
            blocksList.NameChanged -= blocksList_NameChanged;

            base.OnUnwiringCzgEvents();
        }

        private void czgMatrix_OutputBlockRemoved(object sender, CzgElementEventArgs<CzgDigitalBlock> e)
        {
            // During a batch change, single events are ignored; the BatchChangingComplete handler
            // requests one full view update instead.
            if(((CzgMatrix2) sender).InBatchChanging)
                return;

            RequestViewUpdateAction(_viewUpdateAction_ReloadMatrixOutputBlocks);
        }

        private void czgMatrix_OutputBlockAdded(object sender, CzgElementEventArgs<CzgDigitalBlock> e)
        {
            // Adding and removing a block need the same response, a rebuild of the block tabs, so
            // one handler serves both.
            czgMatrix_OutputBlockRemoved(sender, e);
        }


        private void czgMatrix_ImosNameChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            // An input rename changes row headers and tooltips, so the whole input list is
            // reloaded.
            if (((CzgMatrix2) sender).InBatchChanging)
                return;

            RequestViewUpdateAction(_viewUpdateAction_ReloadMatirxInputs);
        }

        private void czgMatrix_RowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            if (((CzgMatrix2) sender).InBatchChanging)
                return;

            // Row count changes, so the input rows are rebuilt.
            RequestViewUpdateAction(_viewUpdateAction_ReloadMatirxInputs);
        }

        private void czgMatrix_RowAdded(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            czgMatrix_RowRemoved(sender, e);
        }

        private void czgMatrix_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            // One full view update replaces all the single events skipped while the batch ran.
            RequestUpdateView();
        }

        private void blocksList_BlockBitNameChanged(object sender, CzgObjectEventArgs<CzgDigitalBlockCircuit> e)
        {
            if (((CzgBlocksList2)sender).InBatchChanging)
                return;

            // Only a renamed circuit of the block currently shown needs its column headers
            // redrawn; changes to other blocks are seen when their tab is selected.
            CzgDigitalBlock owner = e.Element.Owner;
             
            if (owner.IsMatrixOutputBlock && owner == CurrentOutputBlock)
            {
                RequestViewUpdateAction(_viewUpdateAction_UpdateCurrentMatrixOutputBlockView);
            }
        }

        private void blocksList_NameChanged(object sender, CzgEventArgs e)
        {
            // Ignores which block list item was renamed and refreshes the current block whenever
            // it is a matrix output block.
            if (CurrentOutputBlock != null && CurrentOutputBlock.IsMatrixOutputBlock)
                RequestViewUpdateAction(_viewUpdateAction_UpdateCurrentMatrixOutputBlockView);
        }



        private void blocksList_BlockBitRelayChanged(object sender, CzgObjectEventArgs<CzgRelayBlockCircuit> e)
        {
            if (((CzgBlocksList2)sender).InBatchChanging)
                return;

            CzgDigitalBlock owner = e.Element.Owner;

            // The relay flag affects only that circuit's column, so the column is invalidated at
            // once rather than through a queued update. The circuit's Index is used as the matrix
            // column index.
            if (owner == CurrentOutputBlock)
            {
                int index = e.Element.Index;
                dataGridViewMatrix.InvalidateMatrixColumn(index);
            }

        }

        private void blocksList_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            RequestUpdateView();
        }

        private void CreateViewUpdateActions()
        {
            // Each action wraps one reload method so the base class can run it later when
            // requested.
            _viewUpdateAction_ReloadMatrixOutputBlocks = CreateViewUpdateAction(ReloadMatrixOutputBlocks);
            _viewUpdateAction_ReloadMatirxInputs = CreateViewUpdateAction(ReloadMatirxInputs);
            _viewUpdateAction_UpdateCurrentMatrixOutputBlockView = CreateViewUpdateAction(UpdateCurrentMatrixOutputBlockView);
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            // The grid is shown only if there is at least one input and one output block;
            // otherwise the labels explain which is missing.
            bool haveImoses  = CZGConfig.Matrix.ImosList.Any();
            // Blocks whose LZG block is an electronic switch key block with ID
            // BlocksView2.IndBlockID do not count; for any other block the cast gives null, so its
            // ?.ID differs and the block counts.
            bool haveBlocks =
                CZGConfig.BlockList.GetDigitalOutputsBlocks.Any(
                    x => (x.LzgBlock as LzgESwitchKeyBlock)?.ID != BlocksView2.IndBlockID);

            if(haveBlocks && haveImoses)
            {
                // Same order as in OnInitalizing: rows first, then block tabs and columns.
                ReloadMatirxInputs();
                ReloadMatrixOutputBlocks();

                pnlMatrix.Visible = true;

                if (NeedDisplayMatrixesForGroups)
                {
                    // Shows group page i only while i is below the number of setting groups, e.g.
                    // with 3 groups pages 0..2 are present and the rest are removed, so tab
                    // positions match group indices.
                    for (var i = 0; i < tabPagesGroups.Count; i++)
                    {
                        if (i < CZGConfig.SettingSuiteList.Count)
                        {
                            if (!tabControlSelectGroup.TabPages.Contains(tabPagesGroups[i]))
                                tabControlSelectGroup.TabPages.Add(tabPagesGroups[i]);
                            // In the ARM modes the tab of the active setting group is selected on
                            // every update, so editing starts on the group that is in force.
                            if ((IsInArmOrArmLAPNU || IsArmUpask) && i == CZGConfig.SettingSuiteList.ActiveSettingsIndex)
                                tabControlSelectGroup.SelectedTab = tabPagesGroups[i];

                            // Titles are rebuilt on each update so that renames and changes of the
                            // active group show, the active one getting the extra suffix.
                            tabPagesGroups[i].Text = CZGConfig.SettingSuiteList[i].Name +
                                                     (CZGConfig.SettingSuiteList.ActiveSettingsIndex == i
                                                         ? Resources.ActiveSettingTitle
                                                         : string.Empty);
                        }
                        else
                        {
                            if (tabControlSelectGroup.TabPages.Contains(tabPagesGroups[i]))
                                tabControlSelectGroup.TabPages.Remove(tabPagesGroups[i]);
                        }
                    }

                    tabControlSelectGroup.Visible = true;
                }
                else
                {
                    tabControlSelectGroup.Visible = false;
                }
                // Re-applies the active-rows filter because the reloads above reset row
                // visibility.
                EnableDisplayModeActive(modeActive);
            }
            else
            {
                // Each label is shown only for what is missing; both may show at once.
                lblNoAnyImos.Visible = !haveImoses;
                lblNoAnyOutputBlock.Visible = !haveBlocks;
                pnlMatrix.Visible = false;
            }
        }

        /// <summary>
        /// Sets one grid column per circuit of the current block, writes column headers and sets
        /// tooltips for set input bits. It then sets visibility of the relay and fixing header
        /// rows; with no block there are zero columns and both rows are hidden.
        /// </summary>
        protected void UpdateCurrentMatrixOutputBlockView()
        {
            CzgDigitalBlock block = CurrentOutputBlock;

            if (block != null)
            {
                // Starts at the full circuit count and is reduced by one for each circuit skipped
                // below, e.g. 8 circuits with one skipped end with 7 columns.
                dataGridViewMatrix.MatrixColumnsCount = block.Circuits.Count;

                for (int i = 0; i < block.Circuits.Count; i++)
                {
                    CzgDigitalBlockCircuit blockCircuit = block.Circuits[i];
                    //Ремонтный procArg специфичен для блока полного дискретного вывода.
                    if (CZGConfig.Is4508OrHigher() && ((LzgBlockType2) 8).Equals(block.BlockType) &&
                        blockCircuit is CzgDigitalInputBlockCircuit)
                    {
                        dataGridViewMatrix.MatrixColumnsCount--;
                        continue;
                    }

                    dataGridViewMatrix.SetMatrixColumnHeader(
                        i, string.Format("{0}: {1}", i + 1, blockCircuit.Name),
                        ColumnIndex_BlockCircuitsStart);

                    // Stops at whichever is smaller, the input rows present in the grid or the
                    // matrix rows, so a grid built from an older matrix is not overrun.
                    for (int imosIndex = 0;
                        imosIndex < dataGridViewMatrix.MatrixRowsCount - CountFrozenRows && imosIndex < CZGConfig.Matrix.Count;
                        imosIndex++)
                    {
                        // Converts the input index to a matrix row index, past the three header
                        // rows.
                        var rowIndex = imosIndex + CountFrozenRows;

                        //Tooptips
                        CzgMatrixRow2 r = CZGConfig.Matrix[imosIndex];
                        // A null result means this input has no values for the block; no tooltip
                        // is set for it.
                        var l = r.GetBlockMatrixValues(CurrentOutputBlock);
                        

                        var f = false;

                        if (l == null)
                            continue;

                        // With per-group matrices a tooltip is set if the bit is set in any group,
                        // e.g. set only in group 2 of 3; otherwise the single value l[i] is used.
                        if (NeedDisplayMatrixesForGroups && Enumerable.Range(0, CZGConfig.SettingSuiteList.Count).ToList().Exists(x => l[x, i]))
                            f = true;
                        else
                            f = l[i];

                        if (f)
                        {
                            // The underlying DataGridView is one column and one row ahead of
                            // matrix indices, hence the +1 on both. Tooltips are only set here,
                            // not cleared when the bit is false.
                            dataGridViewMatrix.DataGridView[i + 1, rowIndex + 1].ToolTipText =
                                $@"{imosIndex + 1}: { CZGConfig.Matrix[imosIndex].Imos.FSAddress}";
                        }
                        

                    }
                }
            }
            else
            {
                dataGridViewMatrix.MatrixColumnsCount = 0;
            }


            // The relay header row is visible only for these four block types; with a null block
            // every test is false and the row is hidden.
            dataGridViewMatrix.GetMatrixRow(RowIndex_BlockCircuitRelay).Visible = block is CzgDigitalOutputsBlock ||
                                                                                   block is CzgDigitalInputsOutputsBlock ||
                                                                                   block is CzgSwitchgearControlBlock ||
                                                                                   block is CzgESwitchKeysBlock;
            dataGridViewMatrix.GetMatrixRow(RowIndex_BlockCircuitSignalFixing).Visible = block != null;
        }

        protected void ReloadMatrixOutputBlocks()
        {
            // Rebuilding the tabs loses the selection, so the old block is kept and reselected if
            // it still has a tab.
            CzgDigitalBlock oldCurrentOutputBlock = CurrentOutputBlock;

            // Clearing the selection before Clear avoids selection handling while pages are
            // removed.
            tabCntrlBlocks.SelectedTab = null;
            tabCntrlBlocks.TabPages.Clear();
            foreach (CzgDigitalBlock block in CZGConfig.BlockList.GetDigitalOutputsBlocks)
            {
                // Each page stores its block in Tag, which CurrentOutputBlock reads and matches by
                // reference.
                TabPage page = new TabPage(block.Name) { Tag = block };
                tabCntrlBlocks.TabPages.Add(page);
            }

            CurrentOutputBlock = oldCurrentOutputBlock;
            // If the old block is gone (or there was none), the first tab is selected when any
            // exist.
            if (CurrentOutputBlock == null && tabCntrlBlocks.TabPages.Count > 0)
                tabCntrlBlocks.SelectedIndex = 0;

            tabCntrlBlocks.Visible = tabCntrlBlocks.TabPages.Count > 0;

            // Called explicitly because the selection may not have changed and
            // SelectedIndexChanged then would not fire.
            UpdateCurrentMatrixOutputBlockView();
        }

        protected void ReloadMatirxInputs()
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the grid is not redrawn per row;
            // finally guarantees EndUpdate even if a header call throws.
            dataGridViewMatrix.BeginUpdate();
            try
            {
                // In this configuration version inputs flagged as CP signals are kept as hidden
                // rows, so grid rows stay aligned with matrix rows.
                ReadOnlyCollection<CzgImos2> imosList = CZGConfig.Matrix.ImosList;

                // Three header rows plus one per input, e.g. 10 inputs give 13 matrix rows.
                dataGridViewMatrix.MatrixRowsCount = RowCount_Header + imosList.Count;

                dataGridViewMatrix.SetMatrixRowHeader(RowIndex_BlockCircuitRelay, Resources.MatrixView2_ReloadMatirxInputs_Реле, "", 0);
                dataGridViewMatrix.SetMatrixRowHeader(RowIndex_BlockCircuitSignalFixing, Resources.MatrixView2_ReloadMatirxInputs_Фиксация, "", 0);
                dataGridViewMatrix.SetMatrixRowHeader(RowIndex_SignalSettingChangeEnabled, Resources.MatrixView2_ReloadMatirxInputs_Изменение_назначения_сигналов, "", 0);
                // A 2-pixel divider under the change-permission row separates headers from inputs,
                // and freezing keeps the headers in view while scrolling.
                dataGridViewMatrix.GetMatrixRow(RowIndex_SignalSettingChangeEnabled).DividerHeight = 2;
                dataGridViewMatrix.GetMatrixRow(RowIndex_SignalSettingChangeEnabled).Frozen = true;

                // The change-permission row is shown only in these generator versions.
                if (IsAllGeneratorVersion || IsFullGeneratorVersion
                    || IsFreeRPAIntGeneratorVersion || IsFreeBCGeneratorVersion
                    || IsFreeBCIntGeneratorVersion || IsFreeGeneratorVersion)
                {
                    dataGridViewMatrix.GetMatrixRow(RowIndex_SignalSettingChangeEnabled).Visible = true;
                    // When the change-permission row is visible it carries the divider, so the
                    // fixing row above gets none; when it is hidden the divider moves to the
                    // fixing row, so the line always sits under the last visible header row.
                    dataGridViewMatrix.GetMatrixRow(RowIndex_BlockCircuitSignalFixing).DividerHeight = 0;

                }
                else
                {
                    dataGridViewMatrix.GetMatrixRow(RowIndex_SignalSettingChangeEnabled).Visible = false;
                    dataGridViewMatrix.GetMatrixRow(RowIndex_BlockCircuitSignalFixing).DividerHeight = 2;


                }

                // Counts grid rows written so far; it is advanced only by the pre-increment in the
                // tooltip statement.
                int index = 0;
                foreach (var imos in imosList)
                {
                    // Headers show the input's own Index + 1, not the loop position.
                    dataGridViewMatrix.SetMatrixRowHeader(RowIndex_ImosStart + index, string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1, imos.Name), "", 0);
                    // Rows of CP-signal inputs are created but hidden in that configuration
                    // version, keeping row n aligned with matrix row n.
                    dataGridViewMatrix.GetMatrixRow(RowIndex_ImosStart + index).Visible = !IsImosRowHidden(RowIndex_ImosStart + index);
                    // ++index both moves to the next input and supplies the +1 row offset of the
                    // underlying DataGridView, so the tooltip lands on this input's row header
                    // cell.
                    dataGridViewMatrix.DataGridView[0, RowIndex_ImosStart + ++index].ToolTipText = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1, imos.FSAddress);
                }
            }
            finally { dataGridViewMatrix.EndUpdate(); }
        }
        #endregion

        #region Handlers

        private void tabCntrlBlocks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new block changes the columns, so they are rebuilt and the active-rows filter is
            // re-applied for the new block.
            UpdateCurrentMatrixOutputBlockView();

            EnableDisplayModeActive(modeActive);
        }

        #region Matrix Events

        /// <summary>
        /// Chooses a cell's back colour from configuration data. Priority: a changed value wins,
        /// then values that differ between setting groups, then disabled, then the grid default.
        /// </summary>
        private void dataGridViewMatrix_MatrixCellFormatting(object sender, MatrixCellFormattingEventArgs e)
        {
            CzgDigitalBlock block = CurrentOutputBlock;
            if (block == null)
                return;

            bool disabled = false;
            bool changed = false;
            //Показывает совпадают ли значения во всех группах
            bool isEqualSettings = true;

            // Every cell of the wave-fault output block is shown as disabled; the click handler
            // and EditBlockCircuits also refuse that block.
            if (CurrentOutputBlock == CZGConfig.BlockList.WaveFaultBlock?.OutputBlock)
                disabled = true;
            else
            if (e.ColumnIndex >= 0)
            {
                int circuitIndex = e.ColumnIndex;
                // Columns beyond the circuit count keep their current style.
                if (circuitIndex >= block.Circuits.Count)
                    return;

                var circuit = block.Circuits[circuitIndex] as CzgDigitalOutputBlockCircuit;
                // Circuits that are not digital output circuits cannot be assigned and are painted
                // disabled at once, skipping the colour rules below.
                if (circuit == null)
                {
                    e.CellStyle.BackColor = DisabledMatrixCellColor;
                    return;
                }
                CzgMatrix2 matrix = CZGConfig.Matrix;

                var relayCircuit = circuit as CzgRelayBlockCircuit;
                if (e.RowIndex == RowIndex_BlockCircuitRelay)
                {
                    // The relay row is display-only; the click handler has no branch for it.
                    disabled = true;
                }
                else if (e.RowIndex == RowIndex_BlockCircuitSignalFixing)
                {
                    changed = circuit.SignalFixing_Param.IsChanged;
                    // For relay circuits, fixing and change permission are disabled while the
                    // relay flag is off; non-relay output circuits are always enabled here.
                    disabled = relayCircuit != null && !relayCircuit.Relay;
                }
                else if (e.RowIndex == RowIndex_SignalSettingChangeEnabled)
                {
                    changed = circuit.SignalSettingChangeEnabled_Param.IsChanged;
                    disabled = relayCircuit != null && !relayCircuit.Relay;
                }
                else if (e.RowIndex >= RowCount_Header)
                {
                    // Input rows start at matrix row 3, so row 3 is input 0.
                    int imosIndex = e.RowIndex - RowCount_Header;
                    if (imosIndex < matrix.Count)
                    {
                        CzgMatrixRow2 r = matrix[imosIndex];
                        CzgOutputBlockMatrixRowValues l = r.GetBlockMatrixValues(block);

                        if (l != null)
                        {
                            // SelectedGroupIndex is -1 when groups are not displayed; that value
                            // is passed as is to the matrix values.
                            changed = r.GetBlockMatrixValues(block).BitValueChanged(circuitIndex, SelectedGroupIndex);
                            // False when the bit differs between setting groups; this selects the
                            // individual-parameter colours below.
                            isEqualSettings = r.GetBlockMatrixValues(block).BitValueIsAllEquals(circuitIndex);

                            // The cell is disabled when the circuit forbids changing signal
                            // assignment. Outside versions covered by Is4511Or5003, the diagnostic
                            // LEDs input row is disabled too. That row index is -1 when the input
                            // is absent, so no row matches.
                            disabled = !circuit.SignalSettingChangeEnabled || (!CZGConfig.Is4511Or5003 && e.RowIndex == GetImosDiagnosticLEDsInDGIndex());
                        }
                    }
                }
            }

            // In the ARM modes only the active setting group can be edited; the other groups are
            // shown as disabled. The click handler applies the same rule.
            if (NeedDisplayMatrixesForGroups && (IsInArmOrArmLAPNU || IsArmUpask) &&
                SelectedGroupIndex != CZGConfig.SettingSuiteList.ActiveSettingsIndex)
                disabled = true;

            // Example: a changed bit that differs between groups gets ChangedIndParamColor; an
            // unchanged, equal, disabled bit gets DisabledMatrixCellColor.
            if (changed)
                e.CellStyle.BackColor = isEqualSettings ? ChangedMatrixCellColor : Settings.Default.ChangedIndParamColor;
            else
            {
                if (!isEqualSettings)
                {
                    e.CellStyle.BackColor = Settings.Default.IndividualParamColor;
                }
                else
                    if (disabled)
                    e.CellStyle.BackColor = DisabledMatrixCellColor;
                else
                    e.CellStyle.BackColor = dataGridViewMatrix.DataGridView.DefaultCellStyle.BackColor;
            }

        }

        /// <summary>
        /// Draws a check mark for every set flag. Which value is shown depends on the row: relay
        /// flag, fixing flag, change permission, or the input bit in the selected group.
        /// </summary>
        private void dataGridViewMatrix_MatrixCellContentPainting(object sender, MatrixCellContentPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 || CurrentOutputBlock == null)
                return;

            int circuitIndex = e.ColumnIndex;
            if (circuitIndex >= CurrentOutputBlock.Circuits.Count)
                return;

            //Тип ячейки определяем по типу схемы, а не комбобокса
            var circuit = CurrentOutputBlock.Circuits[circuitIndex] as CzgDigitalOutputBlockCircuit;
            if (circuit == null)
                return;
            if (e.RowIndex == RowIndex_BlockCircuitRelay)
            {
                var rc = circuit as CzgRelayBlockCircuit;
                // Only relay circuits can show a mark in the relay row.
                if (rc != null && rc.Relay)
                    DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }
            else if (e.RowIndex == RowIndex_BlockCircuitSignalFixing)
            {
                if (circuit.SignalFixing)
                    DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }
            else if (e.RowIndex == RowIndex_SignalSettingChangeEnabled)
            {
                if (circuit.SignalSettingChangeEnabled)
                    DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }
            else if (e.RowIndex >= RowCount_Header)
            {
                int imosIndex = e.RowIndex - RowCount_Header;
                if (imosIndex < CZGConfig.Matrix.Count)
                {
                    var values = CZGConfig.Matrix[imosIndex].GetBlockMatrixValues(CurrentOutputBlock);
                    // A null value set means the input has no values for this block and the cell
                    // stays empty.
                    if (values != null && values[SelectedGroupIndex, circuitIndex])
                        DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
                }
            }
        }

        private void dataGridViewMatrix_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            // The same read-only rule as in formatting: in the ARM modes, clicks on a non-active
            // group are ignored.
            if ((NeedDisplayMatrixesForGroups && (IsInArmOrArmLAPNU || IsArmUpask) && SelectedGroupIndex != CZGConfig.SettingSuiteList.ActiveSettingsIndex))
                return;

            // Clicks during a view update are ignored because rows and columns may be mid-rebuild.
            if (IsUpdating)
                return;

            if (CurrentOutputBlock == CZGConfig.BlockList.WaveFaultBlock?.OutputBlock)
                return;

            if (e.ColumnIndex >= 0)
            {

                var block = CurrentOutputBlock;
                if (block == null)
                    return;

                var circuitIndex = e.ColumnIndex;
                // Column indices map directly to circuit indices.
                var circuit = block.Circuits[circuitIndex] as CzgDigitalOutputBlockCircuit;
                if (circuit == null)
                    return;

                var matrixGrid = (DataGridViewMatrix)sender;

                var relayCircuit = circuit as CzgRelayBlockCircuit;
                CzgMatrix2 matrix = CZGConfig.Matrix;
                // Non-relay circuits can always toggle fixing (null ?? true); relay circuits only
                // while their relay flag is on, matching the disabled colour.
                if (e.RowIndex == RowIndex_BlockCircuitSignalFixing && (relayCircuit?.Relay ?? true))
                {
                    // The toggle runs inside ExecuteCommand under the output-matrix editing title,
                    // and the cell is invalidated in the same action.
                    ExecuteCommand(Resources.OutputMatrixEditing, () =>
                    {
                        circuit.SignalFixing = !circuit.SignalFixing;
                        matrixGrid.InvalidateMatrixCell(e.ColumnIndex, e.RowIndex);
                    });
                }
                else if (e.RowIndex == RowIndex_SignalSettingChangeEnabled)
                {
                    if (relayCircuit == null || relayCircuit.Relay)
                    {
                        ExecuteCommand(Resources.OutputMatrixEditing, () =>
                        {
                            circuit.SignalSettingChangeEnabled = !circuit.SignalSettingChangeEnabled;
                            // Change permission affects whether every input cell of the column is
                            // enabled, so the whole column is repainted.
                            dataGridViewMatrix.InvalidateMatrixColumn(e.ColumnIndex);
                        });
                    }
                }
                else if (e.RowIndex >= RowCount_Header)
                {
                    int imosIndex = e.RowIndex - RowCount_Header;
                    CzgMatrixRow2 czgMatrixRow = matrix[imosIndex];

                    // The same condition that renders the cell enabled in formatting, so only
                    // cells shown as enabled can be toggled.
                    if (circuit.SignalSettingChangeEnabled && (CZGConfig.Is4511Or5003 || e.RowIndex != GetImosDiagnosticLEDsInDGIndex()))
                    {
                        ExecuteCommand(Resources.OutputMatrixEditing, () =>
                        {
                            // Reads and writes the same group slot, so only the selected setting
                            // group's bit flips.
                            bool value = !czgMatrixRow.GetBlockMatrixValues(block)[SelectedGroupIndex, circuitIndex];
                            czgMatrixRow.GetBlockMatrixValues(block)[SelectedGroupIndex , circuitIndex] = value;
                            matrixGrid.InvalidateMatrixCell(e.ColumnIndex, e.RowIndex);

                            // The tooltip follows the new value, showing the input address when
                            // set and cleared when unset; +1 on both indices reaches the
                            // underlying DataGridView cell.
                            dataGridViewMatrix.DataGridView[e.ColumnIndex + 1, e.RowIndex + 1].ToolTipText =
                                value ? string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", imosIndex + 1,
                                    czgMatrixRow.Imos.FSAddress) : string.Empty;
                        });
                    }
                }

                // A cleared bit may leave the row with no set bits, so the active-rows filter is
                // re-applied.
                EnableDisplayModeActive(modeActive);
            }
        }

        private void dataGridViewMatrix_MatrixHeaderRowDoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the header row, the context menu item and the toolbar button all
            // open the same circuit editor.
            EditBlockCircuits();
        }

        private void editBlockbitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditBlockCircuits();
        }

        private void toolStripButtonEditBlockBits_Click(object sender, EventArgs e)
        {
            EditBlockCircuits();
        }

        /// <summary>
        /// Opens the modal circuit editor for the current block, except for the wave-fault output
        /// block.
        /// </summary>
        private void EditBlockCircuits()
        {
            if (CurrentOutputBlock == null)
                return;

            if (CurrentOutputBlock == CZGConfig.BlockList.WaveFaultBlock?.OutputBlock)
                return;

            // Grid updates are held while the modal dialog runs and released after it closes.
            dataGridViewMatrix.BeginUpdate();

            List<CzgDigitalBlockCircuit> circuits;
            // The editor gets a new list built from the block's circuits, together with the
            // configuration and the command manager.
            circuits = CurrentOutputBlock.Circuits.ToList();

            using (var form = new EditBlockCircuitsForm(circuits, CZGConfig, false) { CommandManager = CzgCommandManager, Font = this.Font }) form.ShowDialog(this);

            dataGridViewMatrix.EndUpdate();
        }

        private void dataGridViewMatrix_MatrixHeaderRowCellFormatting(object sender, MatrixCellFormattingEventArgs e)
        {
            // Skipped during view updates and for blocks without circuits, so header colours are
            // applied only to a stable grid.
            if (CurrentOutputBlock == null || IsUpdating || CurrentOutputBlock.Circuits.IsEmpty())
                return;

            List<CzgDigitalBlockCircuit> circuits;
            circuits = CurrentOutputBlock.Circuits.ToList();

            // A circuit whose name was changed gets a red header; others are black.
            e.CellStyle.ForeColor = circuits[e.ColumnIndex].Name_Param.IsChanged ? Color.Red : Color.Black;
        }
        #endregion

        private void dataGridViewMatrix_Resize(object sender, EventArgs e)
        {
            // Keeps the three header rows frozen after every resize.
            DataGridViewHelper.SetFrozenRowsOnResizeDataGridView(((DataGridViewMatrix)sender).DataGridView, 3);
        }

        #endregion

        /// <summary>
        /// Returns grid row indices (input index + 3) of inputs having at least one set bit in any
        /// circuit of the current block. Example: bits set only for inputs 0 and 2 give [3, 5].
        /// </summary>
        private List<Int32> GetActiveRowIndexList()
        {
            CzgDigitalBlock block = CurrentOutputBlock;
            List<Int32> rowIndexList = new List<Int32>();

            for (int imosIndex = 0;
                imosIndex < dataGridViewMatrix.MatrixRowsCount - CountFrozenRows &&
                imosIndex < CZGConfig.Matrix.Count;
                imosIndex++)
            {
                // Only circuits that have a grid column are checked.
                for (int circuitIndex = 0;
                    circuitIndex < dataGridViewMatrix.MatrixColumnsCount;
                    circuitIndex++)
                {
                    CzgMatrixRow2 czgMatrixRow = CZGConfig.Matrix[imosIndex];

                    
                    var cm = czgMatrixRow.GetBlockMatrixValues(block);
                    bool activeRow = false;
                    // An input with no values for the block never becomes active.
                    if (cm == null)
                        continue;
                    // With per-group matrices a bit set in any setting group makes the row active.
                    if (NeedDisplayMatrixesForGroups)
                    {
                        for (int i = 0; i < CZGConfig.SettingSuiteList.Count;i++)
                        {
                            if (cm[i, circuitIndex])
                            {
                                activeRow = true;
                                break;
                            }
                        }
                    }
                    else
                        activeRow = cm[circuitIndex];

                    if (activeRow)
                    {
                        rowIndexList.Add(imosIndex + CountFrozenRows);
                        // The first set bit is enough, so each row is added once.
                        break;
                    }
                }
            }
            return rowIndexList;
        }

        private void tabControlSelectGroup_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Both tab controls are owner-drawn and share one drawing routine.
            Common.Common.DrawTabItem(sender, e, tabControlSelectGroup);
        }

        private void tabCntrlBlocks_DrawItem(object sender, DrawItemEventArgs e)
            => Common.Common.DrawTabItem(sender, e, tabCntrlBlocks);


        /// <summary>
        /// With flag false every input row is shown; with it true only rows from
        /// GetActiveRowIndexList. CP-signal rows hidden by IsImosRowHidden stay hidden in both
        /// cases.
        /// </summary>
        private void EnableDisplayModeActive(bool flag)
        {
            List<Int32> rowIndexList = GetActiveRowIndexList();

            // Starts at 3, the first input row, so the header rows are never hidden here.
            for (int i = 3; i < dataGridViewMatrix.MatrixRowsCount; i++)
                dataGridViewMatrix.GetMatrixRow(i).Visible = (!flag || rowIndexList.Any(index => i == index)) && !IsImosRowHidden(i);
        }

        /// <summary>
        /// In this configuration version rows of inputs flagged as CP signals are not shown.
        /// </summary>
        private bool IsImosRowHidden(int rowIndex)
        {
            // Converts the matrix row to an input index; header rows give a negative value and are
            // never hidden.
            int imosIndex = rowIndex - RowCount_Header;
            return CZGConfig.Is4511Not5000 && imosIndex >= 0 && imosIndex < CZGConfig.Matrix.Count &&
                   CZGConfig.Matrix[imosIndex].Imos.IsCPSignal;
        }

        private void toolStripButtonModeActive_Click(object sender, EventArgs e)
        {
            // Toggles the filter, applies it at once and mirrors the state in the button's checked
            // look.
            modeActive = !modeActive;
            EnableDisplayModeActive(modeActive);
            toolStripButtonModeActive.Checked = modeActive;
        }

        private int GetImosDiagnosticLEDsInDGIndex()
        {
            var imosDiagnosticLEDs = CZGConfig.Matrix.GetImosDiagnosticLEDs();
            // -1 when there is no diagnostic LEDs input, which matches no grid row, so no row is
            // disabled on that account.
            return imosDiagnosticLEDs != null ? RowCount_Header + imosDiagnosticLEDs.Index : -1;
        }

        private void tabControlSelectGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Formatting and painting read SelectedGroupIndex, so a full repaint shows the newly
            // chosen group.
            dataGridViewMatrix.Refresh();
        }

        /// <summary>
        /// Copies the selected group's bit of the current cell into every setting group.
        /// </summary>
        private void toolStripMenuItemCopySettingToAllGroups_Click(object sender, EventArgs e)
        {
            // Acts only on an input cell; header rows and a missing current cell are ignored.
            if (dataGridViewMatrix.CurrentMatrixColumnIndex >= 0 && dataGridViewMatrix.CurrentMatrixRowIndex >= RowIndex_ImosStart)
            {
                var block = CurrentOutputBlock;
                if (block == null)
                    return;

                var circuitIndex = dataGridViewMatrix.CurrentMatrixColumnIndex;
                var circuit = block.Circuits[circuitIndex] as CzgDigitalOutputBlockCircuit;
                if (circuit == null)
                    return;

                // Row 3 is input 0, as elsewhere.
                var imosIndex = dataGridViewMatrix.CurrentMatrixRowIndex - RowIndex_ImosStart;
                CzgMatrixRow2 czgMatrixRow = CZGConfig.Matrix[imosIndex];

                // Same enable rule as for clicks, so the menu item cannot change a cell that is
                // shown as disabled.
                if (circuit.SignalSettingChangeEnabled && (CZGConfig.Is4511Or5003 || dataGridViewMatrix.CurrentMatrixRowIndex != GetImosDiagnosticLEDsInDGIndex()))
                {
                    ExecuteCommand(Resources.OutputMatrixEditing, () =>
                    {
                        // Example with 3 groups: a set bit in group 1 is written into groups 0, 1
                        // and 2, including the source slot itself.
                        bool value = czgMatrixRow.GetBlockMatrixValues(block)[SelectedGroupIndex, circuitIndex];
                        for (int i = 0; i < CZGConfig.SettingSuiteList.Count; i++)
                            czgMatrixRow.GetBlockMatrixValues(block)[i, circuitIndex] = value;
                    });

                    // Repaints the cell and re-applies the active-rows filter.
                    dataGridViewMatrix.InvalidateMatrixCell(dataGridViewMatrix.CurrentMatrixColumnIndex, dataGridViewMatrix.CurrentMatrixRowIndex);
                    EnableDisplayModeActive(modeActive);
                }
            }
        }

        private void contextMenuMatrix_Opening(object sender, CancelEventArgs e)
        {
            var cms = sender as ContextMenuStrip;
            // The menu opens only over the matrix grid; from any other control it is cancelled.
            if (cms != null && cms.SourceControl.Equals(dataGridViewMatrix))
            {
                // The copy-to-all-groups item appears only in the generator, with per-group
                // matrices, on an input cell; otherwise it is hidden.
                if (IsInGenerator && NeedDisplayMatrixesForGroups && dataGridViewMatrix.CurrentMatrixColumnIndex >= 0 && dataGridViewMatrix.CurrentMatrixRowIndex >= RowIndex_ImosStart)
                {
                    toolStripMenuItemApplyValueToAllGroups.Visible = true;
                    if (CurrentOutputBlock == null)
                    {
                        toolStripMenuItemApplyValueToAllGroups.Enabled = false;
                        return;
                    }
                    var circuitIndex = dataGridViewMatrix.CurrentMatrixColumnIndex;
                    var circuit = CurrentOutputBlock.Circuits[circuitIndex] as CzgDigitalOutputBlockCircuit;
                    if (circuit == null)
                    {
                        toolStripMenuItemApplyValueToAllGroups.Enabled = false;
                        return;
                    }
                    // Enabled under the same rule that lets a click change the cell.
                    toolStripMenuItemApplyValueToAllGroups.Enabled =
                        circuit.SignalSettingChangeEnabled && (CZGConfig.Is4511Or5003 || dataGridViewMatrix.CurrentMatrixRowIndex != GetImosDiagnosticLEDsInDGIndex());
                }
                else
                {
                    toolStripMenuItemApplyValueToAllGroups.Visible = false;
                }
            }
            else e.Cancel = true;
        }

        #region Designer

        private IContainer components = null;

        private DataGridViewMatrix dataGridViewMatrix;
        private TabControl tabCntrlBlocks;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ContextMenuStrip contextMenuMatrix;
        private Panel pnlMatrix;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label1;
        private Label lblNoAnyImos;
        private Label lblNoAnyOutputBlock;
        private ToolStripMenuItem editBlockbitsToolStripMenuItem;
        private ToolStrip toolStripMatrix;
        private ToolStripButton toolStripButtonEditBlockBits;
        private ToolStripButton toolStripButtonModeActive;
        private ToolStripMenuItem toolStripMenuItemApplyValueToAllGroups;
        private TabControl tabControlSelectGroup;

        /// <summary>
        /// Disposes the designer container and its components, then the base view.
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
        /// Builds the controls, lays them out from resources and connects all grid, menu, tab and
        /// toolbar events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(MatrixView2));
            dataGridViewMatrix = new DataGridViewMatrix();
            contextMenuMatrix = new ContextMenuStrip(components);
            editBlockbitsToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItemApplyValueToAllGroups = new ToolStripMenuItem();
            tabCntrlBlocks = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            pnlMatrix = new Panel();
            tabControlSelectGroup = new TabControl();
            toolStripMatrix = new ToolStrip();
            toolStripButtonEditBlockBits = new ToolStripButton();
            toolStripButtonModeActive = new ToolStripButton();
            flowLayoutPanel1 = new FlowLayoutPanel();
            label1 = new Label();
            lblNoAnyImos = new Label();
            lblNoAnyOutputBlock = new Label();
            ((ISupportInitialize)dataGridViewMatrix).BeginInit();
            contextMenuMatrix.SuspendLayout();
            tabCntrlBlocks.SuspendLayout();
            pnlMatrix.SuspendLayout();
            toolStripMatrix.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridViewMatrix
            // 
            dataGridViewMatrix.ContextMenuStrip = contextMenuMatrix;
            resources.ApplyResources(dataGridViewMatrix, "dataGridViewMatrix");
            dataGridViewMatrix.Name = "dataGridViewMatrix";
            dataGridViewMatrix.MatrixCellClick += dataGridViewMatrix_MatrixCellClick;
            dataGridViewMatrix.MatrixHeaderRowDoubleClick += dataGridViewMatrix_MatrixHeaderRowDoubleClick;
            dataGridViewMatrix.MatrixCellContentPainting += dataGridViewMatrix_MatrixCellContentPainting;
            dataGridViewMatrix.MatrixCellFormatting += dataGridViewMatrix_MatrixCellFormatting;
            dataGridViewMatrix.MatrixHeaderRowCellFormatting += dataGridViewMatrix_MatrixHeaderRowCellFormatting;
            dataGridViewMatrix.Resize += dataGridViewMatrix_Resize;
            // 
            // contextMenuMatrix
            // 
            contextMenuMatrix.Items.AddRange(new ToolStripItem[] { editBlockbitsToolStripMenuItem, toolStripMenuItemApplyValueToAllGroups });
            contextMenuMatrix.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuMatrix, "contextMenuMatrix");
            contextMenuMatrix.Opening += contextMenuMatrix_Opening;
            // 
            // editBlockbitsToolStripMenuItem
            // 
            editBlockbitsToolStripMenuItem.Name = "editBlockbitsToolStripMenuItem";
            resources.ApplyResources(editBlockbitsToolStripMenuItem, "editBlockbitsToolStripMenuItem");
            editBlockbitsToolStripMenuItem.Click += editBlockbitsToolStripMenuItem_Click;
            // 
            // toolStripMenuItemApplyValueToAllGroups
            // 
            toolStripMenuItemApplyValueToAllGroups.Name = "toolStripMenuItemApplyValueToAllGroups";
            resources.ApplyResources(toolStripMenuItemApplyValueToAllGroups, "toolStripMenuItemApplyValueToAllGroups");
            toolStripMenuItemApplyValueToAllGroups.Click += toolStripMenuItemCopySettingToAllGroups_Click;
            // 
            // tabCntrlBlocks
            // 
            tabCntrlBlocks.Controls.Add(tabPage1);
            tabCntrlBlocks.Controls.Add(tabPage2);
            resources.ApplyResources(tabCntrlBlocks, "tabCntrlBlocks");
            tabCntrlBlocks.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabCntrlBlocks.Name = "tabCntrlBlocks";
            tabCntrlBlocks.SelectedIndex = 0;
            tabCntrlBlocks.DrawItem += tabCntrlBlocks_DrawItem;
            tabCntrlBlocks.SelectedIndexChanged += tabCntrlBlocks_SelectedIndexChanged;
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
            // pnlMatrix
            // 
            pnlMatrix.Controls.Add(dataGridViewMatrix);
            pnlMatrix.Controls.Add(tabCntrlBlocks);
            pnlMatrix.Controls.Add(tabControlSelectGroup);
            pnlMatrix.Controls.Add(toolStripMatrix);
            resources.ApplyResources(pnlMatrix, "pnlMatrix");
            pnlMatrix.Name = "pnlMatrix";
            // 
            // tabControlSelectGroup
            // 
            resources.ApplyResources(tabControlSelectGroup, "tabControlSelectGroup");
            tabControlSelectGroup.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControlSelectGroup.Name = "tabControlSelectGroup";
            tabControlSelectGroup.SelectedIndex = 0;
            tabControlSelectGroup.DrawItem += tabControlSelectGroup_DrawItem;
            tabControlSelectGroup.SelectedIndexChanged += tabControlSelectGroup_SelectedIndexChanged;
            // 
            // toolStripMatrix
            // 
            toolStripMatrix.Items.AddRange(new ToolStripItem[] { toolStripButtonEditBlockBits, toolStripButtonModeActive });
            resources.ApplyResources(toolStripMatrix, "toolStripMatrix");
            toolStripMatrix.Name = "toolStripMatrix";
            // 
            // toolStripButtonEditBlockBits
            // 
            toolStripButtonEditBlockBits.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonEditBlockBits.Image = Resources.edit_column;
            resources.ApplyResources(toolStripButtonEditBlockBits, "toolStripButtonEditBlockBits");
            toolStripButtonEditBlockBits.Name = "toolStripButtonEditBlockBits";
            toolStripButtonEditBlockBits.Click += toolStripButtonEditBlockBits_Click;
            // 
            // toolStripButtonModeActive
            // 
            toolStripButtonModeActive.BackgroundImage = Resources.Box;
            resources.ApplyResources(toolStripButtonModeActive, "toolStripButtonModeActive");
            toolStripButtonModeActive.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonModeActive.Name = "toolStripButtonModeActive";
            toolStripButtonModeActive.Click += toolStripButtonModeActive_Click;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(label1);
            flowLayoutPanel1.Controls.Add(lblNoAnyImos);
            flowLayoutPanel1.Controls.Add(lblNoAnyOutputBlock);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // lblNoAnyImos
            // 
            resources.ApplyResources(lblNoAnyImos, "lblNoAnyImos");
            lblNoAnyImos.Name = "lblNoAnyImos";
            lblNoAnyImos.TabStop = true;
            // 
            // lblNoAnyOutputBlock
            // 
            resources.ApplyResources(lblNoAnyOutputBlock, "lblNoAnyOutputBlock");
            lblNoAnyOutputBlock.Name = "lblNoAnyOutputBlock";
            // 
            // MatrixView2
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(pnlMatrix);
            Controls.Add(flowLayoutPanel1);
            Name = "MatrixView2";
            ((ISupportInitialize)dataGridViewMatrix).EndInit();
            contextMenuMatrix.ResumeLayout(false);
            tabCntrlBlocks.ResumeLayout(false);
            pnlMatrix.ResumeLayout(false);
            pnlMatrix.PerformLayout();
            toolStripMatrix.ResumeLayout(false);
            toolStripMatrix.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
