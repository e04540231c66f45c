/*
 * Two WinForms dialogs edit elements of a logic scheme. FramePropertiesView takes a Frame through
 * LogicSchemeElement, shows its Name in a text box, and writes the text back only when the dialog
 * closes with OK. UserLogicalElementPropertiesView fills two grids with the inputs and outputs of
 * a UserLogicalElement and tags each row with its existing connector. Rows the user deletes queue
 * their connector for removal, untagged rows become new connectors on save, and the name and label
 * cells are then copied back to the connectors by position. Ctrl+V pastes clipboard lines down a
 * name or label column and grows the grid when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    /// <summary>
    /// LogicSchemeElement must be set before the dialog closes with OK, because the closing handler
    /// passes Frame to SaveProperties, which throws on null.
    /// </summary>
    public class FramePropertiesView : Form, ILogicSchemeElementPropertiesView
    {
        private Button btnCancel;
        private Button btnOK;
        private Label label1;
        private TextBox txtBxTitle;
        private Panel panel1;
        private Label label2;
        private Label label3;
        private GroupBox groupBox1;
        private IContainer components = null;

        /// <summary>
        /// The getter returns null until a value is set. The setter throws ArgumentNullException
        /// for null and ArgumentException for any non-Frame, and on success copies the frame's Name
        /// into the title box.
        /// </summary>
        public LogicSchemeObject LogicSchemeElement
        {
            get
            {
                return Frame;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                Frame = value as Frame;
                if (Frame == null)
                    throw new ArgumentException("Must be a Frame.", "value");

                LoadProperties(Frame);
            }
        }
        private Frame Frame { get; set; }
        

        public FramePropertiesView()
        {
            InitializeComponent();
        }

        private void LoadProperties(LogicSchemeObject logicSchemeElement)
        {
            if (logicSchemeElement == null)
                throw new ArgumentNullException("logicSchemeElement");

            txtBxTitle.Text = logicSchemeElement.Name;
        }

        private void SaveProperties(LogicSchemeObject logicSchemeElement)
        {
            if (logicSchemeElement == null)
                throw new ArgumentNullException("logicSchemeElement");                

            logicSchemeElement.Name = txtBxTitle.Text;
        }

        /// <summary>
        /// Only an OK result writes the text back. OK is both btnOK's DialogResult and the
        /// AcceptButton, so Enter also saves, while Cancel, Escape and the close box leave Name
        /// unchanged.
        /// </summary>
        private void FramePropertiesView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                SaveProperties(Frame);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button's DialogResult makes a click close the modal dialog with that result, which
        /// FramePropertiesView_FormClosing then reads.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FramePropertiesView));
            btnCancel = new Button();
            btnOK = new Button();
            label1 = new Label();
            txtBxTitle = new TextBox();
            panel1 = new Panel();
            label3 = new Label();
            label2 = new Label();
            groupBox1 = new GroupBox();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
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
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // txtBxTitle
            // 
            resources.ApplyResources(txtBxTitle, "txtBxTitle");
            txtBxTitle.Name = "txtBxTitle";
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.Window;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label2);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(txtBxTitle);
            groupBox1.Controls.Add(label1);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // FramePropertiesView
            // 
            AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(groupBox1);
            Controls.Add(panel1);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FramePropertiesView";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += FramePropertiesView_FormClosing;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// The grids and the label column index are handed to ElementPropertiesViewBase, which loads
    /// and saves the common element properties.
    /// </summary>
    public class UserLogicalElementPropertiesView : ElementPropertiesViewBase
    {
        private DataGridView dataGridViewPaste;
        private Button cancelButton;
        private Button okButton;
        private Label label1;
        private TextBox nameTextBox;
        private TextBox decoratorTextBox;
        private Label label2;
        private GroupBox inputGroupBox;
        private DataGridView inputsDataGridView;
        private GroupBox outputGroupBox;
        private DataGridView outputsDataGridView;
        private TableLayoutPanel tableLayoutPanel1;
        private DataGridViewTextBoxColumn inputNumberColumn;
        private DataGridViewTextBoxColumn inputNameColumn;
        private DataGridViewTextBoxColumn inputLabelColumn;
        private DataGridViewTextBoxColumn outputNumberColumn;
        private DataGridViewTextBoxColumn outputNameColumn;
        private DataGridViewTextBoxColumn outputLabelColumn;
        private IContainer components = null;

        /// <summary>
        /// The base property is assigned first. The explicit cast then throws InvalidCastException
        /// when the value is not a LogicalElement.
        /// </summary>
        public LogicSchemeObject logicSchemeElement
        {
            get { return LogicSchemeElement; }
            set
            {
                LogicSchemeElement = value;
                logicalElement = (LogicalElement)value;
            }
        }

        /// <summary>
        /// UserDeletingRow collects the connectors of deleted rows here. They are removed from the
        /// element only in SaveElementProperties.
        /// </summary>
        private readonly IList<BlockConnector> _removingConnectors = new List<BlockConnector>();

        public UserLogicalElementPropertiesView()       
        {            
            InitializeComponent();
            DataGridViewOutputs = outputsDataGridView;
            DataGridViewInputs = inputsDataGridView;
            
            // Column 2 holds labels in both grids. PasteData compares against this index to decide
            // whether a paste needs label validation.
            _labelColumnIndex = 2;

            RegisterElementProperties(new[] { "Name", "Decorator"});
            
            // In User rights mode both grids are read-only and rows can't be added or deleted.
            // PasteData also returns early for a read-only grid.
            inputsDataGridView.ReadOnly = outputsDataGridView.ReadOnly = Commons.AppFormMode.Equals(FormRightsMode.User);
            if (inputsDataGridView.ReadOnly)
                inputsDataGridView.AllowUserToDeleteRows = outputsDataGridView.AllowUserToDeleteRows = inputsDataGridView.AllowUserToAddRows = outputsDataGridView.AllowUserToAddRows = false;            
        }

        /// <summary>
        /// Row i is tagged with connector i, so a tagged row stands for an existing connector and
        /// an untagged row for a new one. Each Rows.Add raises RowsAdded, whose handler renumbers
        /// the rows through ReenumerateNumbers.
        /// </summary>
        protected override void LoadElementProperties(LogicSchemeObject element)
        {
            base.LoadElementProperties(element);
            var userElement = (UserLogicalElement)element;

            int i = 0;
            foreach (var item in userElement.Inputs)
            {
                inputsDataGridView.Rows.Add(new object[] { i, item.InOutName, item.Label });
                inputsDataGridView.Rows[i].Tag = userElement.Inputs[i];
                i += 1;
            }

            i = 0;
            foreach (var item in userElement.Outputs)
            {
                outputsDataGridView.Rows.Add(new object[] { i, item.InOutName, item.Label });
                outputsDataGridView.Rows[i].Tag = userElement.Outputs[i];
                i += 1;
            }
        }
        
        /// <summary>
        /// Queued deletions run first, then new rows are added, then grid text is copied. The copy
        /// pairs connectors with rows by position, so the element's lists must match the grid's row
        /// order by then.
        /// </summary>
        protected override void SaveElementProperties(LogicSchemeObject element)
        {
            base.SaveElementProperties(element);

            var userElement = (UserLogicalElement)element;

            _removingConnectors.Each(userElement.RemoveConnectorAndItsInOutElement);

            UpdateInputs(userElement);
            UpdateOutputs(userElement);
        }

        /// <summary>
        /// The loop skips the placeholder row and rows tagged with an existing connector, and
        /// passes the row index to AddInputAndItsInElement. For example, three tagged rows followed
        /// by two typed rows give calls with 3 and 4.
        /// </summary>
        private void UpdateInputs(UserLogicalElement userElement)
        {
            for (int i = 0; i < inputsDataGridView.Rows.Count; i++)
            {
                var row = inputsDataGridView.Rows[i];
                if (row.IsNewRow || row.Tag != null)
                    continue;

                userElement.AddInputAndItsInElement(i);
            }

            UpdateConnectorsPropertiesFromGrid(userElement.Inputs, inputsDataGridView);
        }

        /// <summary>
        /// This mirrors UpdateInputs for the outputs grid, using AddOutputAndItsOutElement.
        /// </summary>
        private void UpdateOutputs(UserLogicalElement userElement)
        {
            for (int i = 0; i < outputsDataGridView.Rows.Count; i++)
            {
                var row = outputsDataGridView.Rows[i];
                if (row.IsNewRow || row.Tag != null) 
                    continue;
                
                userElement.AddOutputAndItsOutElement(i);
            }

            UpdateConnectorsPropertiesFromGrid(userElement.Outputs, outputsDataGridView);            
        }

        /// <summary>
        /// The n-th connector is paired with grid row n, reading column 1 as its name and column 2
        /// as its label, with null cells read as empty strings. BitNumber is kept and n is passed
        /// as the connector's position. More connectors than rows would index past the grid.
        /// </summary>
        private static void UpdateConnectorsPropertiesFromGrid(IEnumerable<BlockConnector> connectors, DataGridView grid)
        {
            var index = 0;
            foreach (var connector in connectors)
            {
                var label = (grid.Rows[index].Cells[2].Value ?? string.Empty).ToString();
                var name = (grid.Rows[index].Cells[1].Value ?? string.Empty).ToString();
                connector.UpdateProperties(label, connector.BitNumber, name, index, null, true);
                index += 1;
            }
        }

        /// <summary>
        /// Trims the entered text once the box passes validation, so the value read later has no
        /// surrounding spaces.
        /// </summary>
        private void nameTextBox_Validated(object sender, EventArgs e)
        {
            nameTextBox.Text = nameTextBox.Text.Maybe(x => x.Trim(), string.Empty);
        }

        private void decoratorTextBox_Validated(object sender, EventArgs e)
        {
            decoratorTextBox.Text = decoratorTextBox.Text.Maybe(x => x.Trim(), string.Empty);            
        }

        /// <summary>
        /// This is hooked only to the inputs grid. Setting ParsingApplied makes the grid keep this
        /// trimmed string instead of running its own parsing.
        /// </summary>
        private void inputsDataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            e.Value = e.Value.Maybe(x => x.As<string>().Trim(), string.Empty);        
            e.ParsingApplied = true;
        }

        /// <summary>
        /// This fires only for deletions made by the user. Untagged rows have no connector yet, so
        /// there is nothing to queue for them.
        /// </summary>
        private void UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (e.Row.Tag != null)
                _removingConnectors.Add((BlockConnector)e.Row.Tag);
        }

        /// <summary>
        /// Renumbering after every removal keeps the numbers contiguous.
        /// </summary>
        private void RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {            
            ReenumerateNumbers();
        }

        private void RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {  
            ReenumerateNumbers();
        }

        /// <summary>
        /// Перенумеровывает строки в DataGridView
        /// </summary>
        private void ReenumerateNumbers()
        {
            // перенумеровка
            for (int i = 0; i < inputsDataGridView.Rows.Count - 1; i++)
                inputsDataGridView.Rows[i].Cells[0].Value = i+1;

            // Count - 1 leaves out the last row, which is the new-row placeholder while adding
            // rows is allowed. For example, three data rows plus the placeholder are numbered 1, 2
            // and 3.
            for (int i = 0; i < outputsDataGridView.Rows.Count - 1; i++)
                outputsDataGridView.Rows[i].Cells[0].Value = i + 1;
        }

        /// <summary>
        /// The paste target comes from the dataGridViewPaste field set by the KeyDown handlers.
        /// Exactly one cell in the name or label column must be selected.
        /// </summary>
        private void PasteData()
        {
            if (dataGridViewPaste == null || dataGridViewPaste.ReadOnly)
                return;

            if(dataGridViewPaste.SelectedCells.Count != 1 || (dataGridViewPaste.SelectedCells[0].ColumnIndex != 1 && dataGridViewPaste.SelectedCells[0].ColumnIndex != 2))
                return;

            var rowIndex = dataGridViewPaste.SelectedCells[0].RowIndex;
            var columnIndex = dataGridViewPaste.SelectedCells[0].ColumnIndex;

            // One trailing line break is dropped so that the text does not produce an empty last
            // line.
            string clipBoardString = Clipboard.GetText();
            // если данные заканчиваются переносом строки, то удаляем последний
            if (clipBoardString.EndsWith(Environment.NewLine, StringComparison.Ordinal))
                clipBoardString = clipBoardString.Remove(clipBoardString.Length - Environment.NewLine.Length);
            
            if (string.IsNullOrWhiteSpace(clipBoardString))
                return;

            // Lines are split only on Environment.NewLine, and empty lines in the middle are kept
            // as empty values.
            var list = clipBoardString.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();
            
            // Label pastes go through the base validators with the starting row. A false result
            // cancels the whole paste.
            if (columnIndex == _labelColumnIndex && ((dataGridViewPaste == outputsDataGridView && !ValidatingPasteOutputLabels(list, rowIndex)) || (dataGridViewPaste == inputsDataGridView && !ValidatingPasteInputLabels(list, rowIndex))))
                return;

            // Rows are added when the lines would reach the placeholder. For example, with
            // rowIndex 2, three lines and Count 4 (three data rows plus the placeholder), 6 > 4
            // gives diff = |4 - 5| + 1 = 2. That yields rows 0 to 4 for data and row 5 as the
            // placeholder. RowsAdded is unhooked so that renumbering runs once, after all the rows
            // are added.
            if (rowIndex + list.Count + 1 > dataGridViewPaste.Rows.Count)
            {
                var diff = Math.Abs(dataGridViewPaste.Rows.Count - (rowIndex + list.Count)) + 1;
                dataGridViewPaste.RowsAdded -= RowsAdded;
                for (int i = 0; i < diff; ++i)
                    dataGridViewPaste.Rows.Add(new object[] { 0, string.Empty, string.Empty });
                dataGridViewPaste.RowsAdded += RowsAdded;

                ReenumerateNumbers();
            }                        

            // удаление переносов строки в клише
            for (int i = 0; i < list.Count; ++i)
                dataGridViewPaste.Rows[rowIndex + i].Cells[columnIndex].Value = list[i].Trim();
        }
        
        /// <summary>
        /// Only Ctrl+V is handled, and it marks this grid as the target for PasteData.
        /// </summary>
        private void inputsDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Control || e.KeyCode != Keys.V)
                return;

            dataGridViewPaste = inputsDataGridView;
            PasteData();
        }

        private void outputsDataGridView_KeyDown(object sender, KeyEventArgs e)
        {            
            if (!e.Control || e.KeyCode != Keys.V)
                return;
            
            dataGridViewPaste = outputsDataGridView;
            PasteData();
        }

        /// <summary>
        /// okButton has no designer DialogResult, so the dialog stays open until the trimmed name
        /// is non-empty. Setting DialogResult to OK then closes it.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            if (nameTextBox.Text.Trim() == string.Empty)
            {
                // ReSharper disable once LocalizableElement
                message = Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Название_элемента_не_может_быть_пустым__Введите_имя_;
            }
            if (!string.IsNullOrEmpty(message))
            {
                nameTextBox.Select();
                // ReSharper disable once LocalizableElement
                MessageBox.Show(message, Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_LogicEditor__Параметры_элемента_, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }       

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The number columns are read-only and frozen. Every column is NotSortable, so the user
        /// can't reorder rows away from the positional pairing with connectors.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(UserLogicalElementPropertiesView));
            var inputNumberCellStyle = new DataGridViewCellStyle();
            var outputNumberCellStyle = new DataGridViewCellStyle();
            cancelButton = new Button();
            okButton = new Button();
            label1 = new Label();
            nameTextBox = new TextBox();
            decoratorTextBox = new TextBox();
            label2 = new Label();
            inputGroupBox = new GroupBox();
            inputsDataGridView = new DataGridView();
            inputNumberColumn = new DataGridViewTextBoxColumn();
            inputNameColumn = new DataGridViewTextBoxColumn();
            inputLabelColumn = new DataGridViewTextBoxColumn();
            outputGroupBox = new GroupBox();
            outputsDataGridView = new DataGridView();
            outputNumberColumn = new DataGridViewTextBoxColumn();
            outputNameColumn = new DataGridViewTextBoxColumn();
            outputLabelColumn = new DataGridViewTextBoxColumn();
            tableLayoutPanel1 = new TableLayoutPanel();
            inputGroupBox.SuspendLayout();
            ((ISupportInitialize)inputsDataGridView).BeginInit();
            outputGroupBox.SuspendLayout();
            ((ISupportInitialize)outputsDataGridView).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(okButton, "okButton");
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // nameTextBox
            // 
            resources.ApplyResources(nameTextBox, "nameTextBox");
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Validated += nameTextBox_Validated;
            // 
            // decoratorTextBox
            // 
            resources.ApplyResources(decoratorTextBox, "decoratorTextBox");
            decoratorTextBox.Name = "decoratorTextBox";
            decoratorTextBox.Validated += decoratorTextBox_Validated;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // inputGroupBox
            // 
            inputGroupBox.Controls.Add(inputsDataGridView);
            resources.ApplyResources(inputGroupBox, "inputGroupBox");
            inputGroupBox.Name = "inputGroupBox";
            inputGroupBox.TabStop = false;
            // 
            // inputsDataGridView
            // 
            inputsDataGridView.Columns.AddRange(new DataGridViewColumn[] { inputNumberColumn, inputNameColumn, inputLabelColumn });
            resources.ApplyResources(inputsDataGridView, "inputsDataGridView");
            inputsDataGridView.Name = "inputsDataGridView";
            inputsDataGridView.CellParsing += inputsDataGridView_CellParsing;
            inputsDataGridView.RowsAdded += RowsAdded;
            inputsDataGridView.RowsRemoved += RowsRemoved;
            inputsDataGridView.UserDeletingRow += UserDeletingRow;
            inputsDataGridView.KeyDown += inputsDataGridView_KeyDown;
            // 
            // inputNumberColumn
            // 
            inputNumberCellStyle.BackColor = SystemColors.ControlLight;
            inputNumberColumn.DefaultCellStyle = inputNumberCellStyle;
            inputNumberColumn.Frozen = true;
            resources.ApplyResources(inputNumberColumn, "inputNumberColumn");
            inputNumberColumn.Name = "inputNumberColumn";
            inputNumberColumn.ReadOnly = true;
            inputNumberColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // inputNameColumn
            // 
            resources.ApplyResources(inputNameColumn, "inputNameColumn");
            inputNameColumn.Name = "inputNameColumn";
            inputNameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // inputLabelColumn
            // 
            inputLabelColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(inputLabelColumn, "inputLabelColumn");
            inputLabelColumn.Name = "inputLabelColumn";
            inputLabelColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // outputGroupBox
            // 
            outputGroupBox.Controls.Add(outputsDataGridView);
            resources.ApplyResources(outputGroupBox, "outputGroupBox");
            outputGroupBox.Name = "outputGroupBox";
            outputGroupBox.TabStop = false;
            // 
            // outputsDataGridView
            // 
            outputsDataGridView.Columns.AddRange(new DataGridViewColumn[] { outputNumberColumn, outputNameColumn, outputLabelColumn });
            resources.ApplyResources(outputsDataGridView, "outputsDataGridView");
            outputsDataGridView.Name = "outputsDataGridView";
            outputsDataGridView.RowsAdded += RowsAdded;
            outputsDataGridView.RowsRemoved += RowsRemoved;
            outputsDataGridView.UserDeletingRow += UserDeletingRow;
            outputsDataGridView.KeyDown += outputsDataGridView_KeyDown;
            // 
            // outputNumberColumn
            // 
            outputNumberCellStyle.BackColor = SystemColors.ControlLight;
            outputNumberColumn.DefaultCellStyle = outputNumberCellStyle;
            outputNumberColumn.Frozen = true;
            resources.ApplyResources(outputNumberColumn, "outputNumberColumn");
            outputNumberColumn.Name = "outputNumberColumn";
            outputNumberColumn.ReadOnly = true;
            outputNumberColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // outputNameColumn
            // 
            resources.ApplyResources(outputNameColumn, "outputNameColumn");
            outputNameColumn.Name = "outputNameColumn";
            outputNameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // outputLabelColumn
            // 
            outputLabelColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(outputLabelColumn, "outputLabelColumn");
            outputLabelColumn.Name = "outputLabelColumn";
            outputLabelColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(inputGroupBox, 0, 0);
            tableLayoutPanel1.Controls.Add(outputGroupBox, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // UserLogicalElementPropertiesView
            // 
            AcceptButton = okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(tableLayoutPanel1);
            Controls.Add(decoratorTextBox);
            Controls.Add(label2);
            Controls.Add(nameTextBox);
            Controls.Add(label1);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserLogicalElementPropertiesView";
            ShowIcon = false;
            ShowInTaskbar = false;
            inputGroupBox.ResumeLayout(false);
            ((ISupportInitialize)inputsDataGridView).EndInit();
            outputGroupBox.ResumeLayout(false);
            ((ISupportInitialize)outputsDataGridView).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
