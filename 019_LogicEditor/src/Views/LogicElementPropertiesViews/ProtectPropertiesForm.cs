/*
 * Edits a protect element's name, parameter string, nick text, word value and its input and output
 * connectors, which are shown one per row in two grids. Assigning Protect fills the grids and tags
 * each row with its connector. Pressing OK writes the text fields back, updates tagged connectors
 * in place, adds connectors for untagged rows, then removes the connectors of deleted rows. Until
 * OK is pressed the element is not touched. ReadOnly and the application's rights mode decide what
 * can be edited, and first-column row numbers are kept contiguous as rows are added and deleted.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

#endregion

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public partial class ProtectPropertiesForm : BaseElementLabelsPropertiesForm
    {
        #region Admin
        /// <summary>
        /// Both grids put the number in column 0, the bit in column 1 and the label in column 2, so
        /// an input and an output constant with the same value select the same column.
        /// </summary>
        private const int InputNumberIndex = 0;
        private const int InputBitNumberIndex = 1;
        private const int InputLabelIndex = 2;
        private const int OutputNumberIndex = 0;
        private const int OutputBitNumberIndex = 1;
        private const int OutputLabelIndex = 2;
        private const int OutputNameIndex = 3;

        /// <summary>
        /// Element being edited. Its connectors are copied into the grids by LoadProtect and
        /// written back only by buttonOK_Click.
        /// </summary>
        private ProtectElement _protectElement;
        public ProtectElement Protect
        {
            get { return _protectElement; }
            // LoadProtect runs before the base class's logicalElement is assigned. A null value
            // leaves the grids unchanged.
            set
            {
                _protectElement = value;
                LoadProtect();
                logicalElement = value;
            }
        }
        /// <summary>
        /// Connectors whose rows the user deleted. They are removed from the element only after the
        /// other rows are saved on OK, so Cancel discards the deletions.
        /// </summary>
        private List<BlockConnector> _deletedConnectors = new List<BlockConnector>();
        /// <summary>
        /// True while LoadProtect adds rows, so the RowsAdded handlers keep the loaded numbers
        /// instead of renumbering.
        /// </summary>
        private bool InitData;
        /// <summary>
        /// Makes the user-mode layout shift happen only once, although UpdateOperationsAvailability
        /// runs again on every ReadOnly assignment.
        /// </summary>
        private bool elementsHidden = false;
        private bool m_ReadOnly = false;

        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; UpdateOperationsAvailability(); }
        }

        /// <summary>
        /// Toggles only the label column of the output grid. The whole-grid ReadOnly set in
        /// UpdateOperationsAvailability still applies on top of it.
        /// </summary>
        public bool AllowUserToChangeOutputLabels
        {
            get { return !dataGridViewOutputs.Columns[OutputLabelIndex].ReadOnly; }
            set { dataGridViewOutputs.Columns[OutputLabelIndex].ReadOnly = !value; }
        }
        #endregion
        #region WindowsAdmin

        private Panel panelControl;
        private Panel panelData;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelName;
        private TextBox textBoxName;
        private GroupBox groupBoxInputs;
        private GroupBox groupBoxOutputs;
        private DataGridView dataGridViewOutputs;
        private DataGridView dataGridViewInputs;
        private Label labelWord;
        private TextBox textBoxNick;
        private Label labelNick;
        private TextBox textBoxInParamsString;
        private Label labelInParamsString;
        private NumericUpDown numericUpDownWord;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn ColumnOutNumber;
        private DataGridViewTextBoxColumn ColumnBitNoOutput;
        private DataGridViewTextBoxColumn ColumnOutLabel;
        private DataGridViewTextBoxColumn ColumnOutName;
        private DataGridViewTextBoxColumn ColumnInNumber;
        private DataGridViewTextBoxColumn ColumnBitNoInput;
        private DataGridViewTextBoxColumn ColumnLabel;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the two grids to the base form, then applies the current rights once the controls
        /// exist.
        /// </summary>
        public ProtectPropertiesForm()
            : base(2, -1)
        {
            InitializeComponent();
            DataGridViewOutputs = dataGridViewOutputs;
            DataGridViewInputs = dataGridViewInputs;

            UpdateOperationsAvailability();
        }

        private void UpdateOperationsAvailability()
        {
            // Structure is locked when the form is read-only or the application runs in User mode.
            // For example, with ReadOnly false and mode User, text boxes, row add/delete, name,
            // bit and word are locked, but the grids themselves stay editable, so label cells can
            // still be changed.
            bool bAddDelRows = ReadOnly || LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.User;
            textBoxName.ReadOnly = bAddDelRows;
            textBoxInParamsString.ReadOnly = bAddDelRows;
            textBoxNick.ReadOnly = bAddDelRows;

            dataGridViewInputs.AllowUserToAddRows = !bAddDelRows;
            dataGridViewInputs.AllowUserToDeleteRows = !bAddDelRows;
            dataGridViewOutputs.AllowUserToAddRows = !bAddDelRows;
            dataGridViewOutputs.AllowUserToDeleteRows = !bAddDelRows;

            dataGridViewOutputs.Columns[ColumnOutName.Index].ReadOnly = bAddDelRows;
            dataGridViewInputs.Columns[ColumnBitNoInput.Index].ReadOnly = bAddDelRows;
            dataGridViewOutputs.Columns[ColumnBitNoOutput.Index].ReadOnly = bAddDelRows;
            numericUpDownWord.Enabled = !bAddDelRows;

            // Only ReadOnly, not User mode, makes every cell in the grids read-only.
            dataGridViewInputs.ReadOnly = ReadOnly;
            dataGridViewOutputs.ReadOnly = ReadOnly;

            if (bAddDelRows)
            {

                dataGridViewInputs.DefaultCellStyle.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                dataGridViewOutputs.DefaultCellStyle.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            }

            switch (LogicEditor.Graph.Commons.AppFormMode)
            {
                case FormRightsMode.User:
                    // Hides the word controls and reclaims their space. If the up-down control is
                    // 20 high, both groups grow by 10, the inputs group moves up 20 and the
                    // outputs group moves up 10.
                    if (!elementsHidden)
                    {
                        labelWord.Visible = false;
                        numericUpDownWord.Visible = false;

                        groupBoxInputs.Height += numericUpDownWord.Height / 2;
                        groupBoxOutputs.Height += numericUpDownWord.Height / 2;

                        groupBoxInputs.Top -= numericUpDownWord.Height;
                        groupBoxOutputs.Top -= numericUpDownWord.Height / 2;

                        elementsHidden = true;
                    }

                    // Bit columns are hidden on every call in User mode, independent of the
                    // one-time layout change.
                    dataGridViewInputs.Columns[ColumnBitNoInput.Index].Visible = false;
                    dataGridViewOutputs.Columns[ColumnBitNoOutput.Index].Visible = false;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each connector becomes a row with number, bit as text and label, plus the name for
        /// outputs. The row's Tag keeps the connector so OK can update it instead of creating a new
        /// one.
        /// </summary>
        private void LoadProtect()
        {
            if (_protectElement != null)
            {
                InitData = true;
                foreach (BlockConnector conn in _protectElement.Inputs)
                {
                    int rowIndex = dataGridViewInputs.Rows.Add(conn.InOutNumber, conn.BitNumber.ToString(), conn.Label);
                    dataGridViewInputs.Rows[rowIndex].Tag = conn;
                }
                foreach (BlockConnector conn in _protectElement.Outputs)
                {
                    int rowIndex = dataGridViewOutputs.Rows.Add(conn.InOutNumber, conn.BitNumber.ToString(), conn.Label,
                                                                conn.InOutName);
                    dataGridViewOutputs.Rows[rowIndex].Tag = conn;
                }
                textBoxInParamsString.Text = _protectElement.InParamNamesText;
                textBoxName.Text = _protectElement.Name;
                textBoxNick.Text = _protectElement.ProtectNickNameText;
                numericUpDownWord.Value = _protectElement.Word;
                // With a subscheme the bit columns are hidden and rows can no longer be added or
                // deleted, overriding what UpdateOperationsAvailability set.
                if (_protectElement.Subscheme != null)
                {
                    dataGridViewInputs.Columns[ColumnBitNoInput.Index].Visible = false;
                    dataGridViewOutputs.Columns[ColumnBitNoOutput.Index].Visible = false;
                    dataGridViewInputs.AllowUserToAddRows = false;
                    dataGridViewOutputs.AllowUserToAddRows = false;
                    dataGridViewInputs.AllowUserToDeleteRows = false;
                    dataGridViewOutputs.AllowUserToDeleteRows = false;
                }
                else if (_protectElement.Inputs.Count == 0)
                {
                    groupBoxInputs.Visible = false;
                    // The outputs group takes over the space of the hidden inputs group. With
                    // inputs at Top 40 and Height 100, and outputs at Top 150, the gap is 10, so
                    // outputs move to Top 40 and grow by 110.
                    int groupGap = groupBoxOutputs.Top - groupBoxInputs.Top - groupBoxInputs.Height;
                    groupBoxOutputs.Top = groupBoxInputs.Top;
                    groupBoxOutputs.Height += groupBoxInputs.Height + groupGap;
                    groupBoxOutputs.Anchor |= AnchorStyles.Top;
                }
                InitData = false;
            }
        }

        private void dataGridViewInputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // When the user starts typing in the new-row line, the grid appends a fresh new row
            // after it. The row just before e.RowIndex is the one being entered, and it is
            // numbered with its own index: with rows 0 to 2, it is row 3 and gets number 3.
            if (!InitData)
                dataGridViewInputs.Rows[e.RowIndex - 1].Cells[InputNumberIndex].Value = e.RowIndex - 1;
        }

        private void dataGridViewInputs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridViewOutputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Same numbering as for inputs. Column 0 holds the number in the output grid too.
            if (!InitData)
                dataGridViewOutputs.Rows[e.RowIndex - 1].Cells[InputNumberIndex].Value = e.RowIndex - 1;
        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes after this handler finishes. The
        /// name and parameter string are trimmed, but the nick text is stored as typed.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (_protectElement != null)
            {
                _protectElement.Name = textBoxName.Text.Trim();
                _protectElement.InParamNamesText = textBoxInParamsString.Text.Trim();
                _protectElement.ProtectNickNameText = textBoxNick.Text;
                _protectElement.Word = (int) numericUpDownWord.Value;
                foreach (DataGridViewRow row in dataGridViewInputs.Rows)
                    if (!row.IsNewRow)
                    {
                        // An empty number cell becomes -1. A bit cell holding non-numeric text
                        // makes Convert.ToInt32 throw before anything is written for that row or
                        // any later row.
                        int number = (int)(row.Cells[0].Value ?? -1);
                        string label = (row.Cells[OutputLabelIndex].Value ?? string.Empty).ToString();
                        int bit = _protectElement.Subscheme != null || row.Cells[InputBitNumberIndex].Value == null
                                      ? -1
                                      : Convert.ToInt32(row.Cells[InputBitNumberIndex].Value);
                        var connector = (BlockConnector) row.Tag;
                        // A bit of -1, whether from a subscheme or an empty cell, falls back to
                        // the connector's current bit. For example, a loaded connector with bit 5
                        // keeps 5. A new row with an empty bit cell is added with -1.
                        if (connector != null && bit == -1)
                            bit = connector.BitNumber;

                        // Inputs keep their existing name, and new inputs are added with an empty
                        // name, because the input grid has no name column.
                        if (connector != null)
                            connector.UpdateProperties(label, bit, connector.InOutName, number, null, true);
                        else
                            _protectElement.AddInput(label, bit, string.Empty, number);
                    }
                foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                    if (!row.IsNewRow)
                    {
                        int number = (int)(row.Cells[0].Value ?? -1);
                        string label = (row.Cells[OutputLabelIndex].Value ?? string.Empty).ToString();
                        string name = (row.Cells[OutputNameIndex].Value ?? string.Empty).ToString();
                        int bit = _protectElement.Subscheme != null || row.Cells[OutputBitNumberIndex].Value == null
                                      ? -1
                                      : Convert.ToInt32(row.Cells[OutputBitNumberIndex].Value);
                        var connector = (BlockConnector) row.Tag;
                        if (connector != null && bit == -1)
                            bit = connector.BitNumber;

                        if (connector != null)
                            connector.UpdateProperties(label, bit, name, number, null, true);
                        else
                            _protectElement.AddOutput(label, bit, name, number);
                    }
                // Removals run after updates and additions, using the connectors collected by
                // dataGridViewInputs_UserDeletedRow from both grids.
                foreach (BlockConnector connector in _deletedConnectors)
                    _protectElement.RemoveConnector(connector);
            }
        }

        /// <summary>
        /// Shared by both grids. Only rows loaded from the element carry a connector, so deleting a
        /// row added in this session records nothing.
        /// </summary>
        private void dataGridViewInputs_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (e.Row.Tag != null)
            {
                _deletedConnectors.Add((BlockConnector)e.Row.Tag);
            }
        }

        /// <summary>
        /// Shared by both grids, and it runs before the row is removed. Every following row's
        /// number drops by one: deleting row 1 of rows numbered 0 to 3 leaves 0, 1, 2. Empty number
        /// cells, such as the new-row line, are skipped.
        /// </summary>
        private void dataGridViewOutputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            for (int i = e.Row.Index + 1; i < dgv.Rows.Count; i++)
                if (dgv.Rows[i].Cells[0].Value != null)
                    dgv.Rows[i].Cells[0].Value = Convert.ToInt32(dgv.Rows[i].Cells[0].Value) - 1;
        }
        #endregion
    }
}
