/*
 * Edits an ROElement through two grids, one row per input and per output connector, plus fields
 * for parameter names, the protection nickname, a word number, a library-element combo and a TRO
 * check box. The LibraryElements setter fills the combo and the RO setter copies the element into
 * the controls, so LibraryElements should be set first for the name lookup to find anything. While
 * either setter runs, InitData is true and the change handlers do nothing, so filling controls
 * does not rewrite numbers or bits. Edits stay in the controls until the OK handler writes them
 * back: inputs are updated in place or added, queued deleted connectors and every current output
 * are removed, and outputs are rebuilt from the grid rows. The ReadOnly flag and the application
 * rights mode decide which controls stay editable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZGConceptModel;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    /// <summary>
    /// Окно редактирования (свойств) RO
    /// </summary>
    public class ROPropertiesForm : Views.LogicElementPropertiesViews.BaseElementLabelsPropertiesForm
    {
        #region Fields

        /// <summary>
        /// Элемент
        /// </summary>
        private ROElement m_RoElement = null;

        /// <summary>
        /// Происходит ли инициализация свойств
        /// </summary>
        private bool InitData = false;

        /// <summary>
        /// Buffer of deleted inputs
        /// </summary>
        private List<BlockConnector> DeletedConnectors = new List<BlockConnector>();

        /// <summary>
        /// Column positions in dataGridViewInputs: the connector number, then its label.
        /// </summary>
        private const int InputNumberIndex = 0;

        private const int InputLabelIndex = 1;

        /// <summary>
        /// Column positions in dataGridViewOutputs, in the order the RO setter fills them: number,
        /// bit, label, name; several handlers use the same positions as literal indices.
        /// </summary>
        private const int OutputNumberIndex = 0;

        private const int OutputBitNumberIndex = 1;

        private const int OutputLabelIndex = 2;

        private const int OutputNameIndex = 3;

        /// <summary>
        /// Suffixes appended to the first output's name for the three outputs generated when TRO is
        /// checked.
        /// </summary>
        private string[] troname = new string[] { "A", "B", "C" };

        /// <summary>
        /// Backing store for LibraryElements; the combo items are built from it when it is
        /// assigned.
        /// </summary>
        private List<LogicSchemeObject> _libraryElements = null;

        /// <summary>
        /// Режим редактирования
        /// </summary>
        private bool m_ReadOnly = false;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.GroupBox groupBoxInputs;
        private System.Windows.Forms.GroupBox groupBoxOutputs;
        private DataGridView dataGridViewOutputs;
        private DataGridView dataGridViewInputs;
        private Label labelWord;
        private TextBox textBoxNick;
        private Label labelNick;
        private TextBox textBoxInParamsString;
        private Label labelInParamsString;

        /// <summary>
        /// Set once the word controls have been hidden in User mode, so later calls to
        /// UpdateOperationsEnabled do not shift the layout again.
        /// </summary>
        private bool elementsHidden = false;
        private NumericUpDown numericUpDownWord;
        private CheckBox checkBoxTRO;
        private ComboBox comboBoxElements;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        /// <summary>
        /// Output grid columns, matching the Output...Index constants.
        /// </summary>
        private DataGridViewTextBoxColumn ColumnOutNumber;
        private DataGridViewTextBoxColumn BitNumberColumn;
        private DataGridViewTextBoxColumn ColumnOutLabel;
        private DataGridViewTextBoxColumn ColumnOutName;
        /// <summary>
        /// Input grid columns, matching the Input...Index constants.
        /// </summary>
        private DataGridViewTextBoxColumn ColumnInNumber;
        private DataGridViewTextBoxColumn ColumnLabel;

        #endregion

        #region Properties

        /// <summary>
        /// Список элементов из библиотеки для редактирования
        /// </summary>
        public List<LogicSchemeObject> LibraryElements
        {
            get
            {
                return _libraryElements;
            }
            set
            {
                _libraryElements = value;
                // Items are cleared even for null, so a null list leaves the combo empty.
                comboBoxElements.Items.Clear();
                if (_libraryElements != null)
                {
                    // InitData keeps comboBoxElements_SelectedIndexChanged from writing bits into
                    // the output grid while items are added.
                    InitData = true;
                    // Only ROElement entries are offered; each item keeps the element's name and
                    // the bit number of its first output, or -1 when it has none.
                    comboBoxElements.Items.AddRange(
                        LibraryElements.OfType<ROElement>()
                                       .Select(ro => new ROInfo(ro.Name, ro.Outputs.Count > 0 ? ro.Outputs[0].BitNumber : -1)).ToArray());
                    InitData = false;
                }
            }
        }

        /// <summary>
        /// Редактируемый объект
        /// </summary>
        public ROElement RO
        {
            get
            {
                return m_RoElement;
            }
            set
            {
                m_RoElement = value;
                // Assigning null only clears the field; the controls keep what they show.
                if (m_RoElement != null)
                {
                    InitData = true;
                    // Заполнение таблицы входов
                    foreach (BlockConnector inConnector in m_RoElement.Inputs)
                    {
                        // Each row's Tag holds its connector, so OK can update it and a deleted
                        // row can be queued in DeletedConnectors.
                        var rowIndex = dataGridViewInputs.Rows.Add(inConnector.InOutNumber, inConnector.Label);
                        dataGridViewInputs.Rows[rowIndex].Tag = inConnector;
                    }

                    // Заполнение таблицы выходов
                    foreach (BlockConnector outConnector in m_RoElement.Outputs)
                    {
                        // Output rows carry their connector too, although OK rebuilds all outputs
                        // from the cell values.
                        var rowIndex = dataGridViewOutputs.Rows.Add(outConnector.InOutNumber, outConnector.BitNumber, outConnector.Label, outConnector.InOutName);
                        dataGridViewOutputs.Rows[rowIndex].Tag = outConnector;
                    }

                    textBoxInParamsString.Text = m_RoElement.InParamNamesText;
                    textBoxNick.Text = m_RoElement.ProtectNickNameText;
                    numericUpDownWord.Value = m_RoElement.Word;
                    
                    // FindString returns the first item whose text begins with the element name,
                    // ignoring case, or -1 when none does.
                    comboBoxElements.SelectedIndex = comboBoxElements.FindString(m_RoElement.Name);
                    if (comboBoxElements.SelectedIndex < 0)
                    {
                        // Fallback by bit: an item matches when its Bit equals an output's
                        // BitNumber plus Word times 16, checking output 0 and, with at least four
                        // outputs, output 3. For example Word 2 and BitNumber 5 give 5 + 32 = 37.
                        var i = 0;
                        foreach (ROInfo ro in comboBoxElements.Items)
                        {
                            if ((m_RoElement.Outputs.Count > 0 && ro.Bit == m_RoElement.Outputs[0].BitNumber + (m_RoElement.Word << 4)) ||
                            (m_RoElement.Outputs.Count >= 4 && ro.Bit == m_RoElement.Outputs[3].BitNumber + (m_RoElement.Word << 4)))
                            {
                                comboBoxElements.SelectedIndex = i; break;
                            }
                            i++;
                        }
                    }

                    // Проверка TRO
                    if (m_RoElement.Name.ToUpper().StartsWith("TRO", StringComparison.Ordinal))
                    {
                        // More than one output means the element is already in the four-output TRO
                        // layout; the CheckedChanged handler ignores this change because InitData
                        // is set.
                        checkBoxTRO.Checked = m_RoElement.Outputs.Count > 1;
                        // Удаление невозможных для этого режима типов элементов
                        if (!string.IsNullOrEmpty(comboBoxElements.Text))
                            for (var i = 0; i < comboBoxElements.Items.Count; )
                                if (!comboBoxElements.Items[i].ToString().ToUpper().StartsWith("TRO", StringComparison.Ordinal))
                                    comboBoxElements.Items.RemoveAt(i);
                                else i++;
                    }
                    else if (m_RoElement.Name.ToUpper().StartsWith("RO", StringComparison.Ordinal))
                    {
                        // Удаление невозможных для этого режима типов элементов
                        if (!comboBoxElements.Text.Equals(string.Empty))
                            for (var i = 0; i < comboBoxElements.Items.Count; )
                                if (comboBoxElements.Items[i].ToString().ToUpper().StartsWith("TRO", StringComparison.Ordinal))
                                    comboBoxElements.Items.RemoveAt(i);
                                else i++;


                        // Names starting with RO never use the TRO layout, so the check box is
                        // hidden and both groups move up by the gap it occupied, shrinking the
                        // form by the same amount.
                        checkBoxTRO.Visible = false;
                        var off = groupBoxInputs.Top - checkBoxTRO.Top;
                        groupBoxInputs.Top -= off;
                        groupBoxOutputs.Top -= off;
                        this.Height -= off;
                    }

                    if (m_RoElement.Inputs.Count == 0)
                    {
                        // With no inputs, the inputs group is hidden and its height taken out of
                        // the form.
                        groupBoxInputs.Visible = false;
                        var anchor = groupBoxOutputs.Anchor;
                        // The outputs group is anchored to the top only while the form shrinks, so
                        // the resize does not stretch or move it; its own anchors are restored
                        // afterwards.
                        groupBoxOutputs.Anchor = AnchorStyles.Top;
                        groupBoxOutputs.Top -= groupBoxInputs.Height;
                        this.Height -= groupBoxInputs.Height;
                        groupBoxOutputs.Anchor = anchor;
                    }

                    InitData = false;
                    // logicalElement is a base-class member; it receives the element only after
                    // all controls are filled.
                    logicalElement = value;
                }
            }
        }

        /// <summary>
        /// Признак редактирования (да / нет)
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                m_ReadOnly = value;
                // Control states are reapplied at once, so ReadOnly may be set before or after the
                // form is shown.
                UpdateOperationsEnabled();
            }
        }

        #endregion

        #region Constructors

        public ROPropertiesForm()
            : base(2, -1)
        {
            InitializeComponent();
            // Runs before ReadOnly can be set, so at this point only the rights mode can lock the
            // controls.
            UpdateOperationsEnabled();
            // The grids are handed to the base form through its DataGridViewOutputs and
            // DataGridViewInputs properties.
            DataGridViewOutputs = dataGridViewOutputs;
            DataGridViewInputs = dataGridViewInputs;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Обновление состояния кнопок редактирования схем
        /// </summary>
        private void UpdateOperationsEnabled()
        {
            // User rights lock the same controls as the ReadOnly flag, but the grids' own ReadOnly
            // below follows the flag alone.
            var isReadonly = ReadOnly || Commons.AppFormMode == FormRightsMode.User; 
            comboBoxElements.Enabled = !isReadonly;
            textBoxInParamsString.ReadOnly = isReadonly;
            textBoxNick.ReadOnly = isReadonly;
            // Column 3 is the output name column.
            dataGridViewOutputs.Columns[3].ReadOnly = isReadonly;
            numericUpDownWord.Enabled = !isReadonly;
            checkBoxTRO.Enabled = !isReadonly;
            dataGridViewInputs.AllowUserToAddRows = !isReadonly;
            dataGridViewInputs.AllowUserToDeleteRows = !isReadonly;
            dataGridViewOutputs.AllowUserToAddRows = !isReadonly;
            dataGridViewOutputs.AllowUserToDeleteRows = !isReadonly;
            dataGridViewInputs.ReadOnly = ReadOnly;
            dataGridViewOutputs.ReadOnly = ReadOnly;

            switch (Commons.AppFormMode)
            {
                case FormRightsMode.User:
                    // Only User mode changes the layout; the elementsHidden guard keeps the upward
                    // shift from repeating when this runs again from the ReadOnly setter.
                    if (!elementsHidden)
                    {
                        labelWord.Visible = false;
                        numericUpDownWord.Visible = false;
                        // The shift is the distance from the word field to the TRO check box, so
                        // the check box takes the word field's place and the groups and form
                        // follow.
                        var off = checkBoxTRO.Top - numericUpDownWord.Top;
                        Height -= off;
                        checkBoxTRO.Top -= off;
                        groupBoxInputs.Top -= off;
                        groupBoxOutputs.Top -= off;
                        elementsHidden = true;
                    }
                    // Column 1 holds the output bit numbers, which User mode does not show.
                    dataGridViewOutputs.Columns[1].Visible = false;
                    break;
                case FormRightsMode.LogicSim:
                    break;
                case FormRightsMode.Expert:
                    break;
            }
        }

        /// <summary>
        /// Изменение списка входов
        /// </summary>
        private void dataGridViewInputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // The row above the added one gets e.RowIndex - 1 as its number. For example, with
            // rows 0 and 1 filled, typing into row 2 adds a new line at 3 and row 2 receives 2.
            // Skipped while InitData fills numbers from connectors, and for index 0.
            if (!InitData && e.RowIndex > 0)
            {
                dataGridViewInputs.Rows[e.RowIndex - 1].Cells[0].Value = e.RowIndex - 1;
            }
        }

        private void dataGridViewInputs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Изменение списка выходов
        /// </summary>
        private void dataGridViewOutputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Same numbering rule for output rows.
            if (!InitData && e.RowIndex > 0)
            {
                dataGridViewOutputs.Rows[e.RowIndex - 1].Cells[0].Value = e.RowIndex - 1;
            }
        }

        /// <summary>
        /// Обработчик кнопки OK
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Changes reach the element only here; Cancel has no handler, so edits left in the
            // controls are dropped. With no element assigned, nothing is written.
            if (m_RoElement != null)
            {
                // Изменение имени
                if (comboBoxElements.SelectedIndex >= 0)
                    m_RoElement.Name = comboBoxElements.Text.Trim();

                // Изменение имен входных параметров
                m_RoElement.InParamNamesText = textBoxInParamsString.Text.Trim();

                // Изменение строки защит biCPU
                m_RoElement.ProtectNickNameText = textBoxNick.Text;

                // Bit-слово
                m_RoElement.Word = (int)numericUpDownWord.Value;

                // Rows without a Tag were added by the user and become new inputs with bit -1 and
                // an empty name. Tagged rows update their connector's label and number, keeping
                // its bit and name.
                foreach (DataGridViewRow row in dataGridViewInputs.Rows)
                    if (!row.IsNewRow)
                    {
                        // The number cell holds a boxed int or null; null gives -1.
                        var number = (int?)row.Cells[InputNumberIndex].Value ?? -1;
                        var label = (row.Cells[InputLabelIndex].Value ?? string.Empty).ToString();
                        if (row.Tag == null)
                        {
                            m_RoElement.AddInput(label, -1, "", number);
                        }
                        else
                        {
                            if ((row.Tag is BlockConnector))
                            {
                                BlockConnector blockConnector = (BlockConnector)row.Tag;
                                blockConnector.UpdateProperties(label, blockConnector.BitNumber, blockConnector.InOutName,
                                                                number, null, true);
                            }
                        }
                    }

                // Возврат bit'ов в резерв
                DeletedConnectors.AddRange(m_RoElement.Outputs);
                // Removal covers connectors deleted from the grids and every current output, so
                // outputs are recreated below in row order rather than updated.
                foreach (var c in DeletedConnectors)
                    m_RoElement.RemoveConnector(c);

                // Each output row is added as a fresh connector, whether or not it had a Tag.
                foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                    if (!row.IsNewRow)
                    {
                        var number = (int?)row.Cells[OutputNumberIndex].Value ?? -1;
                        // int.TryParse accepts both int cells and text typed by the user. A
                        // missing or non-numeric bit becomes -1.
                        int bit;
                        if (!int.TryParse(Convert.ToString(row.Cells[OutputBitNumberIndex].Value), out bit)) bit = -1;
                        var label = (row.Cells[OutputLabelIndex].Value ?? string.Empty).ToString();
                        // Empty label and name cells become empty strings.
                        var name = (row.Cells[OutputNameIndex].Value ?? string.Empty).ToString();
                        m_RoElement.AddOutput(label, bit, name, number);
                    }
            }
        }

        #endregion

        /// <summary>
        /// Обработчик кнопки удаления
        /// </summary>
        private void dataGridViewInputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Shared by both grids through the designer wiring, so it works on the sender. Rows
            // after the deleted one move down by one number: deleting row 1 of 0,1,2,3 turns 2 and
            // 3 into 1 and 2. The new-row line has no number and is skipped.
            var dataGridView = (DataGridView)sender;
            for (var i = e.Row.Index + 1; i < dataGridView.Rows.Count; i++)
                if (dataGridView.Rows[i].Cells[0].Value != null)
                    dataGridView.Rows[i].Cells[0].Value = Convert.ToInt32(dataGridView.Rows[i].Cells[0].Value) - 1;
            // A tagged row is an existing connector and is queued for removal by OK; untagged rows
            // were never added to the element.
            if (e.Row.Tag != null)
                DeletedConnectors.Add((BlockConnector)e.Row.Tag);
        }

        /// <summary>
        /// Turning TRO on builds the four-output layout from the first output row; turning it off
        /// keeps only the row that held the original output. Nothing happens while InitData is set.
        /// </summary>
        private void checkBoxTRO_CheckedChanged(object sender, EventArgs e)
        {
            if (!InitData)
            {
                if (checkBoxTRO.Checked)
                {
                    var bit = 0;
                    var label = string.Empty;
                    var labelIsDef = false;
                    var name = string.Empty;
                    // RowCount includes the new-row line when adding is allowed, so a grid with
                    // only that line still takes this branch and reads empty values.
                    if (dataGridViewOutputs.RowCount > 0)
                    {
                        // The cell may hold a boxed int or text typed by the user; anything
                        // that does not parse gives 0.
                        bit = dataGridViewOutputs.Rows[0].Cells[OutputBitNumberIndex].Value != null && int.TryParse(dataGridViewOutputs.Rows[0].Cells[OutputBitNumberIndex].Value.ToString(), out bit) ? bit : 0;
                        label = dataGridViewOutputs.Rows[0].Cells[OutputLabelIndex].Value != null ? dataGridViewOutputs.Rows[0].Cells[OutputLabelIndex].Value.ToString().Trim() : string.Empty;
                        name = dataGridViewOutputs.Rows[0].Cells[OutputNameIndex].Value != null ? dataGridViewOutputs.Rows[0].Cells[OutputNameIndex].Value.ToString().Trim() : string.Empty;
                        // With a first row present, three rows are inserted above it so it becomes
                        // row 3; otherwise four new rows are inserted.
                        labelIsDef = true;
                    }
                    // Добавление 3 выходов
                    for (var i = 0; i < (labelIsDef ? 3 : 4); i++)
                        dataGridViewOutputs.Rows.Insert(0, i, 0, "", "");

                    // Установление номеров выходов
                    for (var i = 0; i < 4; i++)
                        dataGridViewOutputs.Rows[i].Cells[0].Value = i;

                    // Установление bit'ов выходов
                    for (var i = 0; i < 3; i++)
                    {
                        // Rows 0 to 2 get the base bit plus 16, 32 and 48, and bit ends at base
                        // plus 48; base 5 gives 21, 37 and 53.
                        dataGridViewOutputs.Rows[i].Cells[1].Value = bit + 16;
                        bit += 16;
                    }
                    //set textbox defaults
                    for (var i = 0; i < 3; i++)
                    {
                        // Output names become the first row's name followed by A, B and C.
                        dataGridViewOutputs.Rows[i].Cells[3].Value = name+troname[i];
                    }

                    // Добавление номера в названии выхода
                    if (!string.IsNullOrEmpty(label))
                    {
                        // The label's last dot-separated part is read as a number and the prefix
                        // up to and including the last dot is kept. For example, "K.7" gives
                        // prefix "K." and 7, so rows 2, 1 and 0 get K.6, K.5 and K.4, while row 3
                        // keeps K.7. A non-numeric part throws, the catch turns it into -1, and
                        // the labels stay unchanged.
                        var labNo = -1;
                        var lab = label.Split('.');
                        var labBeg = label.Substring(0, label.LastIndexOf(".") + 1);
                        try
                        {
                            labNo = Convert.ToInt32(lab[lab.Length - 1]);
                        }
                        catch (Exception)
                        {
                            labNo = -1;
                        }
                        if (labNo > 0)
                        {
                            for (var i = 2; i >= 0; i--)
                            {
                                var cell = dataGridViewOutputs.Rows[i].Cells[2];
                                cell.Value = labBeg + (--labNo).ToString();
                            }
                        }
                    }

                    // Установление bit'а последнего выхода
                    dataGridViewOutputs.Rows[3].Cells[1].Value = bit - 48;
                    // Row 3 has just been set back to the base bit (base plus 48 minus 48).
                    // Setting RowCount to 5 keeps the four TRO outputs and the row after them, and
                    // drops the rest.
                    dataGridViewOutputs.RowCount = 5;
                }
                else
                {
                    // All rows except the last two are removed. From the five-row TRO layout, the
                    // three generated rows go, and the original output row, now at index 0, stays
                    // with the row after it.
                    if (dataGridViewOutputs.RowCount > 2)
                    {
                        for (int i = dataGridViewOutputs.RowCount - 2, j = 0; j < i; j++)
                        {
                            dataGridViewOutputs.Rows.RemoveAt(0);
                        }
                    }
                    // The kept row is renumbered 0 and the grid is set to two rows.
                    dataGridViewOutputs.Rows[0].Cells[0].Value = 0;
                    dataGridViewOutputs.RowCount = 2;
                }
                
            }
        }

        /// <summary>
        /// A library pick copies the item's Bit into the output bit cells, but only after the form
        /// is filled. With the check box hidden or TRO unchecked, only row 0 changes. With TRO
        /// checked and at least four rows, rows 0 to 2 get Bit plus 16, 32 and 48, as in
        /// checkBoxTRO_CheckedChanged, and row 3 gets Bit itself.
        /// </summary>
        private void comboBoxElements_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InitData && comboBoxElements.SelectedItem != null)
            {
                if (!checkBoxTRO.Visible)
                {
                    if (dataGridViewOutputs.RowCount > 0)
                        dataGridViewOutputs.Rows[0].Cells[OutputBitNumberIndex].Value = ((ROInfo)comboBoxElements.SelectedItem).Bit;
                }
                else
                {
                    if (checkBoxTRO.Checked)
                    {
                        if (dataGridViewOutputs.RowCount >= 4)
                        {
                            var bit = ((ROInfo)comboBoxElements.SelectedItem).Bit;
                            for (var i = 0; i < 3; i++)
                            {
                                dataGridViewOutputs.Rows[i].Cells[OutputBitNumberIndex].Value = bit + 16;
                                bit += 16;
                            }
                            // Установление bit'а последнего выхода
                            dataGridViewOutputs.Rows[3].Cells[OutputBitNumberIndex].Value = bit - 48;
                        }
                    }
                    else
                    {
                        if (dataGridViewOutputs.RowCount > 0)
                            dataGridViewOutputs.Rows[0].Cells[OutputBitNumberIndex].Value = ((ROInfo)comboBoxElements.SelectedItem).Bit;
                    }
                }
            }
        }

        #region Settings

        /// <summary>
        /// Описывает RO
        /// </summary>
        private class ROInfo
        {
            /// <summary>
            /// Display text of the combo item; ToString returns it, so FindString and the TRO
            /// prefix filters match on it.
            /// </summary>
            public string Name;
            /// <summary>
            /// Bit number of the library element's first output, or -1 when it had none; copied
            /// into the output bit cells when the item is selected.
            /// </summary>
            public int Bit;

            public ROInfo()
            {
                Name = "RO";
                Bit = 0;
            }

            public ROInfo(string name, int bit)
            {
                Name = name;
                Bit = bit;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container's components are disposed before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ROPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.comboBoxElements = new System.Windows.Forms.ComboBox();
            this.checkBoxTRO = new System.Windows.Forms.CheckBox();
            this.numericUpDownWord = new System.Windows.Forms.NumericUpDown();
            this.labelWord = new System.Windows.Forms.Label();
            this.textBoxNick = new System.Windows.Forms.TextBox();
            this.labelNick = new System.Windows.Forms.Label();
            this.textBoxInParamsString = new System.Windows.Forms.TextBox();
            this.labelInParamsString = new System.Windows.Forms.Label();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
            this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BitNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
            this.ColumnInNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.panelControl = new System.Windows.Forms.Panel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWord)).BeginInit();
            this.groupBoxOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
            this.groupBoxInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.comboBoxElements);
            this.panelData.Controls.Add(this.checkBoxTRO);
            this.panelData.Controls.Add(this.numericUpDownWord);
            this.panelData.Controls.Add(this.labelWord);
            this.panelData.Controls.Add(this.textBoxNick);
            this.panelData.Controls.Add(this.labelNick);
            this.panelData.Controls.Add(this.textBoxInParamsString);
            this.panelData.Controls.Add(this.labelInParamsString);
            this.panelData.Controls.Add(this.groupBoxOutputs);
            this.panelData.Controls.Add(this.groupBoxInputs);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // comboBoxElements
            // 
            resources.ApplyResources(this.comboBoxElements, "comboBoxElements");
            this.comboBoxElements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxElements.FormattingEnabled = true;
            this.comboBoxElements.Name = "comboBoxElements";
            this.comboBoxElements.SelectedIndexChanged += new System.EventHandler(this.comboBoxElements_SelectedIndexChanged);
            // 
            // checkBoxTRO
            // 
            resources.ApplyResources(this.checkBoxTRO, "checkBoxTRO");
            this.checkBoxTRO.Name = "checkBoxTRO";
            this.checkBoxTRO.UseVisualStyleBackColor = true;
            this.checkBoxTRO.CheckedChanged += new System.EventHandler(this.checkBoxTRO_CheckedChanged);
            // 
            // numericUpDownWord
            // 
            resources.ApplyResources(this.numericUpDownWord, "numericUpDownWord");
            this.numericUpDownWord.Name = "numericUpDownWord";
            // 
            // labelWord
            // 
            resources.ApplyResources(this.labelWord, "labelWord");
            this.labelWord.Name = "labelWord";
            // 
            // textBoxNick
            // 
            resources.ApplyResources(this.textBoxNick, "textBoxNick");
            this.textBoxNick.Name = "textBoxNick";
            // 
            // labelNick
            // 
            resources.ApplyResources(this.labelNick, "labelNick");
            this.labelNick.Name = "labelNick";
            // 
            // textBoxInParamsString
            // 
            resources.ApplyResources(this.textBoxInParamsString, "textBoxInParamsString");
            this.textBoxInParamsString.Name = "textBoxInParamsString";
            // 
            // labelInParamsString
            // 
            resources.ApplyResources(this.labelInParamsString, "labelInParamsString");
            this.labelInParamsString.Name = "labelInParamsString";
            // 
            // groupBoxOutputs
            // 
            resources.ApplyResources(this.groupBoxOutputs, "groupBoxOutputs");
            this.groupBoxOutputs.Controls.Add(this.dataGridViewOutputs);
            this.groupBoxOutputs.Name = "groupBoxOutputs";
            this.groupBoxOutputs.TabStop = false;
            // 
            // dataGridViewOutputs
            // 
            this.dataGridViewOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOutNumber,
            this.BitNumberColumn,
            this.ColumnOutLabel,
            this.ColumnOutName});
            resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
            this.dataGridViewOutputs.Name = "dataGridViewOutputs";
            this.dataGridViewOutputs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewOutputs_RowsAdded);
            this.dataGridViewOutputs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewInputs_UserDeletingRow);
            // 
            // ColumnOutNumber
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutNumber.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnOutNumber.Frozen = true;
            resources.ApplyResources(this.ColumnOutNumber, "ColumnOutNumber");
            this.ColumnOutNumber.Name = "ColumnOutNumber";
            this.ColumnOutNumber.ReadOnly = true;
            // 
            // BitNumberColumn
            // 
            resources.ApplyResources(this.BitNumberColumn, "BitNumberColumn");
            this.BitNumberColumn.Name = "BitNumberColumn";
            // 
            // ColumnOutLabel
            // 
            resources.ApplyResources(this.ColumnOutLabel, "ColumnOutLabel");
            this.ColumnOutLabel.Name = "ColumnOutLabel";
            // 
            // ColumnOutName
            // 
            this.ColumnOutName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnOutName, "ColumnOutName");
            this.ColumnOutName.Name = "ColumnOutName";
            // 
            // groupBoxInputs
            // 
            resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
            this.groupBoxInputs.Controls.Add(this.dataGridViewInputs);
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.TabStop = false;
            // 
            // dataGridViewInputs
            // 
            this.dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInNumber,
            this.ColumnLabel});
            resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
            this.dataGridViewInputs.Name = "dataGridViewInputs";
            this.dataGridViewInputs.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInputs_CellContentClick);
            this.dataGridViewInputs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewInputs_RowsAdded);
            this.dataGridViewInputs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewInputs_UserDeletingRow);
            // 
            // ColumnInNumber
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnInNumber.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ColumnInNumber, "ColumnInNumber");
            this.ColumnInNumber.Name = "ColumnInNumber";
            this.ColumnInNumber.ReadOnly = true;
            // 
            // ColumnLabel
            // 
            this.ColumnLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnLabel, "ColumnLabel");
            this.ColumnLabel.Name = "ColumnLabel";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // ROPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ROPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWord)).EndInit();
            this.groupBoxOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
            this.groupBoxInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
