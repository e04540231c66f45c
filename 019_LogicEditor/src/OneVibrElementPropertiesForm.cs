/*
 * A dialog that edits one element's name, common element type, DTSrabName and DTRetName strings,
 * and its input and output connectors. Assigning OneVibrElement fills two grids with one row per
 * connector and stores that connector in the row's Tag. Deleting a row renumbers the rows below it
 * and queues the connector in DeletedConnectors. Only buttonOK_Click writes anything back to the
 * element. It updates tagged rows in place, adds connectors for untagged rows, and then removes
 * the queued ones.
 */
#region Using

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using LogicEditor.Graph.LogicElements;


using LogicEditor.Views.LogicElementPropertiesViews;
using Melrevio.CZGLib;

#endregion

namespace LogicEditor
{
    public class OneVibrElementPropertiesForm : BaseElementLabelsPropertiesForm
    {
        #region Свойства
        /// <summary>
        /// Assigning null only clears the field and leaves the controls as they are. A non-null
        /// value fills the grids and text fields, and is then passed to base.logicalElement.
        /// </summary>
        OneVibrElement _oneVibrElement = null;
        public OneVibrElement OneVibrElement
        {
            get { return _oneVibrElement; }
            set
            {
                _oneVibrElement = value;
                if (_oneVibrElement != null)
                {
                    // While InitData is true, the RowsAdded handlers skip renumbering, so each row
                    // keeps its connector's own InOutNumber.
                    InitData = true;
                    int rowIndex = 0;
                    foreach (BlockConnector connector in _oneVibrElement.Inputs)
                    {
                        rowIndex = dataGridViewInputs.Rows.Add(connector.InOutNumber, connector.connectLineMode, 
                                                                          connector.Label);
                        // The Tag links the row to its existing connector. buttonOK_Click uses a
                        // non-null Tag to decide between updating a connector and adding a new
                        // one.
                        dataGridViewInputs.Rows[rowIndex].Tag = connector;
                    }

                    foreach (BlockConnector connector in _oneVibrElement.Outputs)
                    {
                        rowIndex = dataGridViewOutputs.Rows.Add(connector.InOutNumber, connector.connectLineMode, 
                                                                            connector.Label);
                        dataGridViewOutputs.Rows[rowIndex].Tag = connector;
                    }

                    textBoxName.Text = _oneVibrElement.Name;
                    // The combo box is a DropDownList filled with Enum.GetNames in the
                    // constructor. The enum name set here therefore selects a matching item, and
                    // Enum.Parse turns it back into the enum on OK.
                    comboBoxCommonElemTypes.Text = _oneVibrElement.CommonElementType.ToString();
                    textBoxDTSrabName.Text = _oneVibrElement.DTSrabName;
                    textBoxDTRetName.Text = _oneVibrElement.DTRetName;
                    InitData = false;
                    base.logicalElement = value;
                }
            }
        }

        /// <summary>
        /// Set only for the duration of the fill in the OneVibrElement setter.
        /// </summary>
        private bool InitData = false;

        /// <summary>
        /// Connectors from deleted rows collect here and are removed from the element only when OK
        /// is clicked. On Cancel, none are removed.
        /// </summary>
        private List<BlockConnector> DeletedConnectors = new List<BlockConnector>();
       /// <summary>
       /// Setting this pushes the flag to the three text boxes and both grids through
       /// UpdateOperatinsEnabled.
       /// </summary>
       public bool ReadOnly
        {
            get {return m_ReadOnly;}
            set 
            {
                m_ReadOnly = value; 
                UpdateOperatinsEnabled();
            }
        }
        private bool m_ReadOnly = false;
        #endregion Свойства

