/*
 * Hosts an editable grid of cabinet digital outputs for a CZG document and keeps that grid in step
 * with the document. OnInitalizing fetches the output list and the cabinet switch choices.
 * OnUpdatingView and circuit renames rebuild the row and block view models, and RowsAdded and the
 * Block setter fill each row's own circuit list. Adding, inserting, removing and importing each
 * run as a CzgCommand through ExecuteCommand and refresh the view when done. Cell handlers keep
 * the numeric connector cells as non-negative integers shown blank at 0, and the version flags
 * decide which actions, menus and grid are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices;
using Melrevio.CzgServices.CZGImport;
using Melrevio.CzgServices.TransactionService;
using Syrotec.AltFXtension;
using Action = Crad.Windows.Forms.Actions.Action;
using CZGConfig = Melrevio.CZGLib.CZG.CZGConfig;
using CZG2 = Melrevio.CZGLib.CZG2;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
    public partial class DigitalCabinetOutputsView : CzgDocumentViewBase
    {
        #region Constants 
        /// <summary>
        /// These are positions in the grid's Columns collection, fixed by the order in which
        /// InitializeComponent adds the columns. Reordering the columns in the designer changes
        /// which cells the parsing, formatting and validation handlers treat as numeric.
        /// </summary>
        private const int ColumnIndex_ControlSlotInputConnector = 3;
        private const int ColumnIndex_ControlSlotOutputConnector = 4;
        private const int ColumnIndex_OutputContact = 6;
        private const int ColumnIndex_InputContact = 7; 
        #endregion
    
        #region CzgConfig
        /// <summary>
        /// A typed view of the same config object. The cast throws if the document's config is a
        /// CzgConfigBase of another class, and the block list handlers depend on this property.
        /// </summary>
        private CZGConfig _czgConfig { get { return (CZGConfig)CZGConfig; } }
        #endregion

        #region DigitalCabinetOutputList
        /// <summary>
        /// Set in OnInitalizing. The row-building, command and RowsAdded code all index into it, so
        /// none of that code can run before initialization.
        /// </summary>
        protected CzgDigitalCabinetOutputList DigitalCabinetOutputList { get; private set; }
        #endregion

        #region CZGConfig
        /// <summary>
        /// Hides the inherited member and returns the same object as base.CZGConfig, as a read-only
        /// property of this class.
        /// </summary>
        public new CzgConfigBase CZGConfig
        {
            get
            {
                return base.CZGConfig;
            }
        }
        #endregion

        #region Ctor

        public DigitalCabinetOutputsView()
        {
            // The grid and its columns must exist before the bindings below are configured.
            InitializeComponent();

            // The switch column stores the row's CabinetSwitch, matches it against each item's
            // LibCabinetSwitch and shows the item's Title. Its item list is only assigned in
            // OnInitalizing, once the library elements are known.
            clmShkafSwitch.DataPropertyName = GetMemberName.Of((ShkafDigitalOutputViewModel x) => x.CabinetSwitch);
            clmShkafSwitch.DisplayMember = GetMemberName.Of((LibShkafSwitchViewModel x) => x.Title);
            clmShkafSwitch.ValueMember = GetMemberName.Of((LibShkafSwitchViewModel x) => x.LibCabinetSwitch);

            // The block column is given a binding source typed by CzgBlockViewModel, so its value
            // and display members resolve before any data arrives. UpdateShkafDigitalOutputsView
            // later fills that source with real items.
            clmnBlock.DataPropertyName = GetMemberName.Of((ShkafDigitalOutputViewModel x) => x.Block);
            clmnBlock.ValueMember = GetMemberName.Of((CzgBlockViewModel x) => x.Block);
            bindingSrcBlocks.DataSource = typeof(CzgBlockViewModel);
            clmnBlock.DataSource = bindingSrcBlocks;
            clmnBlock.DisplayMember = GetMemberName.Of((CzgBlockViewModel x) => x.Title);

            // The circuit column gets no column-wide list. ReloadBlockCircuits gives each cell its
            // own list, because the circuits on offer depend on that row's block.
            clmnBlockCircuit.DataPropertyName = GetMemberName.Of((ShkafDigitalOutputViewModel x) => x.BlockCircuit);
            clmnBlockCircuit.ValueMember = GetMemberName.Of((CzgOutputBlockCircuitViewModel x) => x.Circuit);
            clmnBlockCircuit.DisplayMember = GetMemberName.Of((CzgOutputBlockCircuitViewModel x) => x.Title);

            clmnNormalShkafOuputConnectorState.DataPropertyName = GetMemberName.Of((ShkafDigitalOutputViewModel x) => x.NormalConnectorState);
            clmnNormalShkafOuputConnectorState.ValueMember = GetMemberName.Of((CzgShkafOutputConnectorStateViewModel x) => x.CabinetOutputConnectorState);
            clmnNormalShkafOuputConnectorState.DisplayMember = GetMemberName.Of((CzgShkafOutputConnectorStateViewModel x) => x.Title);
            // The connector state list is fixed at two items, in the order NormalOpen and then
            // NormalClosed.
            clmnNormalShkafOuputConnectorState.DataSource = new[] { CzgCabinetOutputConnectorState.NormalOpen, CzgCabinetOutputConnectorState.NormalClosed }
                .Select(connectorState => new CzgShkafOutputConnectorStateViewModel(connectorState)).ToList();

            SetControlDoubleBuffered.SetDoubleBufferedValue(dgvShkafDigitalOutputs, true);
        }
        #endregion

        #region OnInitalizing
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // The output list comes from the config's components, and all later refreshes and
            // commands read it through DigitalCabinetOutputList.
            DigitalCabinetOutputList = CZGConfig.GetComponent<CzgDigitalCabinetOutputList>();

            // A leading null gives the switch combo a first "no switch" item, matching
            // CabinetSwitch returning null.
            var shkafSwitchDataSource = new System.Collections.Generic.List<LzgCabinetElement> { null };
            shkafSwitchDataSource.AddRange(CZGConfig.LZGConfig.CabinetElementList);
            clmShkafSwitch.DataSource = shkafSwitchDataSource.Select(lzgShkafEl =>
                new LibShkafSwitchViewModel(lzgShkafEl)
            ).ToList();
        } 
        #endregion

        #region OnUninitalizing

        protected override void OnUninitalizing()
        {
            // Empty sources detach the grid and the block combo from the current config's objects
            // before the base uninitialization runs.
            bindingSourceShkafDigitalOutputs.DataSource = Enumerable.Empty<ShkafDigitalOutputViewModel>();
            bindingSrcBlocks.DataSource = Enumerable.Empty<CzgBlockViewModel>();
            base.OnUninitalizing();
        } 
        #endregion

        // ShkafOutputsView2 wires only the base view's events through these, skipping this form's own.
        protected void BaseOnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();
        }

        protected void BaseOnUnwiringCzgEvents()
        {
            base.OnUnwiringCzgEvents();
        }

        #region OnWiringCzgEvents
        /// <summary>
        /// Subscribes five handlers to the config's block list. OnUnwiringCzgEvents removes the
        /// same five, so any change to one list must be made to the other.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            base.OnWiringCzgEvents();
            CZGConfig czgConfig = (CZGConfig)CZGConfig;
            czgConfig.BlockList.BlockAdded += BlockList_BlockAdded;
            czgConfig.BlockList.BlockRemoved += BlockList_BlockRemoved;
            czgConfig.BlockList.BlockNameChanged += BlockList_BlockNameChanged;
            czgConfig.BlockList.BlockCircuitNameChanged += BlockList_BlockCircuitNameChanged;
            czgConfig.BlockList.BatchChangingComplete += BlockList_BatchChangingComplete;
        } 
        #endregion

        #region OnUnwiringCzgEvents
        protected override void OnUnwiringCzgEvents()
        {
            CZGConfig czgConfig = (CZGConfig)CZGConfig; 
            czgConfig.BlockList.BlockAdded -= BlockList_BlockAdded;
            czgConfig.BlockList.BlockRemoved -= BlockList_BlockRemoved;
            czgConfig.BlockList.BlockNameChanged -= BlockList_BlockNameChanged;
            czgConfig.BlockList.BlockCircuitNameChanged -= BlockList_BlockCircuitNameChanged;
            czgConfig.BlockList.BatchChangingComplete -= BlockList_BatchChangingComplete;
            // Base unwiring runs last, the reverse of the wiring order above.
            base.OnUnwiringCzgEvents();
        } 
        #endregion

        #region BlockList_BlockAdded
        private void BlockList_BlockAdded(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            if (_czgConfig.BlockList.InBatchChanging == true)
                return;
        }
        #endregion

        #region BlockList_BlockRemoved
        private void BlockList_BlockRemoved(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            if (_czgConfig.BlockList.InBatchChanging == true)
                return;
        }
        #endregion

        #region BlockList_BlockNameChanged
        private void BlockList_BlockNameChanged(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            if (_czgConfig.BlockList.InBatchChanging == true)
                return;
        }
        #endregion

        #region BlockList_BlockCircuitNameChanged
        /// <summary>
        /// Circuit names appear in the circuit combo titles, so a rename rebuilds the grid unless
        /// the block list is in the middle of a batch change.
        /// </summary>
        private void BlockList_BlockCircuitNameChanged(object sender, CzgBlockCircuitEventArgs e)
        {
            if (_czgConfig.BlockList.InBatchChanging == true)
                return;
            UpdateShkafDigitalOutputsView();
        }
        #endregion

        #region BlockList_BatchChangingComplete
        private void BlockList_BatchChangingComplete(object sender, CzgEventArgs e)
        {
        }
        #endregion

        #region OnUpdatingView
        /// <summary>
        /// Every view update rebuilds the row models and the block list from the document.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            UpdateShkafDigitalOutputsView();
        } 
        #endregion

        /// <summary>
        /// Fills the circuit combo of the row that shows this output. It relies on the grid row
        /// index being equal to the output's Index in the list.
        /// </summary>
        private void ReloadBlockCircuits(CzgDigitalCabinetOutput digitalCabinetOutput)
        {
            var rowIndex = digitalCabinetOutput.Index;
            var cell = (DataGridViewComboBoxCell)this.dgvShkafDigitalOutputs[clmnBlockCircuit.Index, rowIndex];
            // The block is taken from the stored circuit. An output with no circuit gets an empty
            // list, so its circuit cell offers nothing to pick.
            var block = digitalCabinetOutput.BlockCircuit != null ? digitalCabinetOutput.BlockCircuit.Block : null;
            cell.DataSource = block != null
                                  ?
                                      GetOutputBlockCircuits(block).Select(circuit => new CzgOutputBlockCircuitViewModel(circuit)).
                                      ToList()
                                  : Enumerable.Empty<CzgOutputBlockCircuitViewModel>().ToList();
        }

        /// <summary>
        /// Rebuilds every row model and the block list, then restores the current cell. Rows added
        /// by the rebinding pass through RowsAdded, which reloads each row's circuit list.
        /// </summary>
        private void UpdateShkafDigitalOutputsView()
        {
            // Captured before rebinding, because replacing the data source can move or clear the
            // grid's current cell.
            var oldCurrentCellAddress = this.dgvShkafDigitalOutputs.CurrentCellAddress;

            bindingSourceShkafDigitalOutputs.DataSource = DigitalCabinetOutputList.Select(shkafOutput
                                                                        => new ShkafDigitalOutputViewModel(this, shkafOutput)).ToList();
            // A null block heads the list as the empty choice. For a config of the CZGConfig class
            // every output block passes the filter; for other configs only blocks of the four
            // listed CZG2 classes pass.
            bindingSrcBlocks.DataSource = new ICzgBlock[] { null }.Concat(GetOutputBlocks()).Where( 
                block => CZGConfig is CZGConfig || block is CZG2.Blocks.CzgDigitalOutputsBlock ||
                         block is CZG2.Blocks.CzgDigitalInputsOutputsBlock || block is CZG2.Blocks.CzgSupplyAndControlBlock
                         || block is CZG2.Blocks.CzgSwitchgearControlBlock).Select(block => new CzgBlockViewModel(block)).ToList();

            #region Восстановление позиции CurrentCell после обновления

            // The fallback is wherever the grid placed the current cell after rebinding.
            var currentColumnIndex = this.dgvShkafDigitalOutputs.CurrentCellAddress.X;
            var currentRowIndex = this.dgvShkafDigitalOutputs.CurrentCellAddress.Y;

            // Old coordinates are reused only while they still fit the new grid. For example, an
            // old cell at row 10 when 8 rows remain keeps the old column but uses the grid's new
            // row.
            if (oldCurrentCellAddress.X >= 0 && oldCurrentCellAddress.X < this.dgvShkafDigitalOutputs.ColumnCount)
            {
                currentColumnIndex = oldCurrentCellAddress.X;
            }

            if (oldCurrentCellAddress.Y >= 0 && oldCurrentCellAddress.Y < this.dgvShkafDigitalOutputs.RowCount)
            {
                currentRowIndex = oldCurrentCellAddress.Y;
            }

            // A value of -1 on either axis means the grid has no current cell, for instance when
            // there are no rows, so nothing is set.
            if (currentColumnIndex != -1 && currentRowIndex != -1)
                this.dgvShkafDigitalOutputs.CurrentCell = this.dgvShkafDigitalOutputs[currentColumnIndex, currentRowIndex]; 
            #endregion
        }

        /// <summary>
        /// Lets derived views show or hide the three block-slot columns together.
        /// </summary>
        protected void ShowBlockSlotColumns()
        {
            clmnBlockSlotInputConnector.Visible = clmnBlockSlotOutputConnector.Visible = clmnBlockSlotName.Visible = true;
        }

        protected void HideBlockSlotColumns()
        {
            clmnBlockSlotInputConnector.Visible = clmnBlockSlotOutputConnector.Visible = clmnBlockSlotName.Visible = false;
        }

        /// <summary>
        /// The base choice of blocks offered in the block column is every block that has at least
        /// one circuit of Output type. The method is virtual, so derived views can supply a
        /// different set.
        /// </summary>
        protected virtual System.Collections.Generic.IEnumerable<CZGLib.CZGConceptModel.Blocks.ICzgBlock> GetOutputBlocks()
        {
            return ((CZGConfig)CZGConfig).BlockList.Where(block => block.ContainsCircuitsOfType(CZGLib.LZG.Block8Type.Output)); 
        }

        /// <summary>
        /// Casts the block to CZGBlock, so this base version needs blocks of that class. It keeps
        /// the Output-type circuits in list order and returns them as output circuits.
        /// </summary>
        protected virtual System.Collections.Generic.IEnumerable<ICzgOutputBlockCircuit> GetOutputBlockCircuits(ICzgBlock block)
        {
            return ((CZGBlock)block).Circuits.Where(
                                  circuit => circuit.CircuitType == CZGLib.LZG.Block8Type.Output).Cast<ICzgOutputBlockCircuit>();
        }

        /// <summary>
        /// The options form handed to the import; derived views can supply their own form.
        /// </summary>
        protected virtual ImportOptionsFormBase CreateImportOptionsForm()
        {
            return new ImportShkafInputTableOptionsForm{ AllowImportShkafDigitalOutputs = true};
        }

        private ICzgOutputBlockCircuit GetFirstOutputBlockCircuit(ICzgBlock block)
        {
           // Returns null when the block has no output circuits.
           return GetOutputBlockCircuits(block).FirstOrDefault();
        }

        private void InsertShkafDigitalOutput(int insertIndex)
        {
            string commandCaption = string.Format(CultureInfo.CurrentCulture, Resources.ShkafDigitalOutputsView_InsertShkafDigitalOutput_Добавление_цифрового_выхода_шкафа, "");
            CzgCommand shkafDigitalOutputInsertCommand = new CzgCommand(commandCaption);
            // The new output is created once and captured by the Action, so every run of the
            // Action inserts this same instance at the same index.
            var shkafDigitalOutput = new CzgDigitalCabinetOutput();
            shkafDigitalOutputInsertCommand.Action =
                () => { DigitalCabinetOutputList.Insert(insertIndex, shkafDigitalOutput); };

            shkafDigitalOutputInsertCommand.AfterExecute += (sender, e) => UpdateView();
            ExecuteCommand(shkafDigitalOutputInsertCommand);
        }

        private void RemoveShkafDigitalOutputs(IEnumerable<CzgDigitalCabinetOutput> removingShkafDigitalOutputs)
        {
            string commandCaption = string.Format(CultureInfo.CurrentCulture, Resources.ShkafDigitalOutputsView_RemoveShkafDigitalOutputs_Удаление_цифровых_выходов_шкафа, "");

            CzgCommand shkafDigitalOutputRemoveCommand = new CzgCommand(commandCaption);
            // Materialised immediately, because the incoming sequence reads
            // DigitalCabinetOutputList by row index and those indices shift once items are
            // removed.
            var removingShkafDigitalOutputList = removingShkafDigitalOutputs.ToList();
            shkafDigitalOutputRemoveCommand.Action =
                () =>
                    { DigitalCabinetOutputList.RemoveAll(output => removingShkafDigitalOutputList.Contains(output)); };

            shkafDigitalOutputRemoveCommand.AfterExecute += (sender, e) => { UpdateView(); };

            CzgMemento czgMemento = CZGConfig.GetMemento();
            // Refreshing after both execute and undo keeps the grid matched to the list either
            // way.
            shkafDigitalOutputRemoveCommand.AfterUndo += (sender, e) => { UpdateView(); };
            ExecuteCommand(shkafDigitalOutputRemoveCommand);
        }

        private void ImportShkafDigitalOutputsFromShkafInputsTable()
        {
            string commandCaption = Resources.ShkafDigitalOutputsView_ImportShkafDigitalOutputsFromShkafInputsTable_Импорт_цифровых_выходов_шкафа__клеммников__из_таблицы_входов_шкафа;
            CzgCommand importShkafDigitalOutputsCommand = new CzgCommand(commandCaption);
            importShkafDigitalOutputsCommand.Action = () =>
                    {
                        // The options form lives only for the import call and is disposed when the
                        // call returns.
                        using (var formImportShkafInputTableOptions = CreateImportOptionsForm())
                        {
                            ImportShkafInputsTable(formImportShkafInputTableOptions, CZGConfig);
                        }
                    };

            importShkafDigitalOutputsCommand.AfterExecute += (sender, e) => UpdateView();
            ExecuteCommand(importShkafDigitalOutputsCommand);
        }

        private void dtGrdVwBlockCircuits_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // The header row, index -1, has no data cell to parse.
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == ColumnIndex_ControlSlotInputConnector || e.ColumnIndex == ColumnIndex_ControlSlotOutputConnector)
            {
                // Blank or whitespace input in the two connector columns is stored as 0. Any other
                // text falls through to the grid's default integer parsing.
                if (e.Value == null || e.Value.ToString().Trim().Length == 0)
                {
                    e.Value = 0;
                    e.ParsingApplied = true;
                }
            }
            else if (!(((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewComboBoxColumn))
            {
                // Every other text column stores trimmed text, and null becomes an empty string.
                e.Value = (e.Value ?? string.Empty).ToString().Trim();
                e.ParsingApplied = true;
            }
        }

        private void dtGrdVwBlockCircuits_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == ColumnIndex_ControlSlotInputConnector || e.ColumnIndex == ColumnIndex_ControlSlotOutputConnector)
            {
                // Shows a stored 0 as a blank cell, the reverse of CellParsing, so a cell cleared
                // to blank round-trips through 0. The cast requires the bound value to be an int.
                if ((int)e.Value == 0)
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }
        }

        private void dtGrdVwBlockCircuits_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Checks the four columns named by the constants before the edit is accepted.
            if (e.ColumnIndex == ColumnIndex_ControlSlotInputConnector || e.ColumnIndex == ColumnIndex_ControlSlotOutputConnector ||
                e.ColumnIndex == ColumnIndex_InputContact || e.ColumnIndex == ColumnIndex_OutputContact)
            {
                var errorMessage = string.Empty;
                // Blank text passes. Non-blank text must parse as a non-negative integer in the
                // current culture: "-3" fails the sign test, "2a" fails the parse, and "12"
                // passes.
                if (e.FormattedValue.ToString().Trim().Length > 0)
                {
                    int value;
                    if (!int.TryParse(e.FormattedValue.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out value) || value < 0)
                    {
                        errorMessage = Resources.ShkafDigitalOutputsView_dtGrdVwBlockCircuits_CellValidating_Введенное_значение_имеет_неверный_формат__Введите_целое_неотрицательное_число_;
                    }
                }
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(errorMessage, Resources.ShkafDigitalOutputsView_dtGrdVwBlockCircuits_CellValidating_Клеммники_блоков, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Cancelling keeps the user in the cell until the value is valid.
                    e.Cancel = true;
                }
            }
        }

        #region Команды контекстного меню

        private void Action_BeforeExecute(object sender, CancelEventArgs e)
        {
            // Makes the action rerun its Update handler, so Enabled reflects the current selection
            // and version flags, and cancels execution if the action comes out disabled.
            var action = (Action)sender;
            action.DoUpdate();
            e.Cancel = (action.Enabled == false);
        }

        private void actRemoveShkafDigitalOutput_Update(object sender, EventArgs e)
        {
            var action = (Action)sender;
            // Removal needs at least one selected row and one of the four listed version flags.
            action.Enabled = (dgvShkafDigitalOutputs.SelectedRows.Count > 0) &&
                            (IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion);
        }

        private void actInsertShkafDigitalOutput_Execute(object sender, EventArgs e)
        {
            // Inserts before the current row. With no current cell (-1), the new output goes to
            // the top.
            var rowIndex = dgvShkafDigitalOutputs.CurrentCellAddress.Y;
            if (rowIndex == -1)
                rowIndex = 0;
            InsertShkafDigitalOutput(rowIndex);
        }

        private void actAddShkafDigitalOutput_Execute(object sender, EventArgs e)
        {
            // An index equal to Count appends the new output after the last one.
            InsertShkafDigitalOutput(DigitalCabinetOutputList.Count);
        }

        private void actRemoveShkafDigitalOutput_Execute(object sender, EventArgs e)
        {
            // Maps each selected grid row to the output at the same index in the list.
            RemoveShkafDigitalOutputs(dgvShkafDigitalOutputs.SelectedRows.Cast<DataGridViewRow>()
                                                   .Select(row => DigitalCabinetOutputList[row.Index]));
        }
        #endregion

        #region toolStrpMnuItmImportDataFromShkafInputsTable_Click
        private void toolStrpMnuItmImportDataFromShkafInputsTable_Click(object sender, EventArgs e)
        {
            ImportShkafDigitalOutputsFromShkafInputsTable();
        } 
        #endregion

        #region dtGrdVwShkafDigitalOutputs_RowsAdded
        private void dtGrdVwShkafDigitalOutputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Rows can be added before a config is supplied, and then there is nothing to look up.
            if (CZGConfig == null)
                return;

            // Visits only the newly added rows: RowIndex 2 with RowCount 3 reloads rows 2, 3 and
            // 4.
            for (int index = e.RowIndex; index < e.RowIndex + e.RowCount; index++)
            {
                var shkafDigitalOutput = DigitalCabinetOutputList[index];
                ReloadBlockCircuits(shkafDigitalOutput);
            }
        }
        #endregion

        #region actAddShkafDigitalOutput_Update
        private void actAddShkafDigitalOutput_Update(object sender, EventArgs e)
        {
            var action = (Action) sender;
            // Shared by the add and insert actions, whose availability depends only on the version
            // flags.
            action.Enabled = IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion;
        } 
        #endregion

        protected override  void ApplyUserPermissions()
        {
            // The toolbar and context menu also open under the Pro flag, while the grid and the
            // import item need one of the other four flags. A disabled grid gets the read-only
            // background colour.
            tsAddRemove.Enabled = contextMenuStrip1.Enabled = IsAllGeneratorVersion || IsFullGeneratorVersion || IsProGeneratorVersion ||
                                                              IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion;
            dgvShkafDigitalOutputs.Enabled = toolStrpMnuItmImportDataFromShkafInputsTable.Enabled = IsAllGeneratorVersion ||
                                                                                                      IsFullGeneratorVersion
                                                                                                      || IsFreeRPAIntGeneratorVersion || IsFreeBCIntGeneratorVersion;
            dgvShkafDigitalOutputs.DefaultCellStyle.BackColor = dgvShkafDigitalOutputs.Enabled == false ? Features.ReadOnlyCellBackColor : Color.White;
        }


        private void dtGrdVwShkafDigitalOutputs_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A block value that is missing from the block combo list raises ArgumentException.
            // The cell is then set to null, which matches the list's leading empty item, and the
            // error is cancelled.
            if (e.ColumnIndex == clmnBlock.Index && e.Exception is ArgumentException)
            {
                var dataGridView = (DataGridView) sender;
                dataGridView[e.ColumnIndex, e.RowIndex].Value = null;
                e.Cancel = true;
            }
        }
    }
}
