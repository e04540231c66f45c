namespace Melrevio.CZGForms.Views.SettelemsCycle
{
	partial class TelealarmSignalFormBase
	{
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TelealarmSignalFormBase));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			this.scMain = new System.Windows.Forms.SplitContainer();
			this.dgvSignals = new System.Windows.Forms.DataGridView();
			this.NColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.signalColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnSelectInput = new System.Windows.Forms.DataGridViewButtonColumn();
			this.clmnCalculation = new System.Windows.Forms.DataGridViewImageColumn();
			this.clmnSchemeEditor = new System.Windows.Forms.DataGridViewButtonColumn();
			this.CoordinationColumn = new Melrevio.CZGForms.Controls.DataGridViewComboBoxObjectListColumn();
			this.ManualInputColumn = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tpReception = new System.Windows.Forms.TabPage();
			this.tpCalculated = new System.Windows.Forms.TabPage();
			this.splitContainerParams = new System.Windows.Forms.SplitContainer();
			this.splitContainerReliabilityAndSignals = new System.Windows.Forms.SplitContainer();
			this.gbControlParams = new System.Windows.Forms.GroupBox();
			this.propViewControlsParams = new Melrevio.CZGForms.Controls.PropertiesView();
			this.groupBoxSignalGeneration = new System.Windows.Forms.GroupBox();
			this.dataGridViewSignalGeneration = new System.Windows.Forms.DataGridView();
			this.ColumnSignalName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnUsage = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			this.splitContainerManualAndScheme = new System.Windows.Forms.SplitContainer();
			this.gbManualEnter = new System.Windows.Forms.GroupBox();
			this.propViewManualEnter = new Melrevio.CZGForms.Controls.PropertiesView();
			this.gbMiniScheme = new System.Windows.Forms.GroupBox();
			this.pbScheme = new System.Windows.Forms.PictureBox();
			this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
			this.actAddSignal = new Crad.Windows.Forms.Actions.Action();
			this.actRemove = new Crad.Windows.Forms.Actions.Action();
			this.actMoveUp = new Crad.Windows.Forms.Actions.Action();
			this.actMoveDown = new Crad.Windows.Forms.Actions.Action();
			this.actAddMeasurement = new Crad.Windows.Forms.Actions.Action();
			this.cycleSignalItemViewModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
			this.scMain.Panel1.SuspendLayout();
			this.scMain.Panel2.SuspendLayout();
			this.scMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvSignals)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.tcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerParams)).BeginInit();
			this.splitContainerParams.Panel1.SuspendLayout();
			this.splitContainerParams.Panel2.SuspendLayout();
			this.splitContainerParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerReliabilityAndSignals)).BeginInit();
			this.splitContainerReliabilityAndSignals.Panel1.SuspendLayout();
			this.splitContainerReliabilityAndSignals.Panel2.SuspendLayout();
			this.splitContainerReliabilityAndSignals.SuspendLayout();
			this.gbControlParams.SuspendLayout();
			this.groupBoxSignalGeneration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewSignalGeneration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerManualAndScheme)).BeginInit();
			this.splitContainerManualAndScheme.Panel1.SuspendLayout();
			this.splitContainerManualAndScheme.Panel2.SuspendLayout();
			this.splitContainerManualAndScheme.SuspendLayout();
			this.gbManualEnter.SuspendLayout();
			this.gbMiniScheme.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbScheme)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cycleSignalItemViewModelBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// scMain
			// 
			resources.ApplyResources(this.scMain, "scMain");
			this.scMain.Name = "scMain";
			// 
			// scMain.Panel1
			// 
			resources.ApplyResources(this.scMain.Panel1, "scMain.Panel1");
			this.scMain.Panel1.Controls.Add(this.dgvSignals);
			this.scMain.Panel1.Controls.Add(this.toolStrip1);
			this.scMain.Panel1.Controls.Add(this.tcMain);
			// 
			// scMain.Panel2
			// 
			this.scMain.Panel2.Controls.Add(this.splitContainerParams);
			// 
			// dgvSignals
			// 
			this.dgvSignals.AllowUserToDeleteRows = false;
			this.dgvSignals.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvSignals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvSignals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvSignals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.NColumn,
			this.NameColumn,
			this.signalColumn,
			this.clmnSelectInput,
			this.clmnCalculation,
			this.clmnSchemeEditor,
			this.CoordinationColumn,
			this.ManualInputColumn});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvSignals.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.dgvSignals, "dgvSignals");
			this.dgvSignals.Name = "dgvSignals";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvSignals.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvSignals.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSignals_CellClick);
			this.dgvSignals.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvSignals_CellValidating);
			this.dgvSignals.CurrentCellChanged += new System.EventHandler(this.dgvSignals_CurrentCellChanged);
			this.dgvSignals.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSignals_DataError);
			this.dgvSignals.SelectionChanged += new System.EventHandler(this.dgvSignals_SelectionChanged);
			// 
			// NColumn
			// 
			this.NColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			resources.ApplyResources(this.NColumn, "NColumn");
			this.NColumn.Name = "NColumn";
			this.NColumn.ReadOnly = true;
			this.NColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// NameColumn
			// 
			resources.ApplyResources(this.NameColumn, "NameColumn");
			this.NameColumn.Name = "NameColumn";
			// 
			// signalColumn
			// 
			resources.ApplyResources(this.signalColumn, "signalColumn");
			this.signalColumn.Name = "signalColumn";
			this.signalColumn.ReadOnly = true;
			this.signalColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.signalColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnSelectInput
			// 
			resources.ApplyResources(this.clmnSelectInput, "clmnSelectInput");
			this.clmnSelectInput.Name = "clmnSelectInput";
			this.clmnSelectInput.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// clmnCalculation
			// 
			resources.ApplyResources(this.clmnCalculation, "clmnCalculation");
			this.clmnCalculation.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
			this.clmnCalculation.Name = "clmnCalculation";
			// 
			// clmnSchemeEditor
			// 
			resources.ApplyResources(this.clmnSchemeEditor, "clmnSchemeEditor");
			this.clmnSchemeEditor.Name = "clmnSchemeEditor";
			this.clmnSchemeEditor.ReadOnly = true;
			this.clmnSchemeEditor.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// CoordinationColumn
			// 
			resources.ApplyResources(this.CoordinationColumn, "CoordinationColumn");
			this.CoordinationColumn.Name = "CoordinationColumn";
			this.CoordinationColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// ManualInputColumn
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ManualInputColumn.DefaultCellStyle = dataGridViewCellStyle4;
			resources.ApplyResources(this.ManualInputColumn, "ManualInputColumn");
			this.ManualInputColumn.Name = "ManualInputColumn";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton1,
			this.toolStripButton2,
			this.toolStripButton3,
			this.toolStripButton4});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripButton1
			// 
			this.actionList.SetAction(this.toolStripButton1, this.actAddSignal);
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
			resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
			this.toolStripButton1.Name = "toolStripButton1";
			// 
			// toolStripButton2
			// 
			this.actionList.SetAction(this.toolStripButton2, this.actRemove);
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
			resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
			this.toolStripButton2.Name = "toolStripButton2";
			// 
			// toolStripButton3
			// 
			this.actionList.SetAction(this.toolStripButton3, this.actMoveUp);
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
			resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
			this.toolStripButton3.Name = "toolStripButton3";
			// 
			// toolStripButton4
			// 
			this.actionList.SetAction(this.toolStripButton4, this.actMoveDown);
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
			resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
			this.toolStripButton4.Name = "toolStripButton4";
			// 
			// tcMain
			// 
			this.tcMain.Controls.Add(this.tpReception);
			this.tcMain.Controls.Add(this.tpCalculated);
			resources.ApplyResources(this.tcMain, "tcMain");
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
			// 
			// tpReception
			// 
			resources.ApplyResources(this.tpReception, "tpReception");
			this.tpReception.Name = "tpReception";
			this.tpReception.UseVisualStyleBackColor = true;
			// 
			// tpCalculated
			// 
			resources.ApplyResources(this.tpCalculated, "tpCalculated");
			this.tpCalculated.Name = "tpCalculated";
			this.tpCalculated.UseVisualStyleBackColor = true;
			// 
			// splitContainerParams
			// 
			resources.ApplyResources(this.splitContainerParams, "splitContainerParams");
			this.splitContainerParams.Name = "splitContainerParams";
			// 
			// splitContainerParams.Panel1
			// 
			this.splitContainerParams.Panel1.Controls.Add(this.splitContainerReliabilityAndSignals);
			// 
			// splitContainerParams.Panel2
			// 
			this.splitContainerParams.Panel2.Controls.Add(this.splitContainerManualAndScheme);
			// 
			// splitContainerReliabilityAndSignals
			// 
			resources.ApplyResources(this.splitContainerReliabilityAndSignals, "splitContainerReliabilityAndSignals");
			this.splitContainerReliabilityAndSignals.Name = "splitContainerReliabilityAndSignals";
			// 
			// splitContainerReliabilityAndSignals.Panel1
			// 
			this.splitContainerReliabilityAndSignals.Panel1.Controls.Add(this.gbControlParams);
			// 
			// splitContainerReliabilityAndSignals.Panel2
			// 
			this.splitContainerReliabilityAndSignals.Panel2.Controls.Add(this.groupBoxSignalGeneration);
			// 
			// gbControlParams
			// 
			this.gbControlParams.Controls.Add(this.propViewControlsParams);
			resources.ApplyResources(this.gbControlParams, "gbControlParams");
			this.gbControlParams.Name = "gbControlParams";
			this.gbControlParams.TabStop = false;
			// 
			// propViewControlsParams
			// 
			this.propViewControlsParams.BackgroundColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.propViewControlsParams, "propViewControlsParams");
			this.propViewControlsParams.Name = "propViewControlsParams";
			this.propViewControlsParams.PropertyValueColumnWidth = 164;
			this.propViewControlsParams.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.propViewControlsParams.SelectedObject = null;
			this.propViewControlsParams.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.propViewControlsParams.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
			this.propViewControlsParams.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.propViewControlsParams_PropertyValueCellValidating);
			// 
			// groupBoxSignalGeneration
			// 
			this.groupBoxSignalGeneration.Controls.Add(this.dataGridViewSignalGeneration);
			resources.ApplyResources(this.groupBoxSignalGeneration, "groupBoxSignalGeneration");
			this.groupBoxSignalGeneration.Name = "groupBoxSignalGeneration";
			this.groupBoxSignalGeneration.TabStop = false;
			// 
			// dataGridViewSignalGeneration
			// 
			this.dataGridViewSignalGeneration.AllowUserToAddRows = false;
			this.dataGridViewSignalGeneration.AllowUserToDeleteRows = false;
			this.dataGridViewSignalGeneration.AllowUserToResizeRows = false;
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewSignalGeneration.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
			this.dataGridViewSignalGeneration.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewSignalGeneration.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnSignalName,
			this.ColumnUsage});
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewSignalGeneration.DefaultCellStyle = dataGridViewCellStyle6;
			resources.ApplyResources(this.dataGridViewSignalGeneration, "dataGridViewSignalGeneration");
			this.dataGridViewSignalGeneration.Name = "dataGridViewSignalGeneration";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewSignalGeneration.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
			this.dataGridViewSignalGeneration.RowHeadersVisible = false;
			this.dataGridViewSignalGeneration.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewSignalGeneration_CellBeginEdit);
			this.dataGridViewSignalGeneration.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewSignalGeneration_CellFormatting);
			// 
			// ColumnSignalName
			// 
			this.ColumnSignalName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColumnSignalName, "ColumnSignalName");
			this.ColumnSignalName.Name = "ColumnSignalName";
			this.ColumnSignalName.ReadOnly = true;
			this.ColumnSignalName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColumnUsage
			// 
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnUsage.DefaultCellStyle = dataGridViewCellStyle8;
			resources.ApplyResources(this.ColumnUsage, "ColumnUsage");
			this.ColumnUsage.Name = "ColumnUsage";
			// 
			// splitContainerManualAndScheme
			// 
			resources.ApplyResources(this.splitContainerManualAndScheme, "splitContainerManualAndScheme");
			this.splitContainerManualAndScheme.Name = "splitContainerManualAndScheme";
			// 
			// splitContainerManualAndScheme.Panel1
			// 
			this.splitContainerManualAndScheme.Panel1.Controls.Add(this.gbManualEnter);
			// 
			// splitContainerManualAndScheme.Panel2
			// 
			this.splitContainerManualAndScheme.Panel2.Controls.Add(this.gbMiniScheme);
			// 
			// gbManualEnter
			// 
			this.gbManualEnter.Controls.Add(this.propViewManualEnter);
			resources.ApplyResources(this.gbManualEnter, "gbManualEnter");
			this.gbManualEnter.Name = "gbManualEnter";
			this.gbManualEnter.TabStop = false;
			// 
			// propViewManualEnter
			// 
			this.propViewManualEnter.BackgroundColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.propViewManualEnter, "propViewManualEnter");
			this.propViewManualEnter.Name = "propViewManualEnter";
			this.propViewManualEnter.PropertyValueColumnWidth = 164;
			this.propViewManualEnter.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.propViewManualEnter.SelectedObject = null;
			this.propViewManualEnter.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.propViewManualEnter.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
			// 
			// gbMiniScheme
			// 
			this.gbMiniScheme.Controls.Add(this.pbScheme);
			resources.ApplyResources(this.gbMiniScheme, "gbMiniScheme");
			this.gbMiniScheme.Name = "gbMiniScheme";
			this.gbMiniScheme.TabStop = false;
			// 
			// pbScheme
			// 
			resources.ApplyResources(this.pbScheme, "pbScheme");
			this.pbScheme.Name = "pbScheme";
			this.pbScheme.TabStop = false;
			this.pbScheme.SizeChanged += new System.EventHandler(this.pbScheme_SizeChanged);
			this.pbScheme.Paint += new System.Windows.Forms.PaintEventHandler(this.pbScheme_Paint);
			this.pbScheme.DoubleClick += new System.EventHandler(this.pbScheme_DoubleClick);
			// 
			// actionList
			// 
			this.actionList.Actions.Add(this.actAddSignal);
			this.actionList.Actions.Add(this.actRemove);
			this.actionList.Actions.Add(this.actMoveUp);
			this.actionList.Actions.Add(this.actMoveDown);
			this.actionList.Actions.Add(this.actAddMeasurement);
			this.actionList.ContainerControl = this;
			// 
			// actAddSignal
			// 
			this.actAddSignal.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
			resources.ApplyResources(this.actAddSignal, "actAddSignal");
			this.actAddSignal.Execute += new System.EventHandler(this.actAddSignaling_Execute);
			this.actAddSignal.Update += new System.EventHandler(this.actAddSingaling_Update);
			// 
			// actRemove
			// 
			this.actRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
			resources.ApplyResources(this.actRemove, "actRemove");
			this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
			this.actRemove.Update += new System.EventHandler(this.actRemove_Update);
			// 
			// actMoveUp
			// 
			this.actMoveUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
			this.actMoveUp.Execute += new System.EventHandler(this.actMoveUp_Execute);
			this.actMoveUp.Update += new System.EventHandler(this.actMoveUp_Update);
			// 
			// actMoveDown
			// 
			this.actMoveDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
			this.actMoveDown.Execute += new System.EventHandler(this.actMoveDown_Execute);
			this.actMoveDown.Update += new System.EventHandler(this.actMoveDown_Update);
			// 
			// actAddMeasurement
			// 
			resources.ApplyResources(this.actAddMeasurement, "actAddMeasurement");
			this.actAddMeasurement.Update += new System.EventHandler(this.actAddMeasurement_Update);
			// 
			// cycleSignalItemViewModelBindingSource
			// 
			this.cycleSignalItemViewModelBindingSource.DataSource = typeof(Melrevio.CZGForms.ViewModels.CycleSignalItemViewModel);
			// 
			// TelealarmSignalFormBase
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.scMain);
			this.Name = "TelealarmSignalFormBase";
			this.scMain.Panel1.ResumeLayout(false);
			this.scMain.Panel1.PerformLayout();
			this.scMain.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
			this.scMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvSignals)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tcMain.ResumeLayout(false);
			this.splitContainerParams.Panel1.ResumeLayout(false);
			this.splitContainerParams.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerParams)).EndInit();
			this.splitContainerParams.ResumeLayout(false);
			this.splitContainerReliabilityAndSignals.Panel1.ResumeLayout(false);
			this.splitContainerReliabilityAndSignals.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerReliabilityAndSignals)).EndInit();
			this.splitContainerReliabilityAndSignals.ResumeLayout(false);
			this.gbControlParams.ResumeLayout(false);
			this.groupBoxSignalGeneration.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewSignalGeneration)).EndInit();
			this.splitContainerManualAndScheme.Panel1.ResumeLayout(false);
			this.splitContainerManualAndScheme.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerManualAndScheme)).EndInit();
			this.splitContainerManualAndScheme.ResumeLayout(false);
			this.gbManualEnter.ResumeLayout(false);
			this.gbMiniScheme.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbScheme)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cycleSignalItemViewModelBindingSource)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.SplitContainer scMain;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		private System.Windows.Forms.SplitContainer splitContainerParams;
		private System.Windows.Forms.GroupBox gbControlParams;
		protected Melrevio.CZGForms.Controls.PropertiesView propViewControlsParams;
		private System.Windows.Forms.GroupBox gbManualEnter;
		protected Melrevio.CZGForms.Controls.PropertiesView propViewManualEnter;
		protected Crad.Windows.Forms.Actions.Action actAddSignal;
		public System.Windows.Forms.DataGridView dgvSignals;
		protected Crad.Windows.Forms.Actions.ActionList actionList;
		protected Crad.Windows.Forms.Actions.Action actRemove;
		protected Crad.Windows.Forms.Actions.Action actMoveUp;
		protected Crad.Windows.Forms.Actions.Action actMoveDown;
		private Crad.Windows.Forms.Actions.Action actAddMeasurement;
		protected System.Windows.Forms.TabControl tcMain;
		protected System.Windows.Forms.TabPage tpReception;
		protected System.Windows.Forms.TabPage tpCalculated;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.DataGridViewTextBoxColumn NColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
		protected System.Windows.Forms.DataGridViewTextBoxColumn signalColumn;
		protected System.Windows.Forms.DataGridViewButtonColumn clmnSelectInput;
		private System.Windows.Forms.DataGridViewImageColumn clmnCalculation;
		private System.Windows.Forms.DataGridViewButtonColumn clmnSchemeEditor;
		protected Melrevio.CZGForms.Controls.DataGridViewComboBoxObjectListColumn CoordinationColumn;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn ManualInputColumn;
		private System.Windows.Forms.SplitContainer splitContainerManualAndScheme;
		private System.Windows.Forms.GroupBox gbMiniScheme;
		private System.Windows.Forms.PictureBox pbScheme;
		private System.Windows.Forms.SplitContainer splitContainerReliabilityAndSignals;
		private System.Windows.Forms.GroupBox groupBoxSignalGeneration;
		private System.Windows.Forms.DataGridView dataGridViewSignalGeneration;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSignalName;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn ColumnUsage;
		private System.Windows.Forms.BindingSource cycleSignalItemViewModelBindingSource;
	}
}
