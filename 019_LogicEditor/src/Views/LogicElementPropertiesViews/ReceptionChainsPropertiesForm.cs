/*
 * Edits one ReceptionChain in a dialog. The ReceptionChain setter copies the chain's name, word,
 * output count and element type into the controls, and fills the grid with one row per
 * BlockConnector, keeping the connector in the row's Tag. While the dialog is open, the grid, the
 * count spinner and the type combo keep each other in step through event handlers. InitData,
 * InEvent and StaticChange guard these handlers so that changes made by code do not cascade.
 * Nothing reaches the chain until buttonOK_Click: it updates or adds outputs row by row, then
 * removes the connectors queued in DeletedConnectors, then relocates the connectors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public partial class ReceptionChainsPropertiesForm : BaseElementLabelsPropertiesForm
    {
        #region Fields

        /// <summary>
        /// The chain being edited. It is assigned only through the ReceptionChain property, and
        /// buttonOK_Click writes every change back into it.
        /// </summary>
        private ReceptionChain _receptionChain;
        /// <summary>
        /// True only while the ReceptionChain setter fills the controls. RowsAdded, the count
        /// spinner's ValueChanged and the combo's SelectedIndexChanged all return early while it is
        /// set, so loading existing outputs does not renumber bits, resize the grid or regenerate
        /// labels.
        /// </summary>
        private bool InitData;
        /// <summary>
        /// The combo lists these titles in enumeration order, and the code maps back to a type by
        /// position (IndexOf on load, Titles.ToList() on save). Several handlers compare
        /// SelectedIndex with literal positions: 0 is Reception, 1 MatrixOutput, 2 ProtectInOut, 10
        /// FlexMatrixOutput and 11 AccessMatrixOutput. Inserting or reordering entries shifts those
        /// positions. Some types share a title string, so the combo can show the same text twice.
        /// SwitchKeys has no entry.
        /// </summary>
        private static readonly Dictionary<ReceptionChainElementType, string> Titles = new Dictionary<ReceptionChainElementType, string>
            {
                {ReceptionChainElementType.Reception,Resources.ReceptionChainsPropertiesForm_Titles_DiscreteInputs},
                {ReceptionChainElementType.MatrixOutput,Resources.ReceptionChainsPropertiesForm_Titles_Выходы_матрицы},
                {ReceptionChainElementType.ProtectInOut,Resources.ReceptionChainsPropertiesForm_Titles_Ввод_вывод_ио},
                {ReceptionChainElementType.UserBuffer,Resources.ReceptionChainsPropertiesForm_Titles_Пользовательский_буфер},
                {ReceptionChainElementType.MeasSOutputsMatrix,Resources.ReceptionChainsPropertiesForm_Titles_Выходы_измерительных_органов},
                {ReceptionChainElementType.ServiceSignals,Resources.ReceptionChainsPropertiesForm_Titles_Служебные_сигналы},
                {ReceptionChainElementType.KeyboardEvents,Resources.ReceptionChainsPropertiesForm_Titles_События_клавиатуры},
                {ReceptionChainElementType.MnemoSwitchesControl,Resources.ReceptionChainsPropertiesForm_Titles_Выключатели_мнемосхемы},
                {ReceptionChainElementType.ResourceOfSwitches,Resources.ReceptionChainsPropertiesForm_Titles_Ресурс_выключателей},
                {ReceptionChainElementType.CalculationResultBuffer,Resources.ReceptionChainsPropertiesForm_Titles_Буфер_готовности_виртуальных_блоков},
                {ReceptionChainElementType.FlexMatrixOutput,Resources.ReceptionChainsPropertiesForm_Titles_Выходы_матрицы_гибкой_логики},
                {ReceptionChainElementType.AccessMatrixOutput,Resources.ReceptionChainsPropertiesForm_Titles_Выходы_матрицы_доступа},
                {ReceptionChainElementType.ВычисляемыеВеличины,Resources.ReceptionChainsPropertiesForm_Titles_Буфер_вычисляемых_величин},
                {ReceptionChainElementType.SmvInputProperties,Resources.ReceptionChainsPropertiesForm_Titles_Свойства_потоков_блоков_Smv},
                {ReceptionChainElementType.ReceptionChainFP,Resources.ReceptionChainsPropertiesForm_Titles_EventsFP},
                {ReceptionChainElementType.SignalsFromCP,Resources.ReceptionChainsPropertiesForm_Titles_EventsCP},
                {ReceptionChainElementType.ReceptionChainActiveSetting,Resources.ReceptionChainsPropertiesForm_Titles_ActiveSettingGroup},
                {ReceptionChainElementType.ReceptionState,Resources.ReceptionChainsPropertiesForm_Titles_ReceiverState},
                {ReceptionChainElementType.TransmitterReceptionState,Resources.ReceptionChainsPropertiesForm_Titles_TrnsmitterState},
                {ReceptionChainElementType.ReceptionSignals,Resources.ReceptionChainsPropertiesForm_Titles_ReceiverSignals},
                {ReceptionChainElementType.TransmitterReceptionSignals,Resources.ReceptionChainsPropertiesForm_Titles_TransmitterSignals},
                {ReceptionChainElementType.CpuSvInputProperties,Resources.ReceptionChainsPropertiesForm_Titles_PropertiesSVBuffer},
                {ReceptionChainElementType.SwitchControls,Resources.ReceptionChainsPropertiesForm_Titles_SwitchControls},
                {ReceptionChainElementType.D2ReceptionSignals,Resources.ReceptionChainsPropertiesForm_Titles_DigitalReceptionSignals},
                {ReceptionChainElementType.D2TransmissionSignals, Resources.ReceptionChainsPropertiesForm_Titles_DigitalTransmissionSignals },
                {ReceptionChainElementType.FaultLocationBlock, Melrevio.Common.Properties.Resources.LogicView2_FaultLocation },
                {ReceptionChainElementType.MatrixFlSignals, Resources.ReceptionChainsPropertiesForm_Titles_SlowLogicSignals},
                {ReceptionChainElementType.SignalLcdEckAddress, Resources.ReceptionChainsPropertiesForm_Titles_SignalConsoleAddress },
                {ReceptionChainElementType.SignalLcdEckConsole, Melrevio.Common.Properties.Resources.SignalLcdEckConsole },

                {ReceptionChainElementType.ErrorSignals, Resources.ReceptionChainsPropertiesForm_Titles_ReceiverState},
                {ReceptionChainElementType.ErrorTransmitterSignals,Resources.ReceptionChainsPropertiesForm_Titles_TrnsmitterState},
                {ReceptionChainElementType.ProtectState, Melrevio.Common.Properties.Resources.LogicView2_ProtectState },
                {ReceptionChainElementType.ErrorReceptionSignals,Resources.ReceptionChainsPropertiesForm_Titles_ReceiverSignals},
                {ReceptionChainElementType.ErrorTransmissionSignals,Resources.ReceptionChainsPropertiesForm_Titles_TransmitterSignals},
                {ReceptionChainElementType.ErrorD2TransmissionSignals,Resources.ReceptionChainsPropertiesForm_Titles_DigitalTransmissionSignals},
                {ReceptionChainElementType.ErrorD2ReceptionSignals,Resources.ReceptionChainsPropertiesForm_Titles_DigitalReceptionSignals},
                {ReceptionChainElementType.BlockStateDiagBuffer, Resources.SignalPropertiesForm_BlockStateDiag},
                {ReceptionChainElementType.BlockExtStateBuffer, Resources.SignalPropertiesForm_BlockExtState},
                {ReceptionChainElementType.FaultStateLamp, InputBlockDetectorElement.DefaultName}
            };
        /// <summary>
        /// Set only inside SetOutputCount. It stops numericUpDownOutputCount_ValueChanged from
        /// adding or removing rows when the spinner is merely being brought in line with the grid.
        /// </summary>
        private bool StaticChange;
        /// <summary>
        /// True while numericUpDownOutputCount_ValueChanged adds or removes rows. It blocks
        /// re-entry, and it tells dataGridViewOutputs_RowsAdded that the added row came from code
        /// and sits at e.RowIndex. Otherwise the row is the user's just-committed new-row line,
        /// which sits at e.RowIndex - 1.
        /// </summary>
        private bool InEvent;
        /// <summary>
        /// Position of the read-only row number column. It stays 0 in every layout.
        /// </summary>
        private const int OutputNumberIndex = 0;
        /// <summary>
        /// Not const because the SmvInputProperties layout inserts two columns at index 1 and moves
        /// this index from 1 to 3.
        /// </summary>
        private int OutputBitNumberIndex = 1;
        /// <summary>
        /// Stays 2 even after the Smv insert, where column 2 becomes ChainName. It is read only on
        /// the AccessMatrixOutput and FlexMatrixOutput paths, which never use that layout.
        /// </summary>
        private const int OutputNameIndex = 2;
        /// <summary>
        /// Moves from 3 to 5 in the SmvInputProperties layout, together with OutputBitNumberIndex.
        /// </summary>
        private int OutputLabelIndex = 3;
        /// <summary>
        /// Connectors whose rows were removed, either by the user deleting a row or by lowering the
        /// output count. They are removed from the chain only on OK, after the remaining rows have
        /// been written back. Cancel therefore leaves every connector in place.
        /// </summary>
        private readonly List<BlockConnector> DeletedConnectors = new List<BlockConnector>();
        /// <summary>
        /// Makes the Expert-mode layout shrink in UpdateOperationsEnabled run once. That method
        /// runs from the constructor and again on every ReadOnly assignment, and without this flag
        /// the form would lose the spinner's height each time.
        /// </summary>
        private bool elementsHidden;
        private bool m_ReadOnly;

        #endregion

        #region Constructors

        /// <summary>
        /// The argument 3 goes to the base form's constructor.
        /// </summary>
        public ReceptionChainsPropertiesForm()
            : base(3)
        {
            // Runs first so that every control exists before the combo is filled and the grid is
            // handed on.
            InitializeComponent();
            // Combo items follow Titles order, so an item's position is the key into Titles.
            comboBoxReceptionElementType.Items.AddRange(Titles.Select(x => x.Value).ToArray());
            // Runs while m_ReadOnly is still false, so only the Expert-mode restrictions take
            // effect here.
            UpdateOperationsEnabled();
            // Hands the grid to the base class's DataGridViewOutputs property.
            DataGridViewOutputs = dataGridViewOutputs;
        }
        /// <summary>
        /// Applies ReadOnly and the application's rights mode to the controls. In Expert mode the
        /// name and count are locked, but the grid stays editable unless ReadOnly is set; only
        /// adding and deleting rows is turned off.
        /// </summary>
        private void UpdateOperationsEnabled()
        {
            // Expert mode counts as read-only for the name box and the count spinner, but not for
            // the grid below.
            bool readOnly = ReadOnly || Commons.AppFormMode == FormRightsMode.Expert;
            textBoxName.ReadOnly = readOnly;

            numericUpDownOutputCount.Enabled = !readOnly;

            // Only the explicit ReadOnly flag locks grid cells, so labels stay editable in Expert
            // mode.
            dataGridViewOutputs.ReadOnly = ReadOnly;
            switch (Commons.AppFormMode)
            {
                case FormRightsMode.Expert:
                    dataGridViewOutputs.AllowUserToAddRows = false;
                    dataGridViewOutputs.AllowUserToDeleteRows = false;
                    // The word label and spinner are hidden once. The form shrinks by the
                    // spinner's height, and the group box moves up and grows by the same amount,
                    // so the grid's bottom edge stays put.
                    if (!elementsHidden)
                    {
                        labelWord.Visible = false;
                        Height -= numericUpDownWord.Height;
                        numericUpDownWord.Visible = false;
                        groupBoxOutputs.Top -= numericUpDownWord.Height;
                        groupBoxOutputs.Height += numericUpDownWord.Height;

                        elementsHidden = true;
                    }
                    toolStripMenuItemAutoForm.Enabled = false;
                    // Bit numbers are hidden from Expert users. buttonOK_Click still reads them
                    // back from the hidden column, so they are kept as loaded.
                    dataGridViewOutputs.Columns[OutputBitNumberIndex].Visible = false;
                break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Filling the grid depends on the element type. SmvProperties gets two extra read-only
        /// columns taken from the connector's Tag string array. InOut and switch-key bit numbers are
        /// shown one higher than stored, and the save step subtracts 1 again, e.g. stored bit 0 appears as 1.
        /// </summary>
        public ReceptionChain ReceptionChain
        {
            get { return _receptionChain; }
            set
            {
                _receptionChain = value;
                if (_receptionChain != null)
                {
                    // Suppresses the grid, spinner and combo handlers until the load finishes at
                    // the end of this block.
                    InitData = true;

                    // Row numbers shown in the first column start at 1 and are written back as
                    // each output's number on OK.
                    int outputNumber = 1;

                    // CpuSvInputProperties chains hide the output name column but otherwise keep
                    // the normal layout.
                    if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.CpuSvInputProperties)
                        ColumnOutputName.Visible = false;

                    if (_receptionChain.ReceptionChainElement.Equals(ReceptionChainElementType.SmvInputProperties))
                    {
                        // Smv properties show their own two Tag-based name columns in place of the
                        // output name column.
                        ColumnOutputName.Visible = false;

                        // Inserted at index 1 and then at index 2, giving the order number, Name,
                        // ChainName, bit, output name, label. The two indexes below are then
                        // advanced by 2 to match.
                        dataGridViewOutputs.Columns.Insert(OutputBitNumberIndex,
                            new DataGridViewTextBoxColumn()
                            {
                                AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
                                SortMode = DataGridViewColumnSortMode.Automatic,
                                ReadOnly = true,
                                HeaderText = Resources.ReceptionChainsPropertiesForm_Name,
                                Name = "Name",
                                DefaultCellStyle = ColumnOutputName.DefaultCellStyle
                            });
                        dataGridViewOutputs.Columns.Insert(OutputBitNumberIndex + 1,
                            new DataGridViewTextBoxColumn()
                            {
                                AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet,
                                SortMode = DataGridViewColumnSortMode.Automatic,
                                ReadOnly = true,
                                HeaderText = Resources.ReceptionChainsPropertiesForm_ChainName,
                                Name = "ChainName",
                                DefaultCellStyle = ColumnOutputName.DefaultCellStyle
                            });
                        OutputBitNumberIndex = OutputBitNumberIndex + 2;
                        OutputLabelIndex = OutputLabelIndex + 2;

                        // A non-null Tag is read as a string array with at least two entries:
                        // element 0 feeds Name and element 1 feeds ChainName.
                        foreach (BlockConnector output in _receptionChain.Outputs)
                        {
                            // Six values fill the six columns of this layout. The ProtectInOut
                            // test cannot match inside the Smv branch, so the stored bit number is
                            // shown as is.
                            var rowIndex = dataGridViewOutputs.Rows.Add(outputNumber++,
                                                                        output.Tag != null
                                                                            ? (output.Tag as string[])[0]
                                                                            : string.Empty,
                                                                        output.Tag != null
                                                                            ? (output.Tag as string[])[1]
                                                                            : string.Empty,
                                                                        _receptionChain.ReceptionChainElement ==
                                                                        ReceptionChainElementType.ProtectInOut
                                                                            ? (output.BitNumber + 1)
                                                                            : output.BitNumber, output.InOutName,
                                                                        output.Label);
                            // The Tag ties the row to its existing connector. Rows without a Tag
                            // are treated as new outputs on OK, and deleted rows with a Tag are
                            // queued for removal.
                            dataGridViewOutputs.Rows[rowIndex].Tag = output;
                        }
                    }
                    else if (_receptionChain.ReceptionChainElement.Equals(ReceptionChainElementType.SwitchKeys))
                    {
                        foreach (BlockConnector output in _receptionChain.Outputs)
                        {
                            // In this branch the condition always holds, so each row shows
                            // BitNumber + 1. For example, stored bit 4 is displayed as 5 and saved
                            // back as 4.
                            var rowIndex = dataGridViewOutputs.Rows.Add(outputNumber++,
                                                                        _receptionChain.ReceptionChainElement ==
                                                                        ReceptionChainElementType.SwitchKeys
                                                                            ? (output.BitNumber + 1)
                                                                            : output.BitNumber, output.InOutName, output.Label);
                            dataGridViewOutputs.Rows[rowIndex].Tag = output;
                        }
                    }
                    else
                    {
                        foreach (BlockConnector output in _receptionChain.Outputs)
                        {
                            // Only ProtectInOut chains show bits one higher here; every other type
                            // shows the stored value.
                            var rowIndex = dataGridViewOutputs.Rows.Add(outputNumber++, 
                                _receptionChain.ReceptionChainElement == ReceptionChainElementType.ProtectInOut ? (output.BitNumber + 1) : output.BitNumber, output.InOutName, output.Label);
                            dataGridViewOutputs.Rows[rowIndex].Tag = output;
                        }
                    }

                    // Trims the form so the grid's client area holds close to a whole number of
                    // rows. For example, client height 300, header 23 and row height 22 give 277 %
                    // 22 = 13, minus 2 is 11, and the form shrinks by 11 pixels. A remainder of 0
                    // or 1 makes the value negative, so the form grows slightly instead.
                    const int proporcinal = 2;
                    int clientSizeClean = dataGridViewOutputs.ClientSize.Height;
                    int tableHeight = clientSizeClean - dataGridViewOutputs.ColumnHeadersHeight;

                    int restHeigth = (tableHeight % dataGridViewOutputs.RowTemplate.Height) - proporcinal;

                    Height -= restHeigth;
                    // Column sizing runs only when outputs exist, because Max() over an empty
                    // sequence throws.
                    if (_receptionChain.Outputs.Any())
                    {
                        // Width is first forced to 900, and 900 is also kept as the upper bound
                        // applied at the end.
                        int size = this.Width = 900;
                        int standardSize = size;

                        using (var g = CreateGraphics())
                        {
                            // Sizes the output name column to the widest InOutName plus 2 pixels,
                            // clamped to 100–400. A widest name of 57 px gives 100, and one of 450
                            // px gives 400.
                            ColumnOutputName.Width = (int)Math.Min(Math.Max(
                                _receptionChain.Outputs.Select(item => g.MeasureString(item.InOutName, dataGridViewOutputs.Font).Width).Max() + 2, 100), 400);

                            if (_receptionChain.ReceptionChainElement.Equals(ReceptionChainElementType.SmvInputProperties))
                            {
                                // Both columns exist only after the Smv insert above. Each is
                                // widened to its widest Tag string plus 2, never narrower than its
                                // current width and never wider than 300.
                                if (dataGridViewOutputs.Columns["Name"] != null && dataGridViewOutputs.Columns["ChainName"] != null)
                                {
                                    dataGridViewOutputs.Columns["Name"].Width = (int)Math.Min(
                                        Math.Max(_receptionChain.Outputs.Select(item => g.MeasureString(item.Tag != null ? (item.Tag as string[])[0] : string.Empty, dataGridViewOutputs.Font).Width).Max() + 2, dataGridViewOutputs.Columns["Name"].Width), 300);
                                    dataGridViewOutputs.Columns["ChainName"].Width = (int)Math.Min(
                                        Math.Max(
                                            _receptionChain.Outputs.Select(
                                                item =>
                                                g.MeasureString(item.Tag != null ? (item.Tag as string[])[1] : string.Empty, dataGridViewOutputs.Font).Width).Max() + 2,
                                            dataGridViewOutputs.Columns["ChainName"].Width),300);
                                }
                            }

                            // The label column is sized the same way, clamped to 102–400. The
                            // result is also stored in size and lableSize.
                            int lableSize = size =
                                            (ColumnOutLabel.Width = (int)Math.Min(Math.Max(_receptionChain.Outputs
                                                                                               .Select(
                                                                                                   item =>
                                                                                                   g.MeasureString(
                                                                                                       item.Label,
                                                                                                       dataGridViewOutputs.
                                                                                                           Font).Width)
                                                                                               .Max() + 2, 102), 400));

                            // The difference between the requested label width and the width the
                            // column reports after assignment. The form width is adjusted by it,
                            // but never beyond the 900 kept in standardSize.
                            int deltaSize = lableSize - ColumnOutLabel.Width;

                            Width = (int)Math.Min(Width + deltaSize, standardSize);
                        }
                    }

                    textBoxName.Text = _receptionChain.Name;

                    // Spinners are set while InitData is true, so their ValueChanged handler does
                    // not add or remove rows.
                    numericUpDownWord.Value = _receptionChain.Word;
                    numericUpDownOutputCount.Value = _receptionChain.Outputs.Count;
                    // Matrix and flex matrix chains store Word as an even offset, but the spinner
                    // shows a 1-based block address. Word 6 shows as 6/2 + 1 = 4, and OK turns 4
                    // back into (4 - 1) * 2 = 6.
                    if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.MatrixOutput ||
                        _receptionChain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput)
                        numericUpDownWord.Value = _receptionChain.Word/2 + 1;
                    // For Reception the count spinner holds blocks rather than outputs. Its
                    // ValueChanged handler multiplies the count by 23 rows per block.
                    if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.Reception)
                        numericUpDownOutputCount.Value = _receptionChain.DigitalInputBlocksCount;

                    var titlekeys = Titles.Select(x => x.Key).ToList();
                    // IndexOf returns -1 for types missing from Titles, such as SwitchKeys. That
                    // leaves the combo unselected and the window title unchanged.
                    comboBoxReceptionElementType.SelectedIndex = titlekeys.IndexOf(_receptionChain.ReceptionChainElement);
                    if (comboBoxReceptionElementType.SelectedIndex >= 0)
                        Text = Titles[_receptionChain.ReceptionChainElement];

                    if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.Reception)
                    {
                        labelCount.Text = Resources.LogicSchemeEditor_BlocksCount;
                    }
                    if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.MatrixOutput ||
                        _receptionChain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput)
                        labelWord.Text = Resources.LogicSchemeEditor_BlockAddress;
                    else
                        labelWord.Text = Resources.LogicSchemeEditor_Word;
                    // Only these two types allow editing of output names, and OK writes names back
                    // only for them.
                    if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.AccessMatrixOutput
                        || _receptionChain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput)
                    {
                        ColumnOutputName.ReadOnly = false;
                    }

                    // Handlers respond normally from here on. logicalElement is assigned
                    // afterwards.
                    InitData = false;
                    logicalElement = value;
                }
            }
        }

        /// <summary>
        /// Setting this re-applies UpdateOperationsEnabled, so it can be changed after the form is
        /// built.
        /// </summary>
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                m_ReadOnly = value;
                UpdateOperationsEnabled();
            }
        }

        /// <summary>
        /// Разрешить редактирование пользовательских имен сигналов
        /// </summary>
        public bool AllowUserToChangeOutputLabels
        {
            // Uses the current OutputLabelIndex, so in the Smv layout the answer is correct only
            // once ReceptionChain has been set.
            get { return !dataGridViewOutputs.Columns[OutputLabelIndex].ReadOnly; }
            set
            {
                // When the ReceptionChain setter has made the name column editable, its grey
                // default back colour is cleared so it looks editable. Setting this property
                // before ReceptionChain misses that change.
                if (!ColumnOutputName.ReadOnly)
                    ColumnOutputName.DefaultCellStyle.BackColor = Color.Empty;
                dataGridViewOutputs.Columns[OutputLabelIndex].ReadOnly = !value;
                if (!value)
                {
                    // Turning editing off greys the whole grid's default style; turning it back on
                    // does not restore the colour.
                    dataGridViewOutputs.DefaultCellStyle.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the number, bit and label cells of rows added after loading. The bit is the
        /// previous row's bit plus 1 (0 for the first row), and the label is Commons.IncrementLabel
        /// of the previous label ("0" for the first row).
        /// </summary>
        private void dataGridViewOutputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {

            // Rows loaded from the chain already carry their own values.
            if (!InitData)
            {
                for (int row = e.RowIndex; row < (e.RowIndex + e.RowCount); row++)
                {
                    if (InEvent)
                    {
                        // A row added by code sits at e.RowIndex itself, and its number is
                        // e.RowIndex + 1 because numbering is 1-based.
                        dataGridViewOutputs.Rows[row].Cells[OutputNumberIndex].Value = e.RowIndex + 1;
                        dataGridViewOutputs.Rows[row].Cells[OutputBitNumberIndex].Value = row - 1 >= 0
                                                                                              ? Convert.ToInt32(dataGridViewOutputs.Rows[row - 1].Cells[OutputBitNumberIndex].Value) + 1
                                                                                              : 0;
                        dataGridViewOutputs.Rows[row].Cells[OutputLabelIndex].Value = row - 1 >= 0
                                                                                          ? Commons.IncrementLabel((string) dataGridViewOutputs.Rows[row - 1].Cells[OutputLabelIndex].Value)
                                                                                          : "0";
                    }
                    else
                    {
                        // A user-committed row is the one above the new empty row that the grid
                        // has just appended, so the values go to row - 1, and row - 2 is its
                        // predecessor.
                        dataGridViewOutputs.Rows[row - 1].Cells[OutputNumberIndex].Value = e.RowIndex;
                        dataGridViewOutputs.Rows[row -1].Cells[OutputBitNumberIndex].Value = row - 2 >= 0
                                                                                                 ? 
                                                                                                   Convert.ToInt32(dataGridViewOutputs.Rows[row - 2].Cells[OutputBitNumberIndex].Value) + 1
                                                                                                  : 0;
                        dataGridViewOutputs.Rows[row - 1].Cells[OutputLabelIndex].Value = row - 2 >= 0 ? Commons.IncrementLabel((string) dataGridViewOutputs.Rows[row - 2].Cells[OutputLabelIndex].Value) : "0";
                    }
                }
                // For Reception, bit numbers of all rows are rebuilt from the start so the
                // 23-per-word pattern stays intact after the insertion.
                if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.Reception)
                    AutoFormPrcBitFromIndex(0);
            }
        }

        /// <summary>
        /// The OK button already carries DialogResult.OK. Setting DialogResult to None on a failed
        /// check keeps the dialog open with nothing written.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (_receptionChain != null)
            {
                // Access matrix names may end with blank rows but may not have gaps. Names "A",
                // "", "B" fail because row 1 comes before the last named row, while "A", "B", ""
                // pass.
                if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.AccessMatrixOutput)
                {
                    // Найдем последнюю непустую строку
                    var lastRow = dataGridViewOutputs.Rows.Cast<DataGridViewRow>().LastOrDefault(
                        row => row.Cells[ColumnOutputName.Index].Value != null && row.Cells[ColumnOutputName.Index].Value.ToString().Trim() != string.Empty);

                    if (lastRow != null)
                    {
                        foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                        {
                            // Между именами функций не должно присутствовать пустых имен
                            if (row == lastRow)
                            {
                                break;
                            }

                            if (row.Cells[ColumnOutputName.Index].Value == null || row.Cells[ColumnOutputName.Index].Value.ToString().Trim() == string.Empty)
                            {
                                Common.ShowError(Resources.ReceptionChainsPropertiesForm_buttonOK_Click_Между_именами_функций_не_должны_присутствовать_пустые_имена_);
                                DialogResult = DialogResult.None;
                                return;
                            }
                        }
                    }
                }

                // Header fields are written before the rows, and the element type is replaced
                // before the per-row checks that read it.
                _receptionChain.Name = textBoxName.Text.Trim();
                if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.MatrixOutput ||
                    _receptionChain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput)
                {
                    // A block address below 1 is raised to 1, which saves Word 0. Address 4 saves
                    // Word 6.
                    if (numericUpDownWord.Value < 1)
                        numericUpDownWord.Value = 1;
                    _receptionChain.Word = ((int)numericUpDownWord.Value - 1) * 2;

                }
                else
                {
                    _receptionChain.Word = (int)numericUpDownWord.Value;
                }
                // SwitchKeys has no Titles entry, so its combo index is -1 and it keeps its type.
                // Every other type takes the type at the selected combo position.
                if (_receptionChain.ReceptionChainElement != ReceptionChainElementType.SwitchKeys)
                    _receptionChain.ReceptionChainElement =
                        Titles.ToList()[comboBoxReceptionElementType.SelectedIndex].Key;

                // Declared outside the loop; each non-new row assigns all of them before use.
                int number = -1;
                string name = string.Empty;
                string labelName = string.Empty;
                int bitNumber = -1;

                foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        // The number cell is set by code to an int (row loading, RowsAdded,
                        // renumbering on delete), which the unboxing cast relies on.
                        number = row.Cells[OutputNumberIndex].Value != null
                                     ? (int) row.Cells[OutputNumberIndex].Value
                                     : -1;

                        labelName = row.Cells[OutputLabelIndex].Value != null
                                        ? row.Cells[OutputLabelIndex].Value.ToString()
                                        : string.Empty;

                        // Convert accepts both ints set by code and text typed by the user; an
                        // empty cell becomes -1.
                        bitNumber = row.Cells[OutputBitNumberIndex].Value != null
                                        ? Convert.ToInt32(row.Cells[OutputBitNumberIndex].Value)
                                        : -1;

                        // Reverses the +1 applied when InOut and switch-key bits were shown.
                        if (_receptionChain.ReceptionChainElement == ReceptionChainElementType.ProtectInOut ||
                            _receptionChain.ReceptionChainElement == ReceptionChainElementType.SwitchKeys)
                            bitNumber--;

                        // Rows without a connector become new outputs. They carry a name only for
                        // access and flex matrix chains, and an empty string otherwise.
                        if (row.Tag == null)
                            _receptionChain.AddOutput(labelName, bitNumber,
                                (_receptionChain.ReceptionChainElement == ReceptionChainElementType.AccessMatrixOutput || _receptionChain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput) && row.Cells[OutputNameIndex].Value != null
                                    ? row.Cells[OutputNameIndex].Value.ToString()
                                    : string.Empty, number);
                        else
                        {
                            // Existing connectors are updated in place. Only access and flex
                            // matrix chains take the name from the grid; other types keep their
                            // InOutName.
                            var blockConnector = row.Tag as BlockConnector;
                            if (blockConnector != null)
                            {
                                name = (_receptionChain.ReceptionChainElement == ReceptionChainElementType.AccessMatrixOutput || _receptionChain.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput) ?
                                            (row.Cells[OutputNameIndex].Value != null ? row.Cells[OutputNameIndex].Value.ToString() : string.Empty)
                                        : 
                                            blockConnector.InOutName;
                                // Passes GetImos from a CzgReceptBlockCircuit2 tag, or null when
                                // the tag is any other type.
                                var czgReceptBlockCircuit2 = blockConnector.CzgTag as CzgReceptBlockCircuit2;
                                blockConnector.UpdateProperties(labelName, bitNumber, name, number, czgReceptBlockCircuit2?.GetImos, true);
                                var imos = blockConnector.CzgTag as CzgImos2;
                                // For settlement-cycle signals, the row's label is also copied
                                // into FSAddress.
                                if (imos != null && imos.IsSettlementCycleSignal) imos.FSAddress = labelName;
                            }
                        }
                    }
                }

                // Removals come after all remaining rows have been written back, so queued
                // connectors are dropped only when OK is confirmed.
                foreach (BlockConnector blockConnector in DeletedConnectors)
                {
                    _receptionChain.RemoveOutput(blockConnector);
                }

                // For switch-key chains, each button's SignalNameFsAddress takes the label from
                // the grid row at the same position. This relies on the rows being in the same
                // order as the buttons, with at least as many rows as buttons.
                if (_receptionChain.ElementType.Equals(ElementType.EventFpCp))
                {
                    switch (_receptionChain)
                    {
                        // Label cells are cast to string here, so each one must hold a string or
                        // null.
                        case ESwitchKeyLogicElement esw:
                        {
                            var esw2 = esw;
                            var keysName = esw2.ESwitchKeysBlock.GetButtons(true, true);
                            for (int i = 0; i < keysName.Count; i++)
                                keysName[i].SignalNameFsAddress = (string)dataGridViewOutputs.Rows[i].Cells[ColumnOutLabel.Index].Value;
                            break;
                        }
                        // LCD switch keys use the first LCD key block and skip the copy when there
                        // is none. Null labels become empty strings.
                        case LcdESwitchKeyLogicElement el:
                        {
                            var esw2 = el;
                            var keysNameLcd = esw2.Config.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault()?.GetButtons(true, true);
                            if (keysNameLcd != null && keysNameLcd.Any())
                            {
                                for (int i = 0; i < keysNameLcd.Count; i++)
                                    keysNameLcd[i].SignalNameFsAddress = dataGridViewOutputs.Rows[i].Cells[ColumnOutLabel.Index].Value?.ToString() ?? string.Empty;
                            }

                            break;
                        }
                    }
                }

                // Runs last, after outputs have been added, updated and removed, so the layout
                // reflects the final set.
                _receptionChain.RelocateConnectors();
            }
        }

        /// <summary>
        /// Runs before the grid removes the row, so e.Row and the rows after it are still present.
        /// Every later number drops by one: deleting number 2 of 1–5 turns 3, 4, 5 into 2, 3, 4.
        /// The empty new row has no number and is skipped.
        /// </summary>
        private void dataGridViewOutputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            if (dataGridView == null)
                return;
            for (int i = e.Row.Index + 1; i < dataGridView.Rows.Count; i++)
                if (dataGridView.Rows[i].Cells[OutputNumberIndex].Value != null)
                    dataGridView.Rows[i].Cells[OutputNumberIndex].Value = Convert.ToInt32(
                        dataGridView.Rows[i].Cells[OutputNumberIndex].Value) - 1;
            // Only rows that came from the chain are queued; rows added in this session simply
            // disappear.
            if (e.Row.Tag != null)
                DeletedConnectors.Add(e.Row.Tag as BlockConnector);
        }

        /// <summary>
        /// Resizes the grid to match the spinner. Shrinking deletes rows from the end and queues
        /// their connectors; growing appends blank rows that RowsAdded fills in.
        /// </summary>
        private void numericUpDownOutputCount_ValueChanged(object sender, EventArgs e)
        {
            if (!InitData && !StaticChange && !InEvent)
            {
                InEvent = true;
                // Rows.Count includes the empty new-row line, so cnt is the number of real rows.
                int cnt = dataGridViewOutputs.Rows.Count - 1;
                int newCount = (int)numericUpDownOutputCount.Value;
                // At combo position 0 (Reception) the spinner counts blocks of 23 rows, so 3
                // blocks means 69 rows.
                if (comboBoxReceptionElementType.SelectedIndex == 0)
                    newCount = newCount*23;
                if (newCount < (dataGridViewOutputs.RowCount - 1))
                {
                    // Removes at the same index cnt - newCount times, each removal pulling the
                    // next row into that slot. With 10 rows and newCount 7, index 7 is removed
                    // three times.
                    for (int i = 0; i < (cnt - newCount); i++)
                    {
                        if (dataGridViewOutputs.Rows[newCount].Tag != null)
                            DeletedConnectors.Add(dataGridViewOutputs.Rows[newCount].Tag as BlockConnector);
                        dataGridViewOutputs.Rows.RemoveAt(newCount);
                    }
                }
                else
                {
                    for (int i = 0; i < (newCount - cnt); i++)
                    {
                        // Blank rows; RowsAdded, seeing InEvent set, fills their number, bit and
                        // label.
                        dataGridViewOutputs.Rows.Add(new object[4]);
                    }
                }
                InEvent = false;
            }
        }
        /// <summary>
        /// Updates the spinner without resizing the grid. Values outside the spinner's range are
        /// ignored rather than clamped.
        /// </summary>
        private void SetOutputCount(int value)
        {
            if ((value >= numericUpDownOutputCount.Minimum) && (value <= numericUpDownOutputCount.Maximum))
            {
                value = Math.Max(0, value);
                StaticChange = true;
                numericUpDownOutputCount.Value = value;
                StaticChange = false;
            }
        }
        /// <summary>
        /// When the grid loses focus, the spinner is synced to the real row count. For Reception,
        /// integer division rounds down: 50 rows gives 2 blocks.
        /// </summary>
        private void dataGridViewOutputs_Leave(object sender, EventArgs e)
        {
            if (comboBoxReceptionElementType.SelectedIndex == 0)
                SetOutputCount((dataGridViewOutputs.Rows.Count - 1)/(23));
            else
                SetOutputCount(dataGridViewOutputs.Rows.Count - 1);
        }

        /// <summary>
        /// With no rows selected the whole list is rebuilt after confirmation. Otherwise the
        /// rebuild starts at the lowest selected index and covers as many rows as are selected;
        /// with rows 4 and 9 selected, rows 4 and 5 are rebuilt.
        /// </summary>
        private void toolStripMenuItemAutoForm_Click(object sender, EventArgs e)
        {

            if (dataGridViewOutputs.SelectedRows.Count <= 0)
            {
                DialogResult dialogResult = MessageBox.Show(Resources.ReceptionChainsPropertiesForm_ApplyEffectToEntireList, Melrevio.Common.Properties.Resources.Melrevio_ARM_Warning, MessageBoxButtons.OKCancel);
                if (dialogResult == DialogResult.OK)
                {
                    AutoFormPrcFromIndex(0);
                }
            }
            else
            {
                var fromindex = dataGridViewOutputs.SelectedRows.OfType<DataGridViewRow>().Min(r => r.Index);
                var fromcount = dataGridViewOutputs.SelectedRows.Count;
                AutoFormPrcFromIndex(fromindex, fromcount);
            }
        }

        /// <summary>
        /// Пересоздает ИОС для ПРЦ, начиная с позиции dataGridViewOutputs.Rows[fromindex]
        /// </summary>
        /// <param name="fromindex"> начиная с </param>
        private void AutoFormPrcFromIndex(int fromindex, int fromcount = -1)
        {
            // Bit positions start at 5. After each step, positions where (next + 1) % 32 < 5 and
            // where (next + 1) % 8 == 0 are skipped, so each 32-bit span yields 5, 6, 8–14, 16–22
            // and 24–30, which is 23 positions, and then continues at 37. A fromcount of -1 means
            // no limit.
            int currindex = 5;
            var max = fromcount == -1 ? dataGridViewOutputs.Rows.Count : fromcount;

            // Advances the sequence past the rows before fromindex without writing, so a partial
            // rebuild continues the same numbering. For example, fromindex 2 starts at bit 8.
            for (int i = 0; i < fromindex; i++)
            {
                currindex++;
                if ((currindex + 1)% 32 < 5)
                {
                    currindex += 5;
                    if ((currindex - 5 + 1)%8 == 0)
                        currindex++;
                }
                else if ((currindex + 1)%8 == 0)
                    currindex++;
            }
            for (int i = fromindex; (i < dataGridViewOutputs.Rows.Count) && (max > 0); i++)
            {
                // Label numbering depends on the total row count, including the empty new row.
                // With more than 23 rows, index 24 gets "П" + "2.2"; otherwise index 0 gets "П" +
                // "1".
                dataGridViewOutputs.Rows[i].Cells[OutputBitNumberIndex].Value = currindex;
                dataGridViewOutputs.Rows[i].Cells[OutputLabelIndex].Value = 
                    (dataGridViewOutputs.Rows.Count > 23 ? "П" + (i / 23 + 1) + "." + (i % 23 + 1) : "П" + (i % 23 + 1));
                currindex++;
                if ((currindex + 1)%32 < 5)
                {
                    currindex += 5;
                    if ((currindex - 5 + 1)%8 == 0)
                        currindex++;
                }
                else if ((currindex + 1)%8 == 0)
                    currindex++;
                max--;
            }

        }
        //переформировка битов после добавления-удаления одного сигнала
        private void AutoFormPrcBitFromIndex(int fromindex)
        {
            // Same bit sequence and skipping as AutoFormPrcFromIndex, but labels are left alone.
            int currindex = 5;
            for (int i = 0; i < fromindex; i++)
            {
                currindex++;
                if ((currindex + 1)%32 < 5)
                {
                    currindex += 5;
                    if ((currindex - 5 + 1)%8 == 0)
                        currindex++;
                }
                else if ((currindex + 1)%8 == 0)
                    currindex++;
            }
            // Stops before the last row, which is the empty new-row line. Unlike
            // AutoFormPrcFromIndex, it has no count limit.
            for (int i = fromindex; i < (dataGridViewOutputs.Rows.Count - 1); i++)
            {
                dataGridViewOutputs.Rows[i].Cells[OutputBitNumberIndex].Value = currindex;
                currindex++;
                if ((currindex + 1)%32 < 5)
                {
                    currindex += 5;
                    if ((currindex - 5 + 1)%8 == 0)
                        currindex++;
                }
                else if ((currindex + 1)%8 == 0)
                    currindex++;
            }
        }

        /// <summary>
        /// Проверка доступности кнопки Автоформирования ИОС
        /// </summary>
        private void contextMenuStripPrc_Opening(object sender, CancelEventArgs e)
        {
            // The menu is cancelled at combo positions 1, 2, 10 and 11, for the four listed types,
            // and for UPASK buffer chains. With no chain it always opens.
            if (ReceptionChain != null && (!(comboBoxReceptionElementType.SelectedIndex != 1 && comboBoxReceptionElementType.SelectedIndex != 10 &&
                                                    comboBoxReceptionElementType.SelectedIndex != 2 && comboBoxReceptionElementType.SelectedIndex != 11 &&
                                                    // "Ввод-вывод (ИО)" /"Выходы матрицы доступа"
                                                    ReceptionChain.ReceptionChainElement != ReceptionChainElementType.ServiceSignals
                                                    && ReceptionChain.ReceptionChainElement != ReceptionChainElementType.MeasSOutputsMatrix
                                                    && ReceptionChain.ReceptionChainElement != ReceptionChainElementType.KeyboardEvents
                                                    && ReceptionChain.ReceptionChainElement != ReceptionChainElementType.CalculationResultBuffer)
                                                    || ReceptionChain.IsReceptionChainUpaskBuffer)) // Создание дополнительных буферов обмена УПаск
                        e.Cancel = true;
            // Even when the menu opens, the auto-form item is enabled only for Reception chains.
            toolStripMenuItemAutoForm.Enabled = (ReceptionChain != null && ReceptionChain.ReceptionChainElement == ReceptionChainElementType.Reception);
        }

        /// <summary>
        /// Проверка на корректность ввода
        /// </summary>
        private void dataGridViewOutputs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to edits in the bit column. Rewriting the cell raises this event again,
            // and the second pass finds the value in range and stops.
            if (e.ColumnIndex == OutputBitNumberIndex)
                if (e.RowIndex >= 0 && dataGridViewOutputs.Rows[e.RowIndex].Cells[OutputBitNumberIndex].Value != null)
                {
                    int num = 0;
                    try
                    {
                        // A value Convert cannot parse is treated as 0; such text is not rewritten
                        // and stays in the cell.
                        num = Convert.ToInt32(dataGridViewOutputs.Rows[e.RowIndex].Cells[OutputBitNumberIndex].Value);
                    }
                    catch (Exception)
                    {
                        num = 0;
                    }

                    // The 31 ceiling applies only to matrix and flex matrix outputs (positions 1
                    // and 10). Negative values are raised to 0 for every type.
                    if (num > 31 && (comboBoxReceptionElementType.SelectedIndex == 1 || comboBoxReceptionElementType.SelectedIndex == 10))
                        dataGridViewOutputs.Rows[e.RowIndex].Cells[OutputBitNumberIndex].Value = 31;
                    if (num < 0)
                        dataGridViewOutputs.Rows[e.RowIndex].Cells[OutputBitNumberIndex].Value = 0;
                }
        }

        /// <summary>
        /// Switching the type rewrites bits, labels, count and word to fit the new type. Positions
        /// other than 0, 1, 2 and 10 change nothing here; only the saved type differs on OK.
        /// </summary>
        private void comboBoxReceptionElementType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InitData)
            {
                // Position 0 is Reception: bits and labels are rebuilt for every row, and the
                // count is rounded up to whole blocks of 23, so 50 rows gives 3.
                if (comboBoxReceptionElementType.SelectedIndex == 0) //"Дискретные входы"
                {
                    AutoFormPrcFromIndex(0);
                    labelWord.Text = Resources.LogicSchemeEditor_Word;
                    labelCount.Text = Resources.LogicSchemeEditor_BlocksCount;

                    int count = 0;
                    if ((dataGridViewOutputs.Rows.Count - 1)%23 != 0)
                        count = (dataGridViewOutputs.Rows.Count - 1)/23 + 1;
                    else
                        count = (dataGridViewOutputs.Rows.Count - 1)/23;
                    numericUpDownWord.Value = 0;
                    SetOutputCount(count);
                    switch (Commons.AppFormMode)
                    {
                        // Hides the word controls and moves the group box up. Unlike
                        // UpdateOperationsEnabled, this branch leaves the group box height
                        // unchanged.
                        case FormRightsMode.Expert:
                            if (labelWord.Visible)
                            {
                                labelWord.Visible = false;
                                numericUpDownWord.Visible = false;
                                Height -= numericUpDownWord.Height;
                                groupBoxOutputs.Top -= numericUpDownWord.Height;
                            }
                            dataGridViewOutputs.Columns[OutputBitNumberIndex].Visible = false;
                            break;
                    }
                }
                else if (comboBoxReceptionElementType.SelectedIndex == 2) //"Ввод-вывод (ИО)"
                {
                    // ProtectInOut bits are displayed one higher, so the 1..n written here are
                    // saved as 0..n-1. Labels run PIO1, PIO2 and so on.
                    for (int i = 0; i < dataGridViewOutputs.Rows.Count - 1; i++)
                    {
                        dataGridViewOutputs.Rows[i].Cells[OutputBitNumberIndex].Value = (i + 1);
                        dataGridViewOutputs.Rows[i].Cells[OutputLabelIndex].Value = "PIO" + (i + 1).ToString();
                    }
                    labelWord.Text = Resources.LogicSchemeEditor_Word;
                    labelCount.Text = Resources.LogicSchemeEditor_OutputsCount;
                    numericUpDownWord.Value = 0;
                    SetOutputCount(dataGridViewOutputs.Rows.Count - 1);
                    switch (Commons.AppFormMode)
                    {
                        case FormRightsMode.Expert:
                            if (labelWord.Visible)
                            {
                                labelWord.Visible = false;
                                numericUpDownWord.Visible = false;
                                Height -= numericUpDownWord.Height;
                                groupBoxOutputs.Top -= numericUpDownWord.Height;
                            }
                            // Unlike Reception, this type keeps the bit column visible in Expert
                            // mode.
                            dataGridViewOutputs.Columns[OutputBitNumberIndex].Visible = true;
                            break;
                    }
                }
                else if (comboBoxReceptionElementType.SelectedIndex == 1 || comboBoxReceptionElementType.SelectedIndex == 10
                         ) //Выходы матрицы/Выходы матрицы гибкой логики
                {
                    labelWord.Text = Resources.LogicSchemeEditor_BlockAddress;
                    labelCount.Text = Resources.LogicSchemeEditor_OutputsCount;
                    SetOutputCount(dataGridViewOutputs.Rows.Count - 1);
                    numericUpDownWord.Value = 0;
                    // Matrix types need the block address spinner, so the word controls come back
                    // if an earlier choice had hidden them.
                    if (!labelWord.Visible)
                    {
                        labelWord.Visible = true;
                        numericUpDownWord.Visible = true;
                        Height += numericUpDownWord.Height;
                        groupBoxOutputs.Top += numericUpDownWord.Height;
                    }
                    dataGridViewOutputs.Columns[OutputBitNumberIndex].Visible = true;
                    // Matrix bits are written from 0 with no skips. Labels run M1, M2 and so on,
                    // and the last row, the empty new-row line, is left blank.
                    for (int i = 0; i < dataGridViewOutputs.Rows.Count - 1; i++)
                    {
                        dataGridViewOutputs.Rows[i].Cells[OutputBitNumberIndex].Value = i;
                        dataGridViewOutputs.Rows[i].Cells[OutputLabelIndex].Value = "M" + (i + 1).ToString();
                    }
                }
            }
        }

        #endregion
    }
}
