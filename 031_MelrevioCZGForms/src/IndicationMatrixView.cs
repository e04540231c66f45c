/*
 * Shows and edits the indication block's assignment matrix as a grid. The grid has three header
 * rows (LED colour, signal fixing, permission to change signal assignment) followed by one row per
 * Imos input, and one column per LED of the block part chosen by tab. OnInitalizing subscribes to
 * matrix and block list events, and their handlers request reload or redraw actions from the base
 * view; OnUninitalizing empties the grid and unsubscribes. OnUpdatingView rebuilds the rows first,
 * then the block parts and columns, then the settings-group tabs and the active-rows filter.
 * Formatting, painting and click handlers turn a grid column into a flat circuit index by adding
 * the LED counts of the earlier parts, and most edits go through ExecuteCommand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// CZGConfig, RequestViewUpdateAction, RequestUpdateView, ExecuteCommand, IsUpdating and the
    /// IsIn... mode flags used below are inherited members of CzgDocumentView2.
    /// </summary>
    public class IndicationMatrixView : CzgDocumentView2
    {
        /// <summary>
        /// Grid row r at 3 or above maps to matrix row r - 3; the literal 3 used in several methods
        /// relies on this same layout.
        /// </summary>
        private const int RowIndex_LedColor = 0;
        private const int RowIndex_BlockCircuitSignalFixing = 1;
        private const int RowIndex_SignalSettingChangeEnabled = 2;
        private const int RowIndex_ImosStart = 3;
        private const int RowCount_Header = 3;
        /// <summary>
        /// Passed to the resize helper so the three header rows stay frozen above the scrolled Imos
        /// rows.
        /// </summary>
        private const int CountFrozenRows = 3;

        private const int ColumnIndex_BlockCircuitsStart = 0;

        /// <summary>
        /// Read from application settings once, when the type is first used; the instance colour
        /// properties start from these values and can be changed per view.
        /// </summary>
        private static readonly Color DisabledMatrixCellDefaultColor = Melrevio.CZGForms.Properties.Settings.Default.DisabledDataGridViewCellBackColor;
        private static readonly Color ChangedMatrixCellDefaultColor = Melrevio.CZGForms.Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;

        /// <summary>
        /// Static, so all views share them; they are loaded lazily by the first constructor that
        /// finds them null.
        /// </summary>
        private static Bitmap m_BmpRedLed;
        private static Bitmap m_BmpGreenLed;
        private static Bitmap m_BmpYellowLed;
        /// <summary>
        /// Grid row indexes, already offset by RowIndex_ImosStart, of Imos rows that have at least
        /// one set bit in the current block part; filled by GetActiveRowIndexList and read by
        /// EnableDisplayModeActive.
        /// </summary>
        private List<int> ActiveIndexes;
        /// <summary>
        /// Toggled by the toolbar button; when true only rows listed in ActiveIndexes stay visible.
        /// </summary>
        private bool modeActive = false;
        /// <summary>
        /// Static, so the value computed by the latest OnUpdatingView of any instance is seen by
        /// all instances; it decides whether matrix row 15 or the control-mode key row is the
        /// locked Imos row.
        /// </summary>
        private static bool isOldVersion = false;

        public int SelectedGroupIndex
        {
            get
            {
                // Returns -1 when groups share one matrix, and that -1 is then passed as the group
                // index to the bit indexers. Otherwise it returns the selected tab's position in
                // tabPagesGroups, which is the settings group index because the tabs were created
                // in group order.
                if (!NeedDisplayMatrixesForGroups)
                    return -1;
                return tabControlSelectSettingsGroup.SelectedTab != null ?
                    tabPagesGroups.IndexOf(tabControlSelectSettingsGroup.SelectedTab) : -1;
            }
        }

        public bool NeedDisplayMatrixesForGroups
        {
            // Comparison uses CzgVersion's >= operator against a string; all three conditions must
            // hold for per-group tabs to be shown.
            get { return CZGConfig.CzgVersion >= "4.5.0.7" && CZGConfig.SettingSuiteList.Count > 1 && !CZGConfig.SettingSuiteList.CommonMatrixForAllSettingGroups; }
        }

        private CzgIndicationBlock IndicationBlock
        {
            get;
            set;
        }
        
        private int CurrentIndicationBlockPartIndex
        {
            get { return _currentIndicationBlockPartIndex; }
            set
            {
                // Selecting the tab raises tabCntrlBlocks_SelectedIndexChanged, which writes the
                // backing field directly so this setter is not entered again.
                _currentIndicationBlockPartIndex = value;
                tabCntrlBlocks.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Created once in the constructor so the event handlers can pass the same action object to
        /// RequestViewUpdateAction each time.
        /// </summary>
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_UpdateCurrentIndicationBlockPartView;
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_ReloadIndicationBlock;
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_ReloadMatirxInputs;
        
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

        public List<CzgImos2> ImosList
        {
            // Builds a new list on every access, leaving out entries flagged IsCPSignal, so each
            // read enumerates the matrix Imos list again.
            get { return CZGConfig.Matrix.ImosList.Where(x => !x.IsCPSignal).ToList(); }
        }

        public bool IMOSReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Backing fields for the colour properties, starting from the settings defaults.
        /// </summary>
        private Color m_DisabledMatrixCellColor = DisabledMatrixCellDefaultColor;
        private Color m_ChangedMatrixCellColor = ChangedMatrixCellDefaultColor;

        /// <summary>
        /// Holds Features.MaxGroupsCount generated pages first, then whatever pages the group tab
        /// control held at construction; entry i is the tab for settings group i.
        /// </summary>
        private List<TabPage> tabPagesGroups = new List<TabPage>();
        /// <summary>
        /// Matrix index of the Imos row linked to the first electronic key's circuit, refreshed by
        /// ReloadMatirxInputs; that row is locked while control mode is KeyLay.
        /// </summary>
        private int controlModeIndex = 0;
        /// <summary>
        /// -1 means no part has been chosen yet; ReloadIndicationBlock replaces it with 0 once the
        /// block has at least one part.
        /// </summary>
        private int _currentIndicationBlockPartIndex = -1;

        public IndicationMatrixView()
        {
            InitializeComponent();
			
			// Double buffering on the inner grid reduces flicker from the owner-drawn cell
			// content.
			SetControlDoubleBuffered.SetDoubleBufferedValue(dataGridViewMatrix, true);
            pnlMatrix.Dock = DockStyle.Fill;

            // The actions must exist before any event handler can request them.
            CreateViewUpdateActions();
			
            // Because the bitmaps are static, only the first view to run finds them null, loads
            // them and makes magenta pixels transparent.
            if (m_BmpRedLed == null)
            {
                m_BmpRedLed = Properties.Resources.RedLed;
                m_BmpRedLed.MakeTransparent(Color.Magenta);
            }
			
            if (m_BmpGreenLed == null)
            {
                m_BmpGreenLed = Properties.Resources.GreenLed;
                m_BmpGreenLed.MakeTransparent(Color.Magenta);
            }
            
            if (m_BmpYellowLed == null)
            {
                m_BmpYellowLed = Properties.Resources.YellowLed;
                m_BmpYellowLed.MakeTransparent(Color.Magenta);
            }

            // One tab per possible settings group, named Group1 to GroupN; OnUpdatingView later
            // shows only as many as the configuration has and renames them.
            Enumerable.Range(1, Features.MaxGroupsCount).Each(index => tabPagesGroups.Add(new TabPage
            {
                Name = "tabPageGroup" + index,
                Text = "Group" + index,
                UseVisualStyleBackColor = true
            }));

            foreach (var item in tabControlSelectSettingsGroup.TabPages)
                tabPagesGroups.Add(item as TabPage);

            // The designer's placeholder pages are removed here; ReloadIndicationBlock adds one
            // page per LED column of the real block.
            tabCntrlBlocks.TabPages.Clear();
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();

            // Each handler is removed before it is added, so repeated initialisation never leaves
            // a handler subscribed twice.
            var matrix = CZGConfig.Matrix;
            matrix.OutputBlockAdded -= czgMatrix_OutputBlockAdded;
            matrix.OutputBlockAdded += czgMatrix_OutputBlockAdded;
            matrix.OutputBlockRemoved -= czgMatrix_OutputBlockRemoved;
            matrix.OutputBlockRemoved += czgMatrix_OutputBlockRemoved;
            matrix.RowAdded -= czgMatrix_RowChanged;
            matrix.RowAdded += czgMatrix_RowChanged;
            matrix.RowRemoved -= czgMatrix_RowChanged;
            matrix.RowRemoved += czgMatrix_RowChanged;
            matrix.ImosNameChanged -= czgMatrix_RowChanged;
            matrix.ImosNameChanged += czgMatrix_RowChanged;
            matrix.BatchChangingComplete -= czgMatrix_BatchChangingComplete;
            matrix.BatchChangingComplete += czgMatrix_BatchChangingComplete;

            var blockList = CZGConfig.BlockList;
            blockList.BlockBitNameChanged -= blocksList_BlockBitNameChanged;
            blockList.BlockBitNameChanged += blocksList_BlockBitNameChanged;
            blockList.BatchChangingComplete -= blocksList_BatchChangingComplete;
            blockList.BatchChangingComplete += blocksList_BatchChangingComplete;
            blockList.NameChanged -= blocksList_NameChanged;
            blockList.NameChanged += blocksList_NameChanged;
		}

		protected override void OnUninitalizing()
        {
            // Очищаем содержимое матриц, чтобы при следующей синхронизации
            // матрицы обновились и сделали информацию о блоке снова доступной
            dataGridViewMatrix.MatrixRowsCount = 0;
            dataGridViewMatrix.MatrixColumnsCount = 0;
            // With IndicationBlock null, the formatting and painting handlers return early until
            // the next reload.
            IndicationBlock = null;

            // Unsubscribes the same handlers that OnInitalizing attached, so the configuration
            // objects no longer call into this view.
            var matrix = CZGConfig.Matrix;
            matrix.OutputBlockAdded -= czgMatrix_OutputBlockAdded;
            matrix.OutputBlockRemoved -= czgMatrix_OutputBlockRemoved;
            matrix.RowAdded -= czgMatrix_RowChanged;
            matrix.RowRemoved -= czgMatrix_RowChanged;
            matrix.ImosNameChanged -= czgMatrix_RowChanged;
            matrix.BatchChangingComplete -= czgMatrix_BatchChangingComplete;

            var blockList = CZGConfig.BlockList;
            blockList.BlockBitNameChanged -= blocksList_BlockBitNameChanged;
            blockList.BatchChangingComplete -= blocksList_BatchChangingComplete;
            blockList.NameChanged -= blocksList_NameChanged;

            base.OnUninitalizing();
        }

        /// <summary>
        /// Changes made during a batch are ignored because BatchChangingComplete requests a full
        /// view update afterwards. Only indication blocks trigger a reload of the block tabs and
        /// columns.
        /// </summary>
        void czgMatrix_OutputBlockRemoved(object sender, CzgElementEventArgs<CzgDigitalBlock> e)
        {
            if (((CzgMatrix2)sender).InBatchChanging)
                return;

            if (e.Element.BlockType == LzgBlockType2.Indication)
            {
                RequestViewUpdateAction(_viewUpdateAction_ReloadIndicationBlock);
            }
        }

        void czgMatrix_OutputBlockAdded(object sender, CzgElementEventArgs<CzgDigitalBlock> e)
        {
            // Adding a block needs the same reaction as removing one, so this handler reuses the
            // remove handler.
            czgMatrix_OutputBlockRemoved(sender, e);
        }

        /// <summary>
        /// Row add, row remove and Imos rename all rebuild the row headers, except during a batch.
        /// </summary>
        void czgMatrix_RowChanged(object sender, CzgEventArgs e)
        {
            if (((CzgMatrix2)sender).InBatchChanging)
                return;

            RequestViewUpdateAction(_viewUpdateAction_ReloadMatirxInputs);
        }

        /// <summary>
        /// A finished batch requests the whole OnUpdatingView pass rather than single actions.
        /// </summary>
        void czgMatrix_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            RequestUpdateView();
        }

        /// <summary>
        /// Bit name changes matter only for circuits of the displayed indication block; they
        /// refresh the column headers of the current part.
        /// </summary>
        void blocksList_BlockBitNameChanged(object sender, CzgObjectEventArgs<CzgDigitalBlockCircuit> e)
        {
            if (((CzgBlocksList2)sender).InBatchChanging)
                return;

            CzgDigitalBlock block = e.Element.Owner;
            if (block == IndicationBlock)
            {
                RequestViewUpdateAction(_viewUpdateAction_UpdateCurrentIndicationBlockPartView);
            }
        }

        /// <summary>
        /// Any block rename refreshes the current part view, with no batch check.
        /// </summary>
        void blocksList_NameChanged(object sender, CzgEventArgs e)
        {
            RequestViewUpdateAction(_viewUpdateAction_UpdateCurrentIndicationBlockPartView);
        }

        void blocksList_BatchChangingComplete(object sender, CzgEventArgs e)
        {
            RequestUpdateView();
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            // The grid is shown only when there is at least one Imos row and an indication block;
            // otherwise the labels show which of the two is missing.
            bool czgWithImosListCorrect = ImosList.Any();
            bool indBlockCorrect = CZGConfig.BlockList.IndicationBlock != null;
            if (czgWithImosListCorrect && indBlockCorrect)
            {
                // Rows are reloaded before the block, so UpdateCurrentIndicationBlockPartView,
                // called from ReloadIndicationBlock, sees the new MatrixRowsCount when it sets
                // tooltips.
                ReloadMatirxInputs();
                ReloadIndicationBlock();

                pnlMatrix.Visible = true;
                // Group tabs are rebuilt only when the tab count differs from the settings group
                // count, so tab titles and the active-group suffix are refreshed only then. For
                // example, 3 groups and 0 tabs add tabs 0 to 2 and remove any later ones.
                if (tabControlSelectSettingsGroup.TabPages.Count != CZGConfig.SettingSuiteList.Count)
                    if (NeedDisplayMatrixesForGroups)
                    {
                        for (int i = 0; i < tabPagesGroups.Count; i++)
                        {
                            if (i < CZGConfig.SettingSuiteList.Count)
                            {
                                if (!tabControlSelectSettingsGroup.TabPages.Contains(tabPagesGroups[i])) tabControlSelectSettingsGroup.TabPages.Add(tabPagesGroups[i]);
                                // In the Arm, ArmLAPNU and Upask modes the tab of the active
                                // settings group is selected; cell formatting and clicks lock
                                // every other group in those modes.
                                if ((IsInArmOrArmLAPNU || IsArmUpask) && (i == CZGConfig.SettingSuiteList.ActiveSettingsIndex)) tabControlSelectSettingsGroup.SelectedTab = tabPagesGroups[i];
                                tabPagesGroups[i].Text = CZGConfig.SettingSuiteList[i].Name + (CZGConfig.SettingSuiteList.ActiveSettingsIndex == i ? Melrevio.CZGForms.Properties.Resources.ActiveSettingTitle : String.Empty);
                            }
                            else
                            {
                                if (tabControlSelectSettingsGroup.TabPages.Contains(tabPagesGroups[i])) tabControlSelectSettingsGroup.TabPages.Remove(tabPagesGroups[i]);
                            }
                        }
                        tabControlSelectSettingsGroup.Visible = true;
                    }
                    else
                    {
                        tabControlSelectSettingsGroup.Visible = false;
                    }
                        
                // Reapplies the active-rows filter to the rebuilt rows; ActiveIndexes is computed
                // here only if it is still null.
                EnableDisplayModeActive(modeActive);
            }
            else
            {
                lblNoAnyImos.Visible = !czgWithImosListCorrect;
                lblNoIndicationBlock.Visible = !indBlockCorrect;
                pnlMatrix.Visible = false;
            }

            isOldVersion = CZGConfig.CzgVersion >= "4.1.1.0" && !CZGConfig.Is4511Or5003;
        }

        protected void UpdateCurrentIndicationBlockPartView()
        {
            int partIndex = CurrentIndicationBlockPartIndex;
            if (partIndex != -1 && IndicationBlock != null)
            {
                // The column count equals the LED count of the selected part; for example, parts
                // with 8, 8 and 4 LEDs give 4 columns on the third tab.
                dataGridViewMatrix.MatrixColumnsCount = IndicationBlock.LzgBlock.Columns[CurrentIndicationBlockPartIndex].LedsCount;

                int circuitIndex = 0;
                // Circuit names fill the column headers, numbered from 1 within the part; a null
                // circuit gets an empty name.
                var circuitsOfIndBlockPart = GetIndicationBlockPartCircuits(partIndex).ToList();
                int countCircuitInPart = circuitsOfIndBlockPart.Count();
                foreach (CzgIndicationBlockCircuit circuit in circuitsOfIndBlockPart)
                {
                    dataGridViewMatrix.SetMatrixColumnHeader(circuitIndex,
                        String.Format(CultureInfo.CurrentCulture, "{0}: {1}", circuitIndex + 1, circuit != null ? circuit.Name : String.Empty),
                        countCircuitInPart);

                    // Visits only rows present in both the grid and the matrix; i counts matrix
                    // rows while rowIndex is the matching grid row.
                    for (int i = 0; i < (dataGridViewMatrix.MatrixRowsCount - 3) && i < CZGConfig.Matrix.Count; i++)
                    {
                        int rowIndex = i + 3;
                        var row = CZGConfig.Matrix[i];
                        CzgOutputBlockMatrixRowValues blockMatrixValues = row.GetBlockMatrixValues(IndicationBlock);
						// A tooltip with the Imos FS address is added where the bit is set, in any
						// group when groups are shown separately, or in the flat value.
						bool showCross = false;
						if (blockMatrixValues != null)
						    showCross = (NeedDisplayMatrixesForGroups &&
								Enumerable.Range(0, CZGConfig.SettingSuiteList.Count).ToList().Exists(x => blockMatrixValues[x, circuitIndex]))
								|| blockMatrixValues[circuitIndex];	
						if (showCross)
							dataGridViewMatrix.DataGridView[circuitIndex + 1, rowIndex + 1].ToolTipText = String.Format(CultureInfo.CurrentCulture, "{0}: {1}", i + 1, row.Imos.FSAddress);
                    }

                    circuitIndex++;
                }

                tabCntrlBlocks.Visible = true;
            }
            else
            {
                // Without a selected part or a block, the grid gets no columns and the part tabs
                // are hidden.
                dataGridViewMatrix.MatrixColumnsCount = 0;
                tabCntrlBlocks.Visible = false;
            }
            
            // Forces the owner-drawn cells to repaint with the new layout.
            dataGridViewMatrix.Invalidate();
        }

        protected void ReloadIndicationBlock()
        {
            // Reads the block from the block list on every reload, so a replaced block is picked
            // up.
            IndicationBlock = CZGConfig.BlockList.IndicationBlock;
            
            int partsCount = 0;
            if (IndicationBlock != null)
            {
                partsCount = IndicationBlock.LzgBlock.ColumnsCount;

                // One tab per LED column, titled with the block's column name.
                tabCntrlBlocks.TabPages.Clear();
                foreach (int columnIndex in Enumerable.Range(0, partsCount))
                    tabCntrlBlocks.TabPages.Add(IndicationBlock.GetLedColumnName(columnIndex));
            }

            // A previously selected part index is kept; only the initial -1 is replaced with 0
            // when parts exist.
            if (CurrentIndicationBlockPartIndex == -1 && partsCount > 0)
                CurrentIndicationBlockPartIndex = 0;

            UpdateCurrentIndicationBlockPartView();
        }

        protected void ReloadMatirxInputs()
        {
            // The try/finally makes sure the grid leaves update mode even if setting a header
            // throws.
            dataGridViewMatrix.BeginUpdate();
            try
            {
                // Three header rows plus one per Imos entry; for example, 10 entries give 13
                // matrix rows.
                dataGridViewMatrix.MatrixRowsCount = 3 + ImosList.Count();

                dataGridViewMatrix.SetMatrixRowHeader(0, Melrevio.CZGForms.Properties.Resources.IndicationMatrixView_ReloadMatirxInputs_Цвет_светодиода, "", 0);
                dataGridViewMatrix.SetMatrixRowHeader(1, Melrevio.CZGForms.Properties.Resources.IndicationMatrixView_ReloadMatirxInputs_Фиксация, "", 0);
                dataGridViewMatrix.SetMatrixRowHeader(2, Melrevio.CZGForms.Properties.Resources.IndicationMatrixView_ReloadMatirxInputs_Изменение_назначения_сигналов, "", 0);
                // Row 2 gets a thicker divider and is frozen, marking the end of the header block.
                dataGridViewMatrix.GetMatrixRow(2).DividerHeight = 2;
                dataGridViewMatrix.GetMatrixRow(2).Frozen = true;

                // The change-permission row is shown only in generator mode; otherwise the thick
                // divider moves up to row 1, so the visible header block still ends with it.
                if (IsInGenerator)
                {
                    dataGridViewMatrix.GetMatrixRow(2).Visible = true;
                    dataGridViewMatrix.GetMatrixRow(1).DividerHeight = 0;
                }
                else
                {
                    dataGridViewMatrix.GetMatrixRow(2).Visible = false;
                    dataGridViewMatrix.GetMatrixRow(1).DividerHeight = 2;
                }

                int i = 0;
                // Each header shows the Imos index plus one and its name; the tooltip on the
                // header cell shows its FS address.
                foreach (CzgImos2 imos in ImosList)
                {
                    dataGridViewMatrix.SetMatrixRowHeader(3 + i,
                        String.Format(CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1, imos.Name),
                        "",
                        0);
                    dataGridViewMatrix.DataGridView[0, 3 + i++].ToolTipText = String.Format(CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1, imos.FSAddress);
                }
            }
            finally
            {
                dataGridViewMatrix.EndUpdate();
            }

            // If the key settings, the key list, the first key's circuit or its Imos is null, the
            // null-conditional chain falls back to 0.
            controlModeIndex = CZGConfig.ElectronicKeysSettings?.ElectronicKeyList?.FirstOrDefault()?.Circuit?.GetImos?.Index ?? 0;
        }

        private void CreateViewUpdateActions()
        {
            _viewUpdateAction_UpdateCurrentIndicationBlockPartView = CzgDocumentViewBase.CreateViewUpdateAction(this.UpdateCurrentIndicationBlockPartView);
            _viewUpdateAction_ReloadIndicationBlock = CzgDocumentViewBase.CreateViewUpdateAction(this.ReloadIndicationBlock);
            _viewUpdateAction_ReloadMatirxInputs = CzgDocumentViewBase.CreateViewUpdateAction(this.ReloadMatirxInputs);
        }

        /// <summary>
        /// Circuits are stored flat across all parts, so a part starts at the sum of the LED counts
        /// of the earlier parts. For example, counts 8, 8 and 4 with partIndex 2 give startIndex 16
        /// and endIndex 20, so circuits 16 to 19 are taken. Skip and Take return fewer items if the
        /// block has fewer circuits.
        /// </summary>
        private IEnumerable<CzgIndicationBlockCircuit> GetIndicationBlockPartCircuits(int partIndex)
        {
            int startIndex = 0;
            for (int i = 0; i < partIndex; i++)
            {
                startIndex += IndicationBlock.LzgBlock.Columns[i].LedsCount;
            }
            int endIndex = startIndex + IndicationBlock.LzgBlock.Columns[partIndex].LedsCount;
            return IndicationBlock.Circuits.Skip(startIndex).Take(endIndex - startIndex);
        }

        private void tabCntrlBlocks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the field rather than the property, because the tab is already selected; an
            // empty tab control gives part 0.
            _currentIndicationBlockPartIndex = tabCntrlBlocks.TabPages.Count > 0 
                ? tabCntrlBlocks.SelectedIndex : 0 ;
            UpdateCurrentIndicationBlockPartView();
            // Active rows depend on the part's circuits, so they are recomputed for the new part.
            EnableDisplayModeActive(modeActive, true);
        }

        /// <summary>
        /// Picks the background of one matrix cell in priority order: changed, then bits differing
        /// across groups, then disabled, then the default. For example, a changed cell whose bits
        /// differ across groups gets ChangedIndParamColor.
        /// </summary>
        private void dataGridViewMatrix_MatrixCellFormatting(object sender, MatrixCellFormattingEventArgs e)
        {
            if (IndicationBlock == null)
                return;

            bool isDisabled = false;
            bool isChanged = false;
            bool isAllBitsEquals = true;

            if (e.ColumnIndex >= 0)
            {
                CzgIndicationBlock indBlock = IndicationBlock;
                // The grid column plus the LED counts of the earlier parts gives the flat circuit
                // index; for example, column 2 on the second tab after an 8-LED part is circuit
                // 10.
                int circuitIndex = e.ColumnIndex;
                for (int i = 0; i < CurrentIndicationBlockPartIndex; i++)
                {
                    circuitIndex += indBlock.LzgBlock.Columns[i].LedsCount;
                }
                // Columns beyond the block's circuits are shown as disabled.
                if (circuitIndex < indBlock.Circuits.Count)
                {
                    var indCircuit = indBlock.Circuits[circuitIndex];

                    CzgMatrix2 matrix = CZGConfig.Matrix;
                    if (e.RowIndex == RowIndex_LedColor)
                    {
                        isChanged = indCircuit.LedColor_Param.IsChanged;
                    }
                    else if (e.RowIndex == RowIndex_BlockCircuitSignalFixing)
                    {
                        isChanged = indCircuit.SignalFixing_Param.IsChanged;
                    }
                    else if (e.RowIndex == RowIndex_SignalSettingChangeEnabled)
                    {
                        isChanged = indCircuit.SignalSettingChangeEnabled_Param.IsChanged;
                    }
                    else if (e.RowIndex >= RowIndex_ImosStart)
                    {
                        int imosIndex = e.RowIndex - RowIndex_ImosStart;
                        if (imosIndex < matrix.Count)
                        {
                            CzgMatrixRow2 matrixRow = matrix[imosIndex];
                            CzgOutputBlockMatrixRowValues blockMatrixValues = matrixRow.GetBlockMatrixValues(indBlock);
                            if (blockMatrixValues != null)
                            {
                                // The change state is taken for the selected group, or for -1 when
                                // groups share one matrix.
                                isChanged = blockMatrixValues.BitValueChanged(circuitIndex, SelectedGroupIndex);
                                // Imos cells are greyed when the circuit forbids changing signal
                                // assignment, unless IsAllGeneratorVersion is true.
                                isDisabled = !indCircuit.SignalSettingChangeEnabled && !IsAllGeneratorVersion;
                                isAllBitsEquals = blockMatrixValues.BitValueIsAllEquals(circuitIndex);
                            }
                        }

                        // The locked row is matrix index 15 when isOldVersion is true; otherwise
                        // it is the control-mode key row, while control mode is KeyLay.
                        if ((isOldVersion && imosIndex == 15) || (!isOldVersion && imosIndex == controlModeIndex && CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.KeyLay))
                            isDisabled = true;
                    }
                }
                else
                {
                    isChanged = false;
                    isDisabled = true;
                }
            }

            // In the Arm, ArmLAPNU and Upask modes only the active group is editable, so other
            // groups' cells are greyed; the click handler applies the same rule.
            if (NeedDisplayMatrixesForGroups && (IsInArmOrArmLAPNU || IsArmUpask) && (SelectedGroupIndex != CZGConfig.SettingSuiteList.ActiveSettingsIndex))
                isDisabled = true;
            if (isChanged)
                e.CellStyle.BackColor = isAllBitsEquals ? ChangedMatrixCellColor : Properties.Settings.Default.ChangedIndParamColor;
            else if (!isAllBitsEquals)
                e.CellStyle.BackColor = Properties.Settings.Default.IndividualParamColor;
            else if (isDisabled)
                e.CellStyle.BackColor = DisabledMatrixCellColor;
            else
                e.CellStyle.BackColor = dataGridViewMatrix.DataGridView.DefaultCellStyle.BackColor;
        }

        /// <summary>
        /// Draws only the cell content; the background comes from the formatting handler.
        /// </summary>
        private void dataGridViewMatrix_MatrixCellContentPainting(object sender, MatrixCellContentPaintingEventArgs e)
        {
            CzgIndicationBlock block = IndicationBlock;
            if (block == null || e.ColumnIndex < 0)
                return;

            int circuitIndex = e.ColumnIndex;
            for (int i = 0; i < CurrentIndicationBlockPartIndex; i++)
            {   
                circuitIndex += block.LzgBlock.Columns[i].LedsCount;
            }
            if (circuitIndex >= block.Circuits.Count)
                return;

            // The LED colour row shows the matching bitmap; any colour other than green, red or
            // yellow draws nothing.
            if (e.RowIndex == RowIndex_LedColor)
            {
                CzgIndicationBlockCircuit circuit = block.Circuits[circuitIndex];
                Bitmap imageToDraw = null;
                if (circuit.LedColor == IndicationBlockLedColor.Green)
                {
                    imageToDraw = m_BmpGreenLed;
                }
                else if (circuit.LedColor == IndicationBlockLedColor.Red)
                {
                    imageToDraw = m_BmpRedLed;
                }
                else if (circuit.LedColor == IndicationBlockLedColor.Yellow)
                {
                    imageToDraw = m_BmpYellowLed;
                }
                if (imageToDraw != null)
                    DataGridViewMatrix.DrawImageInCell(e.Graphics, e.CellBounds, imageToDraw);
            }
            else if (e.RowIndex == RowIndex_BlockCircuitSignalFixing)
            {
                CzgIndicationBlockCircuit circuit = block.Circuits[circuitIndex];
                if (circuit.SignalFixing)
                {
                    DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
                }
            }
            else if (e.RowIndex == RowIndex_SignalSettingChangeEnabled)
            {
                CzgIndicationBlockCircuit circuit = block.Circuits[circuitIndex];
                if (circuit.SignalSettingChangeEnabled)
                {
                    DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
                }
            }
            else if (e.RowIndex >= RowIndex_ImosStart)
            {
                // Draws a cross when the bit is set for the selected group; the indexer receives
                // -1 when groups share one matrix.
                int imosIndex = e.RowIndex - RowIndex_ImosStart;
                bool showCross = false;

                if (imosIndex < CZGConfig.Matrix.Count)
                {
                    CzgMatrixRow2 matrixRow = CZGConfig.Matrix[imosIndex];
                    CzgOutputBlockMatrixRowValues blockMatrixValues = matrixRow.GetBlockMatrixValues(block);

                    if (blockMatrixValues != null)
                        showCross = blockMatrixValues[SelectedGroupIndex, circuitIndex];
                }

                if (showCross)
                    DataGridViewMatrix.DrawChecked(e.Graphics, e.CellBounds);
            }
        }

		private void dataGridViewMatrix_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            // Clicks are ignored on non-active groups in the Arm modes and while the view is
            // updating.
            if (NeedDisplayMatrixesForGroups && (IsInArmOrArmLAPNU || IsArmUpask) && (SelectedGroupIndex != CZGConfig.SettingSuiteList.ActiveSettingsIndex))
                return;

            if (IsUpdating)
                return;

            if (e.ColumnIndex >= 0)
            {
                var matrixGrid = (DataGridViewMatrix)sender;

                // Индекс столбца начинается с нуля. Проверить, что он не выходит за границы.
                // Если выходит - значит что-то не в порядке в конфигурации: 
                // сигналов в блоке меньше чем нужно (или даже вообще нет сигналов в блоке).
                CzgIndicationBlock block = IndicationBlock;
                int circuitIndex = e.ColumnIndex;
                for (int i = 0; i < CurrentIndicationBlockPartIndex; i++)
                {
                    circuitIndex += block.LzgBlock.Columns[i].LedsCount;
                }
                if (circuitIndex >= block.Circuits.Count)
                    return;

                var circuit = block.Circuits[circuitIndex];

                var matrix = CZGConfig.Matrix;

                // The colour cycles green to red, red to yellow when yellow is supported
                // (otherwise back to green), and yellow to green. This change is assigned
                // directly, not through ExecuteCommand.
                if (e.RowIndex == RowIndex_LedColor)
                {
                    if (circuit.LedColor == IndicationBlockLedColor.Green)
                    {
                        circuit.LedColor = IndicationBlockLedColor.Red;
                    }
                    else if (circuit.LedColor == IndicationBlockLedColor.Red)
                    {
                        circuit.LedColor = CzgConfigExtension.IsYellowLedColorSupported(CZGConfig)
                            ? IndicationBlockLedColor.Yellow
                            : IndicationBlockLedColor.Green;
                    }
                    else if (circuit.LedColor == IndicationBlockLedColor.Yellow)
                    {
                        circuit.LedColor = IndicationBlockLedColor.Green;
                    }
                    matrixGrid.InvalidateMatrixCell(e.ColumnIndex, e.RowIndex);
                }
                if (e.RowIndex == RowIndex_BlockCircuitSignalFixing)
                {
                    // The toggle runs inside ExecuteCommand under the editing title, so it goes
                    // through the view's command handling.
                    ExecuteCommand(Melrevio.CZGForms.Properties.Resources.IndicationMatrixEditing,
                        (Action)(() =>
                        {
                            circuit.SignalFixing = !circuit.SignalFixing;
                            matrixGrid.InvalidateMatrixCell(e.ColumnIndex, e.RowIndex);
                        }));
                }
                else if (e.RowIndex == RowIndex_SignalSettingChangeEnabled)
                {
                    ExecuteCommand(Melrevio.CZGForms.Properties.Resources.IndicationMatrixEditing,
                        (Action)(() =>
                        {
                            circuit.SignalSettingChangeEnabled = !circuit.SignalSettingChangeEnabled;
                            // The whole column is repainted because this flag decides whether the
                            // circuit's Imos cells are greyed.
                            matrixGrid.InvalidateMatrixColumn(e.ColumnIndex);
                        }));
                }
                else if (e.RowIndex >= RowIndex_ImosStart)
                {
                    int imosIndex = e.RowIndex - RowIndex_ImosStart;
                    CzgMatrixRow2 matrixRow = matrix[imosIndex];

                    // A bit can be toggled when the circuit allows changes, or with
                    // IsAllGeneratorVersion on any part except the last LED column; the locked-row
                    // rule then overrides both.
                    bool enableFlag = circuit.SignalSettingChangeEnabled || (IsAllGeneratorVersion && CurrentIndicationBlockPartIndex != block.LzgBlock.Columns.Count - 1);
                    if ((isOldVersion && imosIndex == 15) || (!isOldVersion && imosIndex == controlModeIndex && CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.KeyLay))
                        enableFlag = false;

                    if (enableFlag)
                    {
                        ExecuteCommand(Melrevio.CZGForms.Properties.Resources.IndicationMatrixEditing,
                            (Action)(() =>
                            {
                                // Flips the bit of the selected group. A newly set bit appends the
                                // row to ActiveIndexes; a cleared bit recomputes the whole list,
                                // because the row may still have other set bits.
                                bool flag = !matrixRow.GetBlockMatrixValues(block)[SelectedGroupIndex, circuitIndex];
                                matrixRow.GetBlockMatrixValues(block)[SelectedGroupIndex, circuitIndex] = flag;

                                if (flag)
                                    ActiveIndexes.Add(e.RowIndex);
                                else
                                    ActiveIndexes = GetActiveRowIndexList();

                                // The tooltip shows the Imos number and FS address while the bit
                                // is set, and is cleared otherwise.
                                dataGridViewMatrix.DataGridView[e.ColumnIndex + 1, e.RowIndex + 1].ToolTipText = flag
                                    ? String.Format(CultureInfo.CurrentCulture, "{0}: {1}", imosIndex + 1, matrixRow.Imos.FSAddress)
                                    : string.Empty;

                                matrixGrid.InvalidateMatrixCell(e.ColumnIndex, e.RowIndex);
                                // Update paints the invalidated cell at once instead of waiting
                                // for the next paint cycle.
                                matrixGrid.Update();
                            }));

                    }
                }
                // Reapplies the filter, so a row with no set bits left disappears at once in
                // active mode.
                EnableDisplayModeActive(modeActive);
            }
        }

        /// <summary>
        /// Wired to the header row double-click, which opens the same circuit editor as the toolbar
        /// and menu.
        /// </summary>
        private void dataGridViewMatrix_MatrixHeaderRowClick(object sender, EventArgs e)
        {
            EditBlockCircuits();
        }

        private void toolStripButtonEditBlockBits_Click(object sender, EventArgs e)
        {
            EditBlockCircuits();
        }

		private void toolStripMenuItemEditBlockBits_Click(object sender, EventArgs e)
        {
            EditBlockCircuits();
        }

        /// <summary>
        /// Opens the circuit editor modally for the current part's circuits, sharing this view's
        /// CzgCommandManager and font; the grid stays in update mode until the dialog closes.
        /// </summary>
        private void EditBlockCircuits()
        {
            dataGridViewMatrix.BeginUpdate();
            using (var frm = new EditBlockCircuitsForm(GetCurrentIndicationBlockCircuits(), CZGConfig, true))
            {
                frm.CommandManager = this.CzgCommandManager;
                frm.Font = this.Font; // Чтобы внутренняя таблица была такого же шрифта как матрицы
                frm.ShowDialog(this);
            }
            dataGridViewMatrix.EndUpdate();
        }

        private void dataGridViewMatrix_MatrixHeaderRowCellFormatting(object sender, MatrixCellFormattingEventArgs e)
        {
            var currentIndBlocksCircuit = GetCurrentIndicationBlockCircuits();
            if (e.ColumnIndex >= currentIndBlocksCircuit.Count)
                return;
                
            // Column headers of circuits with a changed name are drawn in red.
            e.CellStyle.ForeColor = currentIndBlocksCircuit[e.ColumnIndex].Name_Param.IsChanged ? Color.Red : Color.Black;
        }

        private List<CzgDigitalBlockCircuit> GetCurrentIndicationBlockCircuits()
        {
            // Null entries are left out before the circuits are cast to the base circuit type.
            return GetIndicationBlockPartCircuits(CurrentIndicationBlockPartIndex).Where(x => x != null).Select(x => (CzgDigitalBlockCircuit)x).ToList();
        }

        private void dataGridViewMatrix_Resize(object sender, EventArgs e)
        {
            // Re-freezes the three header rows after each resize.
            Utils.DataGridViewHelper.SetFrozenRowsOnResizeDataGridView(((DataGridViewMatrix)sender).DataGridView, CountFrozenRows);
        }

        /// <summary>
        /// Both tab controls are owner-drawn through a common helper.
        /// </summary>
        private void tabControlSelectSettingsGroup_DrawItem(object sender, DrawItemEventArgs e) => Melrevio.Common.Common.DrawTabItem(sender, e, tabControlSelectSettingsGroup);

        private void tabCntrlBlocks_DrawItem(object sender, DrawItemEventArgs e) => Melrevio.Common.Common.DrawTabItem(sender, e, tabCntrlBlocks);
        
        private void tabControlSelectSettingsGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching group changes which bits the cells show and whether they are editable, so
            // the whole grid repaints.
            dataGridViewMatrix.Refresh();
        }

        private void contextMenuStripMatrix_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Для блоков сигнализации отображаем у контекстного меню матрицы опцию "назначить значение всем группам"
            ContextMenuStrip menuStrip = sender as ContextMenuStrip;
            if (menuStrip != null && menuStrip.SourceControl.Equals(dataGridViewMatrix))
            {
                // The apply-to-all-groups item shows only in generator mode, with per-group
                // matrices and an Imos cell selected.
                bool visibleFlag = IsInGenerator && NeedDisplayMatrixesForGroups &&
                    dataGridViewMatrix.CurrentMatrixColumnIndex >= 0 &&
                    dataGridViewMatrix.CurrentMatrixRowIndex >= 3;

                toolStripMenuItemApplyValueToAllGroups.Visible = visibleFlag;
                if (visibleFlag)
                {
                    var block = IndicationBlock;
                    int circuitIndex = dataGridViewMatrix.CurrentMatrixColumnIndex;
                    for (int i = 0; i < CurrentIndicationBlockPartIndex; i++)
                        circuitIndex += block.LzgBlock.Columns[i].LedsCount;

                    if (circuitIndex >= block.Circuits.Count)
                    {
                        toolStripMenuItemApplyValueToAllGroups.Enabled = false;
                    }
                    else
                    {
                        var circuit = block.Circuits[circuitIndex];
                        int imosIndex = dataGridViewMatrix.CurrentMatrixRowIndex - RowIndex_ImosStart;
                        // Enabled under the same permission and locked-row rules as a click,
                        // except that the last-part condition is not applied here.
                        bool enableFlag = circuit.SignalSettingChangeEnabled || IsAllGeneratorVersion;
                        if ((isOldVersion && imosIndex == 15) || (!isOldVersion && imosIndex == controlModeIndex && CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.KeyLay))
                            enableFlag = false;

                        toolStripMenuItemApplyValueToAllGroups.Enabled = enableFlag;
                    }
                }
            }
            else
            {
                // Другие контекстные меню не используются
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies the selected group's bit to every settings group in one command; the value is
        /// read before the command runs.
        /// </summary>
        private void toolStripMenuItemApplyValueToAllGroups_Click(object sender, EventArgs e)
        {
            if (dataGridViewMatrix.CurrentMatrixColumnIndex >= 0 && dataGridViewMatrix.CurrentMatrixRowIndex >= 3)
            {
                var block = IndicationBlock;
                int circuitIndex = dataGridViewMatrix.CurrentMatrixColumnIndex;
                for (int i = 0; i < CurrentIndicationBlockPartIndex; i++)
                    circuitIndex += block.LzgBlock.Columns[i].LedsCount;
                if (circuitIndex >= block.Circuits.Count)
                    return;
                var circuit = block.Circuits[circuitIndex];

                int imosIndex = dataGridViewMatrix.CurrentMatrixRowIndex - RowIndex_ImosStart;
                CzgMatrixRow2 matrixRow = CZGConfig.Matrix[imosIndex];

                bool enableFlag = circuit.SignalSettingChangeEnabled || IsAllGeneratorVersion;
                if ((isOldVersion && imosIndex == 15) || (!isOldVersion && imosIndex == controlModeIndex && CZGConfig.ControlModeSource.ControlMode == CzgControlSourceMode.KeyLay))
                    enableFlag = false;

                if (enableFlag)
                {
                    bool value = matrixRow.GetBlockMatrixValues(block)[SelectedGroupIndex, circuitIndex];

                    ExecuteCommand(Melrevio.CZGForms.Properties.Resources.IndicationMatrixEditing,
                        (Action)(() =>
                        {
                            for (int groupIndex = 0; groupIndex < CZGConfig.SettingSuiteList.Count; groupIndex++)
                                matrixRow.GetBlockMatrixValues(block)[groupIndex, circuitIndex] = value;

                            dataGridViewMatrix.InvalidateMatrixCell(dataGridViewMatrix.CurrentMatrixColumnIndex, dataGridViewMatrix.CurrentMatrixRowIndex);
                            dataGridViewMatrix.Update();
                        }));
                }
            }
        }

        private void toolStripButtonModeActive_Click(object sender, EventArgs e)
        {
            // Flips the mode and applies it using the cached ActiveIndexes; the button's checked
            // state mirrors the flag.
            modeActive = !modeActive;
            EnableDisplayModeActive(modeActive, false);
            toolStripButtonModeActive.Checked = modeActive;
        }

        /// <summary>
        /// Shows every Imos row when flag is false; otherwise it shows only rows in ActiveIndexes.
        /// updateActive forces a recount, as after switching parts.
        /// </summary>
        private void EnableDisplayModeActive(bool flag, bool updateActive = false)
        {
            if ((ActiveIndexes == null) || updateActive)
                ActiveIndexes = GetActiveRowIndexList();
            for (int index = RowIndex_ImosStart; index < dataGridViewMatrix.MatrixRowsCount; index++)
                dataGridViewMatrix.GetMatrixRow(index).
                    Visible = !flag || ActiveIndexes.Any(row => index == row);
        }

        /// <summary>
        /// For each Imos row, scans the current part's circuits and adds the grid row index at the
        /// first set bit, in any group when groups are shown separately, so each row appears at
        /// most once. Bits are looked up by the circuit's own Index.
        /// </summary>
        private List<int> GetActiveRowIndexList()
        {
            var indBlock = IndicationBlock;
            var rowIndexList = new List<int>();
            for (int imosIndex = 0; imosIndex < ImosList.Count; imosIndex++)
            {
                for (int circuitIndex = 0; circuitIndex < GetCurrentIndicationBlockCircuits().Count; circuitIndex++)
                {
                    CzgMatrixRow2 matrixRow = CZGConfig.Matrix[imosIndex];
                    CzgOutputBlockMatrixRowValues blockMatrixValues = matrixRow.GetBlockMatrixValues(indBlock);
                    bool visiblieFlag = false;
                    if (blockMatrixValues == null) continue;
                    if (NeedDisplayMatrixesForGroups)
                    {
                        for (int groupIndex = 0; groupIndex < CZGConfig.SettingSuiteList.Count; groupIndex++)
                        {
                            if (blockMatrixValues[groupIndex, GetCurrentIndicationBlockCircuits()[circuitIndex].Index])
                            {
                                visiblieFlag = true;
                                break;
                            }
                        }
                    }
                    else
                        visiblieFlag = blockMatrixValues[GetCurrentIndicationBlockCircuits()[circuitIndex].Index];

                    if (visiblieFlag)
                    {
                        rowIndexList.Add(imosIndex + RowIndex_ImosStart);
                        break;
                    }
                }
            }
            return rowIndexList;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components, such as the context menu, and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the part tabs, matrix grid, context menu, toolbar and message labels, applies the
        /// localised resources, and wires every event handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndicationMatrixView));
            this.tabCntrlBlocks = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.dataGridViewMatrix = new Melrevio.CZGForms.Controls.DataGridViewMatrix();
            this.contextMenuStripMatrix = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemEditBlockBits = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemApplyValueToAllGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlMatrix = new System.Windows.Forms.Panel();
            this.tabControlSelectSettingsGroup = new System.Windows.Forms.TabControl();
            this.toolStripMatrix = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonEditBlockBits = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonModeActive = new System.Windows.Forms.ToolStripButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblNoAnyImos = new System.Windows.Forms.Label();
            this.lblNoIndicationBlock = new System.Windows.Forms.Label();
            this.tabCntrlBlocks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMatrix)).BeginInit();
            this.contextMenuStripMatrix.SuspendLayout();
            this.pnlMatrix.SuspendLayout();
            this.toolStripMatrix.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCntrlBlocks
            // 
            this.tabCntrlBlocks.Controls.Add(this.tabPage1);
            this.tabCntrlBlocks.Controls.Add(this.tabPage2);
            this.tabCntrlBlocks.Controls.Add(this.tabPage3);
            this.tabCntrlBlocks.Controls.Add(this.tabPage4);
            this.tabCntrlBlocks.Controls.Add(this.tabPage5);
            this.tabCntrlBlocks.Controls.Add(this.tabPage6);
            resources.ApplyResources(this.tabCntrlBlocks, "tabCntrlBlocks");
            this.tabCntrlBlocks.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabCntrlBlocks.Name = "tabCntrlBlocks";
            this.tabCntrlBlocks.SelectedIndex = 0;
            this.tabCntrlBlocks.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabCntrlBlocks_DrawItem);
            this.tabCntrlBlocks.SelectedIndexChanged += new System.EventHandler(this.tabCntrlBlocks_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // dataGridViewMatrix
            // 
            resources.ApplyResources(this.dataGridViewMatrix, "dataGridViewMatrix");
            this.dataGridViewMatrix.ContextMenuStrip = this.contextMenuStripMatrix;
            this.dataGridViewMatrix.Name = "dataGridViewMatrix";
            this.dataGridViewMatrix.MatrixCellClick += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellClickEventArgs>(this.dataGridViewMatrix_MatrixCellClick);
            this.dataGridViewMatrix.MatrixHeaderRowDoubleClick += new System.EventHandler<System.EventArgs>(this.dataGridViewMatrix_MatrixHeaderRowClick);
            this.dataGridViewMatrix.MatrixCellContentPainting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellContentPaintingEventArgs>(this.dataGridViewMatrix_MatrixCellContentPainting);
            this.dataGridViewMatrix.MatrixCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellFormattingEventArgs>(this.dataGridViewMatrix_MatrixCellFormatting);
            this.dataGridViewMatrix.MatrixHeaderRowCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellFormattingEventArgs>(this.dataGridViewMatrix_MatrixHeaderRowCellFormatting);
            this.dataGridViewMatrix.Resize += new System.EventHandler(this.dataGridViewMatrix_Resize);
            // 
            // contextMenuStripMatrix
            // 
            this.contextMenuStripMatrix.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemEditBlockBits,
            this.toolStripMenuItemApplyValueToAllGroups});
            this.contextMenuStripMatrix.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripMatrix, "contextMenuStripMatrix");
            this.contextMenuStripMatrix.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMatrix_Opening);
            // 
            // toolStripMenuItemEditBlockBits
            // 
            this.toolStripMenuItemEditBlockBits.Name = "toolStripMenuItemEditBlockBits";
            resources.ApplyResources(this.toolStripMenuItemEditBlockBits, "toolStripMenuItemEditBlockBits");
            this.toolStripMenuItemEditBlockBits.Click += new System.EventHandler(this.toolStripMenuItemEditBlockBits_Click);
            // 
            // toolStripMenuItemApplyValueToAllGroups
            // 
            this.toolStripMenuItemApplyValueToAllGroups.Name = "toolStripMenuItemApplyValueToAllGroups";
            resources.ApplyResources(this.toolStripMenuItemApplyValueToAllGroups, "toolStripMenuItemApplyValueToAllGroups");
            this.toolStripMenuItemApplyValueToAllGroups.Click += new System.EventHandler(this.toolStripMenuItemApplyValueToAllGroups_Click);
            // 
            // pnlMatrix
            // 
            this.pnlMatrix.Controls.Add(this.dataGridViewMatrix);
            this.pnlMatrix.Controls.Add(this.tabCntrlBlocks);
            this.pnlMatrix.Controls.Add(this.tabControlSelectSettingsGroup);
            this.pnlMatrix.Controls.Add(this.toolStripMatrix);
            resources.ApplyResources(this.pnlMatrix, "pnlMatrix");
            this.pnlMatrix.Name = "pnlMatrix";
            // 
            // tabControlSelectSettingsGroup
            // 
            resources.ApplyResources(this.tabControlSelectSettingsGroup, "tabControlSelectSettingsGroup");
            this.tabControlSelectSettingsGroup.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlSelectSettingsGroup.Name = "tabControlSelectSettingsGroup";
            this.tabControlSelectSettingsGroup.SelectedIndex = 0;
            this.tabControlSelectSettingsGroup.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlSelectSettingsGroup_DrawItem);
            this.tabControlSelectSettingsGroup.SelectedIndexChanged += new System.EventHandler(this.tabControlSelectSettingsGroup_SelectedIndexChanged);
            // 
            // toolStripMatrix
            // 
            this.toolStripMatrix.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonEditBlockBits,
            this.toolStripButtonModeActive});
            resources.ApplyResources(this.toolStripMatrix, "toolStripMatrix");
            this.toolStripMatrix.Name = "toolStripMatrix";
            // 
            // toolStripButtonEditBlockBits
            // 
            this.toolStripButtonEditBlockBits.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEditBlockBits.Image = Melrevio.CZGForms.Properties.Resources.edit_column;
            resources.ApplyResources(this.toolStripButtonEditBlockBits, "toolStripButtonEditBlockBits");
            this.toolStripButtonEditBlockBits.Name = "toolStripButtonEditBlockBits";
            this.toolStripButtonEditBlockBits.Click += new System.EventHandler(this.toolStripButtonEditBlockBits_Click);
            // 
            // toolStripButtonModeActive
            // 
            this.toolStripButtonModeActive.BackgroundImage = Melrevio.CZGForms.Properties.Resources.Box;
            resources.ApplyResources(this.toolStripButtonModeActive, "toolStripButtonModeActive");
            this.toolStripButtonModeActive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonModeActive.Name = "toolStripButtonModeActive";
            this.toolStripButtonModeActive.Click += new System.EventHandler(this.toolStripButtonModeActive_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.lblNoAnyImos);
            this.flowLayoutPanel1.Controls.Add(this.lblNoIndicationBlock);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblNoAnyImos
            // 
            resources.ApplyResources(this.lblNoAnyImos, "lblNoAnyImos");
            this.lblNoAnyImos.Name = "lblNoAnyImos";
            this.lblNoAnyImos.TabStop = true;
            // 
            // lblNoIndicationBlock
            // 
            resources.ApplyResources(this.lblNoIndicationBlock, "lblNoIndicationBlock");
            this.lblNoIndicationBlock.Name = "lblNoIndicationBlock";
            // 
            // IndicationMatrixView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlMatrix);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "IndicationMatrixView";
            this.tabCntrlBlocks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMatrix)).EndInit();
            this.contextMenuStripMatrix.ResumeLayout(false);
            this.pnlMatrix.ResumeLayout(false);
            this.pnlMatrix.PerformLayout();
            this.toolStripMatrix.ResumeLayout(false);
            this.toolStripMatrix.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The six tabPage fields below are the placeholder pages that the constructor removes from
        /// tabCntrlBlocks.
        /// </summary>
        private System.Windows.Forms.TabControl tabCntrlBlocks;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private Melrevio.CZGForms.Controls.DataGridViewMatrix dataGridViewMatrix;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMatrix;
        private System.Windows.Forms.Panel pnlMatrix;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shown by OnUpdatingView when ImosList is empty.
        /// </summary>
        private System.Windows.Forms.Label lblNoAnyImos;
        /// <summary>
        /// Shown by OnUpdatingView when the block list has no indication block.
        /// </summary>
        private System.Windows.Forms.Label lblNoIndicationBlock;
        private System.Windows.Forms.ToolStrip toolStripMatrix;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditBlockBits;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEditBlockBits;
        /// <summary>
        /// Holds one tab per settings group, taken from tabPagesGroups; hidden when groups share
        /// one matrix.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlSelectSettingsGroup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemApplyValueToAllGroups;
        private System.Windows.Forms.ToolStripButton toolStripButtonModeActive;
    }
}
