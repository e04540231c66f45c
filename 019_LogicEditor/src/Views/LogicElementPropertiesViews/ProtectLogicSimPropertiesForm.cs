/*
 * Edits a ProtectLogicSim element's name and its inputs and outputs, which appear in two grids
 * with one row per connector (column 0 the connector name, column 1 the label). Assigning Element
 * fills the controls from the element. The count spinners resize the grids. The OK button writes
 * the grids back: it first adds or removes connectors at the end so the counts match the rows,
 * then updates each connector in row order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    /// <summary>
    /// Окно редактирования свойств логического элемента "Фиксация значений входных сигналов"
    /// </summary>
    public class ProtectLogicSimPropertiesForm : BaseElementLabelsPropertiesForm
    {
        /// <summary>
        /// The element being edited. While it is null, OK only sets the dialog result.
        /// </summary>
        ProtectLogicSim _element;

        private TextBox textBoxName;
        private Label labelName;
        private Panel panelControl;
        private Panel panel1;
        private DataGridView dataGridViewOutputs;
        private NumericUpDown numericUpDownOutputCount;
        private Label label2;
        private Panel panel2;
        private DataGridView dataGridViewInputs;
        private NumericUpDown numericUpDownInputCount;
        private Label label1;
        private Button buttonOk;
        private Splitter splitter1;
        private DataGridViewTextBoxColumn clmnOutputName;
        private DataGridViewTextBoxColumn clmnOutputLabel;
        private DataGridViewTextBoxColumn clmnInputName;
        private DataGridViewTextBoxColumn clmnInputLabel;

        /// <summary>
        /// Логический элемент
        /// </summary>
        public ProtectLogicSim Element
        {
            get
            {
                return _element;
            }
            set
            {
                _element = value;
                // Each assignment refills every control, so assigning again discards unsaved grid
                // edits.
                Initialize();
            }
        }

        /// <summary>
        /// Инициализирует элементы управления значениями соответствующими свойствам логического элемента
        /// </summary>
        private void Initialize()
        {
            if (_element != null)
            {
                textBoxName.Text = _element.Name;
                // Changing a spinner value raises its ValueChanged handler, which resizes the
                // grid. The Clear and Add calls below then rebuild the rows, so each grid ends
                // with one row per connector.
                numericUpDownInputCount.Value = _element.Inputs.Count;
                numericUpDownOutputCount.Value = _element.Outputs.Count;
                dataGridViewInputs.Rows.Clear();
                dataGridViewOutputs.Rows.Clear();

                foreach (var inp in _element.Inputs)
                {
                    // Column order must match buttonOk_Click, which reads the name from cell 0 and
                    // the label from cell 1.
                    dataGridViewInputs.Rows.Add(inp.InOutName, inp.Label);
                }
                foreach (var inp in _element.Outputs)
                {
                    dataGridViewOutputs.Rows.Add(inp.InOutName, inp.Label);
                }
            }
        }

        private IContainer components = null;

        public ProtectLogicSimPropertiesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Обработка нажатия кнопки OK, устанавливает соответствующие свойства логического элемента
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (_element != null)
            {
                _element.Name = textBoxName.Text;
                #region Inputs
                // Counts are matched before the per-row update so that Inputs[row.Index] exists
                // for every row. For example, 5 inputs and 3 rows removes the last two; 2 inputs
                // and 3 rows adds one input with an empty name.
                while (_element.Inputs.Count > dataGridViewInputs.RowCount)
                    _element.RemoveConnector(_element.Inputs.Last());
                while (_element.Inputs.Count < dataGridViewInputs.RowCount)
                    _element.AddInput("");
                foreach (DataGridViewRow row in dataGridViewInputs.Rows)
                {
                    // Null cells, such as those in rows added by raising the spinner, become empty
                    // strings. Bit number and connector number are both passed as 0.
                    _element.Inputs[row.Index].UpdateProperties(row.Cells[1].Value != null ?
                        row.Cells[1].Value.ToString() : string.Empty, 0, row.Cells[0].Value != null ?
                        row.Cells[0].Value.ToString() : string.Empty, 0, null, true);
                }
                #endregion
                #region Outputs
                // Outputs go through the same resize-then-update steps as inputs.
                while (_element.Outputs.Count > dataGridViewOutputs.RowCount)
                    _element.RemoveConnector(_element.Outputs.Last());
                while (_element.Outputs.Count < dataGridViewOutputs.RowCount)
                    _element.AddOutput("");
                foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                {
                    _element.Outputs[row.Index].UpdateProperties(row.Cells[1].Value != null ?
                        row.Cells[1].Value.ToString() : string.Empty, 0, row.Cells[0].Value != null ?
                        row.Cells[0].Value.ToString() : string.Empty, 0, null, true);
                }
                #endregion
            }
            // The result is set even when no element is assigned.
            DialogResult = DialogResult.OK;
        }

        private void numericUpDownInputCount_ValueChanged(object sender, EventArgs e)
        {
            // Shrinking drops rows from the bottom, and growing adds rows with null cells.
            // AllowUserToAddRows is off, so RowCount counts only real rows, which buttonOk_Click
            // relies on.
            dataGridViewInputs.RowCount = (int)numericUpDownInputCount.Value;
        }

        private void numericUpDownOutputCount_ValueChanged(object sender, EventArgs e)
        {
            dataGridViewOutputs.RowCount = (int)numericUpDownOutputCount.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProtectLogicSimPropertiesForm));
            this.textBoxName = new TextBox();
            this.labelName = new Label();
            this.panelControl = new Panel();
            this.buttonOk = new Button();
            this.panel1 = new Panel();
            this.dataGridViewOutputs = new DataGridView();
            this.numericUpDownOutputCount = new NumericUpDown();
            this.label2 = new Label();
            this.panel2 = new Panel();
            this.dataGridViewInputs = new DataGridView();
            this.numericUpDownInputCount = new NumericUpDown();
            this.label1 = new Label();
            this.splitter1 = new Splitter();
            this.clmnInputName = new DataGridViewTextBoxColumn();
            this.clmnInputLabel = new DataGridViewTextBoxColumn();
            this.clmnOutputName = new DataGridViewTextBoxColumn();
            this.clmnOutputLabel = new DataGridViewTextBoxColumn();
            this.panelControl.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownOutputCount)).BeginInit();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownInputCount)).BeginInit();
            this.SuspendLayout();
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
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Controls.Add(this.buttonOk);
            this.panelControl.Name = "panelControl";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.dataGridViewOutputs);
            this.panel1.Controls.Add(this.numericUpDownOutputCount);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Name = "panel1";
            // 
            // dataGridViewOutputs
            // 
            resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
            this.dataGridViewOutputs.AllowUserToAddRows = false;
            this.dataGridViewOutputs.AllowUserToDeleteRows = false;
            this.dataGridViewOutputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOutputs.Columns.AddRange(new DataGridViewColumn[] {
            this.clmnOutputName,
            this.clmnOutputLabel});
            this.dataGridViewOutputs.Name = "dataGridViewOutputs";
            // 
            // numericUpDownOutputCount
            // 
            resources.ApplyResources(this.numericUpDownOutputCount, "numericUpDownOutputCount");
            this.numericUpDownOutputCount.Name = "numericUpDownOutputCount";
            this.numericUpDownOutputCount.ValueChanged += new EventHandler(this.numericUpDownOutputCount_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.dataGridViewInputs);
            this.panel2.Controls.Add(this.numericUpDownInputCount);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Name = "panel2";
            // 
            // dataGridViewInputs
            // 
            resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
            this.dataGridViewInputs.AllowUserToAddRows = false;
            this.dataGridViewInputs.AllowUserToDeleteRows = false;
            this.dataGridViewInputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInputs.Columns.AddRange(new DataGridViewColumn[] {
            this.clmnInputName,
            this.clmnInputLabel});
            this.dataGridViewInputs.Name = "dataGridViewInputs";
            // 
            // numericUpDownInputCount
            // 
            resources.ApplyResources(this.numericUpDownInputCount, "numericUpDownInputCount");
            this.numericUpDownInputCount.Name = "numericUpDownInputCount";
            this.numericUpDownInputCount.ValueChanged += new EventHandler(this.numericUpDownInputCount_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // clmnInputName
            // 
            resources.ApplyResources(this.clmnInputName, "clmnInputName");
            this.clmnInputName.Name = "clmnInputName";
            // 
            // clmnInputLabel
            // 
            resources.ApplyResources(this.clmnInputLabel, "clmnInputLabel");
            this.clmnInputLabel.Name = "clmnInputLabel";
            // 
            // clmnOutputName
            // 
            resources.ApplyResources(this.clmnOutputName, "clmnOutputName");
            this.clmnOutputName.Name = "clmnOutputName";
            // 
            // clmnOutputLabel
            // 
            resources.ApplyResources(this.clmnOutputLabel, "clmnOutputLabel");
            this.clmnOutputLabel.Name = "clmnOutputLabel";
            // 
            // ProtectLogicSimPropertiesForm
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelControl);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtectLogicSimPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
            ((ISupportInitialize)(this.numericUpDownOutputCount)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((ISupportInitialize)(this.dataGridViewInputs)).EndInit();
            ((ISupportInitialize)(this.numericUpDownInputCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
