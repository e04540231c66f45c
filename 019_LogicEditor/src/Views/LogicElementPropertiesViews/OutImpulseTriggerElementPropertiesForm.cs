/*
 * Edits the name and the input and output connectors of an edge-detecting trigger element in two
 * grids, and writes changes back to the element only when the dialog closes with OK. Assigning
 * OutImpulseTrigger fills the grids, and each row's Tag holds its existing connector, while the
 * InitData flag keeps the RowsAdded defaults from running. Rows the user deletes are renumbered
 * and their connectors queued. Closing with OK validates the name, updates or adds connectors row
 * by row, then removes the queued ones. ReadOnly can lock the name box and both grids at any time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public partial class OutImpulseTriggerElementPropertiesForm : BaseElementLabelsPropertiesForm
    {
        #region Constants and Fields

        /// <summary>
        /// Cell positions in both grids follow the designer's column order: number, mode, label.
        /// </summary>
        private const int InputNumberIndex = 0;
        private const int InputModeIndex = 1;
        private const int InputLabelIndex = 2;
        private const int OutputNumberIndex = 0;
        private const int OutputModeIndex = 1;
        private const int OutputLabelIndex = 2;

        /// <summary>
        /// Connectors of deleted rows are kept here until an OK close, so Cancel leaves the
        /// element's connectors untouched.
        /// </summary>
        private readonly List<BlockConnector> _deletedConnectors = new List<BlockConnector>();

        private BaseOutImpulseTrigger _outImpulseTrigger;
        /// <summary>
        /// True only while the OutImpulseTrigger setter fills the grids, so RowsAdded does not
        /// overwrite the loaded numbers and modes.
        /// </summary>
        private bool InitData;

        private bool _readOnly;

        #endregion

        #region Instances

        public OutImpulseTriggerElementPropertiesForm() : base(2, 1)
        {
            InitializeComponent();

            // Hands the grids to the base form; this must follow InitializeComponent, because the
            // grid fields are null until it creates them.
            DataGridViewOutputs = dataGridViewOutputs;
            DataGridViewInputs = dataGridViewInputs;

            // Applies the default editable state, since _readOnly starts false.
            UpdateOperationsEnabled();
        }

        public BaseOutImpulseTrigger OutImpulseTrigger
        {
            get
            {
                return _outImpulseTrigger;
            }
            set
            {
                _outImpulseTrigger = value;
                if (_outImpulseTrigger != null)
                {
                    // The caption gains a suffix naming the edge kind only for FTrigger and
                    // RTrigger; other subtypes keep the plain title.
                    if (_outImpulseTrigger is FTrigger)
                        Text = Text + string.Format(" ({0})", Properties.Resources.FallingEdgeOfBooleanVariable);
                    else if (_outImpulseTrigger is RTrigger)
                        Text = Text + string.Format(" ({0})", Properties.Resources.RisingEdgeOfBooleanVariable);

                    InitData = true;

                    foreach (var input in _outImpulseTrigger.Inputs)
                    {
                        // Each row's Tag keeps its connector, so the closing handler can tell
                        // loaded rows, which it updates in place, from rows without a Tag, which
                        // it adds as new connectors.
                        var index = dataGridViewInputs.Rows.Add(input.InOutNumber, input.connectLineMode, input.Label);
                        dataGridViewInputs.Rows[index].Tag = input;
                    }
                    foreach (var output in _outImpulseTrigger.Outputs)
                    {
                        var index = dataGridViewOutputs.Rows.Add(output.InOutNumber, output.connectLineMode, output.Label);
                        dataGridViewOutputs.Rows[index].Tag = output;
                    }

                    textBoxName.Text = _outImpulseTrigger.Name;
                    InitData = false;

                    logicalElement = value;
                }
            }
        }

        /// <summary>
        /// Editor used to look up other elements by name; when it is null the uniqueness check is
        /// skipped.
        /// </summary>
        public LogicSchemeEditor LogicScheme { get; set; }

        /// <summary>
        /// Setting this immediately locks or unlocks the name box and both grids through
        /// UpdateOperationsEnabled.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                UpdateOperationsEnabled();
            }
        }
        #endregion

        private void UpdateOperationsEnabled()
        {
            textBoxName.ReadOnly = _readOnly;
            dataGridViewInputs.ReadOnly = _readOnly;
            dataGridViewOutputs.ReadOnly = _readOnly;
        }

        private void dataGridViewInputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Rows added outside loading get defaults written into the row before the reported
            // index: a row reported at index 3 sets row 2's number to 2 and its mode to Direct.
            if (!InitData)
            {
                dataGridViewInputs.Rows[e.RowIndex - 1].Cells[InputNumberIndex].Value = e.RowIndex - 1;
                dataGridViewInputs.Rows[e.RowIndex - 1].Cells[InputModeIndex].Value = ConnectLineMode.Direct;
            }
        }

        private void dataGridViewInputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            var dataGridViev = ((DataGridView)sender);

            // Later rows shift down by one so numbering stays contiguous: deleting the row at
            // index 1 of rows numbered 0, 1, 2, 3 turns the last two into 1 and 2. Rows with an
            // empty number cell are skipped.
            for (var rowIndex = e.Row.Index + 1; rowIndex < dataGridViev.Rows.Count; rowIndex++)
                if (dataGridViev.Rows[rowIndex].Cells[0].Value != null)
                    dataGridViev.Rows[rowIndex].Cells[0].Value =
                        Convert.ToInt32(dataGridViev.Rows[rowIndex].Cells[0].Value) - 1;

            // Only rows loaded from the element carry a connector; it is removed from the element
            // later, on an OK close.
            if (e.Row.Tag != null)
                _deletedConnectors.Add((BlockConnector)e.Row.Tag);
        }

        private void CommonElementPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation and write-back run only for OK; Cancel or closing the window any other
            // way discards every grid edit and the deletion queue.
            if (DialogResult == DialogResult.OK)
            {
                var errorMessage = string.Empty;
                // A name made only of spaces counts as empty.
                if (textBoxName.Text.Trim() != string.Empty)
                {
                    if (LogicScheme != null && LogicScheme.LogicScheme.ElementNameShouldBeUnique)
                    {
                        var othetElement = LogicScheme.GetLogicElementByName(textBoxName.Text);
                        // When the element found under this name is the edited element itself, the
                        // check passes, so keeping the current name is allowed.
                        if (othetElement != null && othetElement != _outImpulseTrigger)
                            errorMessage = Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Введённое_имя_уже_используется_другим_элементом__Введите_другое_название_;
                    }
                }
                else
                {
                    errorMessage = Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Название_элемента_не_может_быть_пустым__Введите_имя_;
                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    textBoxName.Select();
                    MessageBox.Show(errorMessage, Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_LogicEditor__Параметры_элемента_, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Cancelling the close keeps the dialog open with focus on the name box so the
                    // user can correct it.
                    e.Cancel = true;
                }
                else
                {
                    if (_outImpulseTrigger != null)
                    {
                        _outImpulseTrigger.Name = textBoxName.Text.Trim();

                        foreach (DataGridViewRow row in dataGridViewInputs.Rows)
                        {
                            if (!row.IsNewRow)
                            {
                                // A missing number falls back to 1 and a missing mode to -1 cast
                                // to ConnectLineMode; input labels are trimmed, unlike output
                                // labels below.
                                var number = row.Cells[InputNumberIndex].Value != null ? Convert.ToInt32(row.Cells[InputNumberIndex].Value) : 1;
                                var label = (row.Cells[InputLabelIndex].Value ?? string.Empty).ToString().Trim();
                                var connectLineMode = (ConnectLineMode)(row.Cells[InputModeIndex].Value != null ? (int)row.Cells[InputModeIndex].Value : -1);
                                var blockConnector = (BlockConnector)(row.Tag);
                                if (blockConnector == null)
                                {
                                    _outImpulseTrigger.AddInput(label, connectLineMode);
                                }
                                else
                                {
                                    // Existing connectors keep their BitNumber and InOutName; only
                                    // the label, number and line mode change.
                                    blockConnector.UpdateProperties(label, blockConnector.BitNumber, blockConnector.InOutName, number);
                                    blockConnector.connectLineMode = connectLineMode;
                                }
                            }
                        }
                        foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                        {
                            if (!row.IsNewRow)
                            {
                                var number = row.Cells[OutputNumberIndex].Value != null ? Convert.ToInt32(row.Cells[OutputNumberIndex].Value) : 1;
                                var label = row.Cells[OutputLabelIndex].Value != null ? row.Cells[OutputLabelIndex].Value.ToString() : "";
                                var connectLineMode = (ConnectLineMode)(row.Cells[OutputModeIndex].Value != null ? (int)row.Cells[OutputModeIndex].Value : -1);
                                var blockConnector = (BlockConnector)(row.Tag);
                                if (blockConnector == null)
                                {
                                    _outImpulseTrigger.AddOutput(label, connectLineMode);
                                }
                                else
                                {
                                    blockConnector.UpdateProperties(label, blockConnector.BitNumber, blockConnector.InOutName, number);
                                    blockConnector.connectLineMode = connectLineMode;
                                }
                            }
                        }

                        // Removal runs after both grids are written back; deleted rows are already
                        // gone from the grids, so the loops above never touched these connectors.
                        foreach (var deleted in _deletedConnectors)
                            _outImpulseTrigger.RemoveConnector(deleted);
                    }
                }

            }
        }
    }
}