        #region Дизайнер
        public OneVibrElementPropertiesForm()
            :base (2, 1)
        {
            // The grids are handed to the base class, and the combo box is filled before any
            // element is assigned, so the setter's Text assignment has items to match.
            InitializeComponent();
            DataGridViewOutputs = dataGridViewOutputs;
            DataGridViewInputs = dataGridViewInputs;
            comboBoxCommonElemTypes.Items.AddRange(Enum.GetNames(typeof(CommonElementType)));
            UpdateOperatinsEnabled();
        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.GroupBox groupBoxInputs;
        private System.Windows.Forms.GroupBox groupBoxOutputs;

        private System.Windows.Forms.DataGridView dataGridViewOutputs;
        private System.Windows.Forms.DataGridView dataGridViewInputs;
        private System.Windows.Forms.Label labelCommonElementType;
        private System.Windows.Forms.ComboBox comboBoxCommonElemTypes;
        private System.Windows.Forms.Label labelDTSrab;
        private System.Windows.Forms.TextBox textBoxDTRetName;
        private System.Windows.Forms.TextBox textBoxDTSrabName;
        private System.Windows.Forms.Label labelDTRet;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn ColumnOutNumber;
        private DataGridViewComboBoxColumn ColumnOutputMode;
        private DataGridViewTextBoxColumn ColumnOutLabel;
        private DataGridViewTextBoxColumn ColumnInNumber;
        private DataGridViewComboBoxColumn ColumnMode;
        private DataGridViewTextBoxColumn ColumnLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OneVibrElementPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.textBoxDTRetName = new System.Windows.Forms.TextBox();
            this.textBoxDTSrabName = new System.Windows.Forms.TextBox();
            this.labelDTRet = new System.Windows.Forms.Label();
            this.labelDTSrab = new System.Windows.Forms.Label();
            this.comboBoxCommonElemTypes = new System.Windows.Forms.ComboBox();
            this.labelCommonElementType = new System.Windows.Forms.Label();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
            this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutputMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
            this.ColumnInNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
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
            this.panelData.Controls.Add(this.textBoxDTRetName);
            this.panelData.Controls.Add(this.textBoxDTSrabName);
            this.panelData.Controls.Add(this.labelDTRet);
            this.panelData.Controls.Add(this.labelDTSrab);
            this.panelData.Controls.Add(this.comboBoxCommonElemTypes);
            this.panelData.Controls.Add(this.labelCommonElementType);
            this.panelData.Controls.Add(this.groupBoxOutputs);
            this.panelData.Controls.Add(this.groupBoxInputs);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // textBoxDTRetName
            // 
            resources.ApplyResources(this.textBoxDTRetName, "textBoxDTRetName");
            this.textBoxDTRetName.Name = "textBoxDTRetName";
            // 
            // textBoxDTSrabName
            // 
            resources.ApplyResources(this.textBoxDTSrabName, "textBoxDTSrabName");
            this.textBoxDTSrabName.Name = "textBoxDTSrabName";
            // 
            // labelDTRet
            // 
            resources.ApplyResources(this.labelDTRet, "labelDTRet");
            this.labelDTRet.Name = "labelDTRet";
            // 
            // labelDTSrab
            // 
            resources.ApplyResources(this.labelDTSrab, "labelDTSrab");
            this.labelDTSrab.Name = "labelDTSrab";
            // 
            // comboBoxCommonElemTypes
            // 
            resources.ApplyResources(this.comboBoxCommonElemTypes, "comboBoxCommonElemTypes");
            this.comboBoxCommonElemTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCommonElemTypes.FormattingEnabled = true;
            this.comboBoxCommonElemTypes.Name = "comboBoxCommonElemTypes";
            // 
            // labelCommonElementType
            // 
            resources.ApplyResources(this.labelCommonElementType, "labelCommonElementType");
            this.labelCommonElementType.Name = "labelCommonElementType";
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
            this.dataGridViewOutputs.AllowUserToAddRows = false;
            this.dataGridViewOutputs.AllowUserToDeleteRows = false;
            this.dataGridViewOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOutNumber,
            this.ColumnOutputMode,
            this.ColumnOutLabel});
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
            // ColumnOutputMode
            // 
            resources.ApplyResources(this.ColumnOutputMode, "ColumnOutputMode");
            this.ColumnOutputMode.Name = "ColumnOutputMode";
            this.ColumnOutputMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnOutputMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnOutLabel
            // 
            this.ColumnOutLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnOutLabel, "ColumnOutLabel");
            this.ColumnOutLabel.Name = "ColumnOutLabel";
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
            this.dataGridViewInputs.AllowUserToAddRows = false;
            this.dataGridViewInputs.AllowUserToDeleteRows = false;
            this.dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInNumber,
            this.ColumnMode,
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
            // ColumnMode
            // 
            resources.ApplyResources(this.ColumnMode, "ColumnMode");
            this.ColumnMode.Name = "ColumnMode";
            this.ColumnMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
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
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // OneVibrElementPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MinimizeBox = false;
            this.Name = "OneVibrElementPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.groupBoxOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
            this.groupBoxInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Управление отображением

        /// <summary>
        /// These indexes follow the order in which InitializeComponent adds each grid's columns:
        /// number, mode, label.
        /// </summary>
        const int InputNumberIndex = 0;
        const int InputModeIndex = 1;
        const int InputLabelIndex = 2;

        const int OutputNumberIndex = 0;
        const int OutputModeIndex = 1;
        const int OutputLabelIndex = 2;

        void UpdateOperatinsEnabled()
        {
            textBoxName.ReadOnly = ReadOnly;
            textBoxDTSrabName.ReadOnly = ReadOnly;
            textBoxDTRetName.ReadOnly = ReadOnly;
            dataGridViewInputs.ReadOnly = ReadOnly;
            dataGridViewOutputs.ReadOnly = ReadOnly;
        }

        /// <summary>
        /// For rows added after the initial fill, e.RowIndex is written into the number cell of row
        /// e.RowIndex - 1. For example, with e.RowIndex 3, row 2 gets the number 3.
        /// </summary>
        private void dataGridViewInputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (!InitData)
                dataGridViewInputs.Rows[e.RowIndex - 1].Cells[InputNumberIndex].Value = e.RowIndex;
        }

        private void dataGridViewInputs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Same numbering rule as the inputs grid, applied to the outputs grid.
        /// </summary>
        private void dataGridViewOutputs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (!InitData)
                dataGridViewOutputs.Rows[e.RowIndex - 1].Cells[OutputNumberIndex].Value = e.RowIndex;
        }
        #endregion Управление отображением

        #region Сохранение изменений
        /// <summary>
        /// The OK button has DialogResult.OK, so this handler runs before the dialog closes with
        /// that result. Only the name is trimmed. The two DT strings are stored as typed.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (_oneVibrElement != null)
            {
                _oneVibrElement.Name = textBoxName.Text.Trim();
                _oneVibrElement.CommonElementType = 
                    (CommonElementType) Enum.Parse(typeof (CommonElementType), comboBoxCommonElemTypes.Text);

                _oneVibrElement.DTSrabName = textBoxDTSrabName.Text;
                _oneVibrElement.DTRetName = textBoxDTRetName.Text;

                int InOutNumber;
                string InOutLabel;
                ConnectLineMode connectLineMode;

                foreach (DataGridViewRow row in dataGridViewInputs.Rows)
                    if (row.Index < dataGridViewInputs.Rows.Count)
                    {
                        // An empty number cell defaults to 1 and an empty label to an empty
                        // string. An empty mode becomes (ConnectLineMode)(-1). A non-null mode
                        // value is unboxed directly, so the cell must hold a boxed
                        // ConnectLineMode.
                        InOutNumber = row.Cells[InputNumberIndex].Value == null ?
                                           1 : Convert.ToInt32(row.Cells[InputNumberIndex].Value);
                        InOutLabel = row.Cells[InputLabelIndex].Value == null ? "" :
                                            row.Cells[InputLabelIndex].Value.ToString();
                        connectLineMode = row.Cells[InputModeIndex].Value == null ? 
                                                (ConnectLineMode)(-1) : (ConnectLineMode)row.Cells[InputModeIndex].Value;


                        // An untagged row becomes a new input built from its label and mode only,
                        // and its number cell is not passed on. A tagged connector keeps its
                        // BitNumber and InOutName, takes the row's label and number, and gets its
                        // mode assigned after UpdateProperties.
                        if (row.Tag == null)
                            _oneVibrElement.AddInput(InOutLabel, connectLineMode);
                        else
                            if (row.Tag is BlockConnector)
                            {
                                (row.Tag as BlockConnector).UpdateProperties(InOutLabel, (row.Tag as BlockConnector).BitNumber,
                                                                                (row.Tag as BlockConnector).InOutName,
                                                                                 InOutNumber, null, true);
                                (row.Tag as BlockConnector).connectLineMode = connectLineMode;
                            }
                    }

                // Output rows follow the same rules as input rows, using the output column indexes
                // and AddOutput.
                foreach (DataGridViewRow row in dataGridViewOutputs.Rows)
                    if (row.Index < dataGridViewOutputs.Rows.Count)
                    {
                        InOutNumber = row.Cells[OutputNumberIndex].Value == null ?
                                           1 : Convert.ToInt32(row.Cells[OutputNumberIndex].Value);
                        InOutLabel = row.Cells[OutputLabelIndex].Value == null ? "" :
                                            row.Cells[OutputLabelIndex].Value.ToString();
                        connectLineMode = row.Cells[OutputModeIndex].Value == null ?
                                         (ConnectLineMode) (-1) : (ConnectLineMode) row.Cells[OutputModeIndex].Value;

                        if (row.Tag == null)
                            _oneVibrElement.AddOutput(InOutLabel, connectLineMode);
                        else
                            if (row.Tag is BlockConnector)
                            {
                                (row.Tag as BlockConnector).UpdateProperties(InOutLabel, (row.Tag as BlockConnector).BitNumber,
                                      (row.Tag as BlockConnector).InOutName, InOutNumber, null, true);
                                (row.Tag as BlockConnector).connectLineMode = connectLineMode;
                            }
                    }

                // Removal runs last, after all remaining rows have been written back.
                foreach (BlockConnector connector in DeletedConnectors)
                    _oneVibrElement.RemoveConnector(connector);

            }
        }
        #endregion Сохранение изменений


        /// <summary>
        /// This handler is wired to both grids, so it finds the grid through sender. It uses
        /// InputNumberIndex for outputs as well, which works because both number columns sit at
        /// index 0. The row is not cancelled. Every later row with a number is decremented by one:
        /// deleting the row numbered 2 out of 1, 2, 3 turns 3 into 2. A row with no Tag was never
        /// saved, so nothing is queued for it.
        /// </summary>
        private void dataGridViewInputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {

            DataGridView dataGridView = (DataGridView)sender;

            for (int i = e.Row.Index + 1; i < dataGridView.Rows.Count; i++)
                if (dataGridView.Rows[i].Cells[InputNumberIndex].Value != null)
                    dataGridView.Rows[i].Cells[InputNumberIndex].Value = Convert.ToInt32(dataGridView.Rows[i].Cells[InputNumberIndex].Value) - 1;

            if (e.Row.Tag != null)
                DeletedConnectors.Add(e.Row.Tag as BlockConnector);
        }

    }
}
