/*
 * Creates the outputs grid, toolbar, context menu and action list, and binds most grid columns to
 * ShkafDigitalOutputViewModel properties by name. The grid receives fifteen columns in one
 * AddRange call, and that order fixes the column indexes the code-behind constants depend on. The
 * four combo columns get their bindings in the constructor instead. Toolbar buttons and menu items
 * are tied to the three actions through the action list, and each action passes through
 * Action_BeforeExecute before its Execute handler.
 */
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    partial class DigitalCabinetOutputsView
    {
        /// <summary>
        /// The grid's data source; UpdateShkafDigitalOutputsView replaces its DataSource with fresh
        /// row models.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceShkafDigitalOutputs;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Connects the menu items and toolbar buttons to the three actions below.
        /// </summary>
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actAddShkafDigitalOutput;
        private Crad.Windows.Forms.Actions.Action actInsertShkafDigitalOutput;
        private Crad.Windows.Forms.Actions.Action actRemoveShkafDigitalOutput;
        /// <summary>
        /// Protected, like the toolbar, so derived views can reach the grid.
        /// </summary>
        protected System.Windows.Forms.DataGridView dgvShkafDigitalOutputs;
        protected System.Windows.Forms.ToolStrip tsAddRemove;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCircuitNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnCircuitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnBlockSlotName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnBlockSlotInputConnector;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnBlockSlotOutputConnector;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmControlSlotInputConnector;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmControlSlotOutputConnector;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        /// <summary>
        /// The four combo columns get no DataPropertyName here; the constructor sets it together
        /// with their value and display members.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn clmShkafSwitch;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnShkafSwitchName;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnBlock;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnBlockCircuit;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnNormalShkafOuputConnectorState;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        /// <summary>
        /// Its Click handler starts the import command.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStrpMnuItmImportDataFromShkafInputsTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        /// <summary>
        /// The item source of the block combo column, typed in the constructor and filled on each
        /// view update.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSrcBlocks;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        /// <summary>
        /// Owns the binding sources, context menu and action list, which Dispose releases through
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Runs only on explicit disposal; during finalization the managed components are left
            // alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Melrevio.CZGForms.DigitalCabinetOutputsView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrpMnuItmImportDataFromShkafInputsTable = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSourceShkafDigitalOutputs = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tsAddRemove = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.bindingSrcBlocks = new System.Windows.Forms.BindingSource(this.components);
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAddShkafDigitalOutput = new Crad.Windows.Forms.Actions.Action();
            this.actInsertShkafDigitalOutput = new Crad.Windows.Forms.Actions.Action();
            this.actRemoveShkafDigitalOutput = new Crad.Windows.Forms.Actions.Action();
            this.dgvShkafDigitalOutputs = new System.Windows.Forms.DataGridView();
            this.clmCircuitNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnCircuitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnBlockSlotName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnBlockSlotInputConnector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnBlockSlotOutputConnector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmControlSlotInputConnector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmControlSlotOutputConnector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmShkafSwitch = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnShkafSwitchName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnBlock = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnBlockCircuit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnNormalShkafOuputConnectorState = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceShkafDigitalOutputs)).BeginInit();
            this.tsAddRemove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSrcBlocks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShkafDigitalOutputs)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStrpMnuItmImportDataFromShkafInputsTable});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.actionList1.SetAction(this.toolStripMenuItem1, this.actAddShkafDigitalOutput);
            this.toolStripMenuItem1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.actionList1.SetAction(this.toolStripMenuItem2, this.actInsertShkafDigitalOutput);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.actionList1.SetAction(this.toolStripMenuItem3, this.actRemoveShkafDigitalOutput);
            this.toolStripMenuItem3.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // toolStrpMnuItmImportDataFromShkafInputsTable
            // 
            resources.ApplyResources(this.toolStrpMnuItmImportDataFromShkafInputsTable, "toolStrpMnuItmImportDataFromShkafInputsTable");
            this.toolStrpMnuItmImportDataFromShkafInputsTable.Name = "toolStrpMnuItmImportDataFromShkafInputsTable";
            this.toolStrpMnuItmImportDataFromShkafInputsTable.Click += new System.EventHandler(this.toolStrpMnuItmImportDataFromShkafInputsTable_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Number";
            this.dataGridViewTextBoxColumn2.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn3.DividerWidth = 1;
            this.dataGridViewTextBoxColumn3.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "BlockSlotName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn5.DataPropertyName = "BlockSlotInputConnector";
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "BlockSlotOutputConnector";
            this.dataGridViewTextBoxColumn6.DividerWidth = 1;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = "ControlSlotName";
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.DataPropertyName = "ControlSlotInputConnector";
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.DataPropertyName = "ControlSlotOutputConnector";
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.DataPropertyName = "InputTerminal";
            resources.ApplyResources(this.dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.DataPropertyName = "OutputTerminal";
            resources.ApplyResources(this.dataGridViewTextBoxColumn11, "dataGridViewTextBoxColumn11");
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            // 
            // tsAddRemove
            // 
            resources.ApplyResources(this.tsAddRemove, "tsAddRemove");
            this.tsAddRemove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.tsAddRemove.Name = "tsAddRemove";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.actionList1.SetAction(this.toolStripButton1, this.actAddShkafDigitalOutput);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.actionList1.SetAction(this.toolStripButton2, this.actRemoveShkafDigitalOutput);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actInsertShkafDigitalOutput);
            this.actionList1.Actions.Add(this.actRemoveShkafDigitalOutput);
            this.actionList1.Actions.Add(this.actAddShkafDigitalOutput);
            this.actionList1.ContainerControl = this;
            // 
            // actAddShkafDigitalOutput
            // 
            this.actAddShkafDigitalOutput.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.actAddShkafDigitalOutput, "actAddShkafDigitalOutput");
            this.actAddShkafDigitalOutput.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actAddShkafDigitalOutput.Execute += new System.EventHandler(this.actAddShkafDigitalOutput_Execute);
            this.actAddShkafDigitalOutput.Update += new System.EventHandler(this.actAddShkafDigitalOutput_Update);
            // 
            // actInsertShkafDigitalOutput
            // 
            resources.ApplyResources(this.actInsertShkafDigitalOutput, "actInsertShkafDigitalOutput");
            this.actInsertShkafDigitalOutput.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actInsertShkafDigitalOutput.Execute += new System.EventHandler(this.actInsertShkafDigitalOutput_Execute);
            this.actInsertShkafDigitalOutput.Update += new System.EventHandler(this.actAddShkafDigitalOutput_Update);
            // 
            // actRemoveShkafDigitalOutput
            // 
            this.actRemoveShkafDigitalOutput.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.actRemoveShkafDigitalOutput, "actRemoveShkafDigitalOutput");
            this.actRemoveShkafDigitalOutput.BeforeExecute += new System.ComponentModel.CancelEventHandler(this.Action_BeforeExecute);
            this.actRemoveShkafDigitalOutput.Execute += new System.EventHandler(this.actRemoveShkafDigitalOutput_Execute);
            this.actRemoveShkafDigitalOutput.Update += new System.EventHandler(this.actRemoveShkafDigitalOutput_Update);
            // 
            // dgvShkafDigitalOutputs
            // 
            resources.ApplyResources(this.dgvShkafDigitalOutputs, "dgvShkafDigitalOutputs");
            this.dgvShkafDigitalOutputs.AllowUserToAddRows = false;
            this.dgvShkafDigitalOutputs.AllowUserToDeleteRows = false;
            this.dgvShkafDigitalOutputs.AllowUserToResizeRows = false;
            this.dgvShkafDigitalOutputs.AutoGenerateColumns = false;
            this.dgvShkafDigitalOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvShkafDigitalOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmCircuitNumber,
            this.clmnCircuitName,
            this.clmnBlockSlotName,
            this.clmnBlockSlotInputConnector,
            this.clmnBlockSlotOutputConnector,
            this.Column2,
            this.clmControlSlotInputConnector,
            this.clmControlSlotOutputConnector,
            this.Column5,
            this.Column6,
            this.clmShkafSwitch,
            this.clmnShkafSwitchName,
            this.clmnBlock,
            this.clmnBlockCircuit,
            this.clmnNormalShkafOuputConnectorState});
            this.dgvShkafDigitalOutputs.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvShkafDigitalOutputs.DataSource = this.bindingSourceShkafDigitalOutputs;
            this.dgvShkafDigitalOutputs.Name = "dgvShkafDigitalOutputs";
            this.dgvShkafDigitalOutputs.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwBlockCircuits_CellFormatting);
            this.dgvShkafDigitalOutputs.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVwBlockCircuits_CellParsing);
            this.dgvShkafDigitalOutputs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVwBlockCircuits_CellValidating);
            this.dgvShkafDigitalOutputs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dtGrdVwShkafDigitalOutputs_DataError);
            this.dgvShkafDigitalOutputs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dtGrdVwShkafDigitalOutputs_RowsAdded);
            // 
            // clmCircuitNumber
            // 
            this.clmCircuitNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.clmCircuitNumber.DataPropertyName = "Number";
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.clmCircuitNumber.DefaultCellStyle = dataGridViewCellStyle1;
            this.clmCircuitNumber.Frozen = true;
            resources.ApplyResources(this.clmCircuitNumber, "clmCircuitNumber");
            this.clmCircuitNumber.Name = "clmCircuitNumber";
            this.clmCircuitNumber.ReadOnly = true;
            // 
            // clmnCircuitName
            // 
            this.clmnCircuitName.DataPropertyName = "Name";
            this.clmnCircuitName.DividerWidth = 1;
            this.clmnCircuitName.Frozen = true;
            resources.ApplyResources(this.clmnCircuitName, "clmnCircuitName");
            this.clmnCircuitName.Name = "clmnCircuitName";
            this.clmnCircuitName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnBlockSlotName
            // 
            this.clmnBlockSlotName.DataPropertyName = "BlockSlotName";
            resources.ApplyResources(this.clmnBlockSlotName, "clmnBlockSlotName");
            this.clmnBlockSlotName.Name = "clmnBlockSlotName";
            this.clmnBlockSlotName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnBlockSlotInputConnector
            // 
            this.clmnBlockSlotInputConnector.DataPropertyName = "BlockSlotInputConnector";
            resources.ApplyResources(this.clmnBlockSlotInputConnector, "clmnBlockSlotInputConnector");
            this.clmnBlockSlotInputConnector.Name = "clmnBlockSlotInputConnector";
            this.clmnBlockSlotInputConnector.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnBlockSlotOutputConnector
            // 
            this.clmnBlockSlotOutputConnector.DataPropertyName = "BlockSlotOutputConnector";
            this.clmnBlockSlotOutputConnector.DividerWidth = 1;
            resources.ApplyResources(this.clmnBlockSlotOutputConnector, "clmnBlockSlotOutputConnector");
            this.clmnBlockSlotOutputConnector.Name = "clmnBlockSlotOutputConnector";
            this.clmnBlockSlotOutputConnector.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "ControlSlotName";
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmControlSlotInputConnector
            // 
            this.clmControlSlotInputConnector.DataPropertyName = "ControlSlotInputConnector";
            resources.ApplyResources(this.clmControlSlotInputConnector, "clmControlSlotInputConnector");
            this.clmControlSlotInputConnector.Name = "clmControlSlotInputConnector";
            this.clmControlSlotInputConnector.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmControlSlotOutputConnector
            // 
            this.clmControlSlotOutputConnector.DataPropertyName = "ControlSlotOutputConnector";
            this.clmControlSlotOutputConnector.DividerWidth = 1;
            resources.ApplyResources(this.clmControlSlotOutputConnector, "clmControlSlotOutputConnector");
            this.clmControlSlotOutputConnector.Name = "clmControlSlotOutputConnector";
            this.clmControlSlotOutputConnector.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "InputTerminal";
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "OutputTerminal";
            this.Column6.DividerWidth = 1;
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmShkafSwitch
            // 
            this.clmShkafSwitch.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmShkafSwitch, "clmShkafSwitch");
            this.clmShkafSwitch.Name = "clmShkafSwitch";
            // 
            // clmnShkafSwitchName
            // 
            this.clmnShkafSwitchName.DataPropertyName = "ShkafSwitchName";
            this.clmnShkafSwitchName.DividerWidth = 1;
            resources.ApplyResources(this.clmnShkafSwitchName, "clmnShkafSwitchName");
            this.clmnShkafSwitchName.Name = "clmnShkafSwitchName";
            this.clmnShkafSwitchName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnBlock
            // 
            this.clmnBlock.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnBlock, "clmnBlock");
            this.clmnBlock.Name = "clmnBlock";
            this.clmnBlock.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnBlock.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmnBlockCircuit
            // 
            this.clmnBlockCircuit.DisplayStyleForCurrentCellOnly = true;
            this.clmnBlockCircuit.DividerWidth = 1;
            resources.ApplyResources(this.clmnBlockCircuit, "clmnBlockCircuit");
            this.clmnBlockCircuit.Name = "clmnBlockCircuit";
            this.clmnBlockCircuit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnBlockCircuit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmnNormalShkafOuputConnectorState
            // 
            this.clmnNormalShkafOuputConnectorState.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.clmnNormalShkafOuputConnectorState, "clmnNormalShkafOuputConnectorState");
            this.clmnNormalShkafOuputConnectorState.Name = "clmnNormalShkafOuputConnectorState";
            // 
            // DigitalCabinetOutputsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvShkafDigitalOutputs);
            this.Controls.Add(this.tsAddRemove);
            this.Name = "DigitalCabinetOutputsView";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceShkafDigitalOutputs)).EndInit();
            this.tsAddRemove.ResumeLayout(false);
            this.tsAddRemove.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSrcBlocks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShkafDigitalOutputs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion
    }
}
