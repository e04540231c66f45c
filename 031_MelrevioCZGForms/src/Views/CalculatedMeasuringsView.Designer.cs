namespace Melrevio.CZGForms.Views
{
	partial class CalculatedMeasuringsView
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculatedMeasuringsView));
			toolStrip1 = new System.Windows.Forms.ToolStrip();
			toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			dtGrdVwCalculatedMeasurings = new Melrevio.CZGForms.Controls.CustomDataGrid();
			clmnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnMeasuringName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnIsNominal = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			clmnMeasuringUnit = new System.Windows.Forms.DataGridViewComboBoxColumn();
			clmnMeasuringFormula = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnMeasuringFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnSmoothCoeff = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnDeadBand = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnDbAbsolute = new System.Windows.Forms.DataGridViewTextBoxColumn();
			clmnFPResult = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			clmnOscillography = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			contextMenuCalculatedMeasurings = new System.Windows.Forms.ContextMenuStrip(components);
			tlStrMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			tlStrMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			actionList1 = new Crad.Windows.Forms.Actions.ActionList(components);
			actAddCalculatedMeasuring = new Crad.Windows.Forms.Actions.Action();
			actRemoveCalculatedMeasurings = new Crad.Windows.Forms.Actions.Action();
			actMoveMeasuringsUp = new Crad.Windows.Forms.Actions.Action();
			actMoveMeasuringDown = new Crad.Windows.Forms.Actions.Action();
			actPasteCalcMeas = new Crad.Windows.Forms.Actions.Action();
			dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			panel1 = new System.Windows.Forms.Panel();
			label8 = new System.Windows.Forms.Label();
			udCalcMeasuringInterval = new System.Windows.Forms.NumericUpDown();
			buttonHelp = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
			toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(dtGrdVwCalculatedMeasurings)).BeginInit();
			contextMenuCalculatedMeasurings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(actionList1)).BeginInit();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(udCalcMeasuringInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
			SuspendLayout();
			// 
			// toolStrip1
			// 
			errorProvider1.SetIconAlignment(toolStrip1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("toolStrip1.IconAlignment"))));
			toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				toolStripButton1,
				toolStripButton2,
				toolStripSeparator1,
				toolStripButton3,
				toolStripButton4});
			resources.ApplyResources(toolStrip1, "toolStrip1");
			toolStrip1.Name = "toolStrip1";
			// 
			// toolStripButton1
			// 
			actionList1.SetAction(toolStripButton1, actAddCalculatedMeasuring);
			toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			toolStripButton1.Image = Melrevio.CZGForms.Properties.Resources.AddPlus;
			resources.ApplyResources(toolStripButton1, "toolStripButton1");
			toolStripButton1.Name = "toolStripButton1";
			// 
			// toolStripButton2
			// 
			actionList1.SetAction(toolStripButton2, actRemoveCalculatedMeasurings);
			toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			toolStripButton2.Image = Melrevio.CZGForms.Properties.Resources.Delete;
			resources.ApplyResources(toolStripButton2, "toolStripButton2");
			toolStripButton2.Name = "toolStripButton2";
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButton3
			// 
			actionList1.SetAction(toolStripButton3, actMoveMeasuringsUp);
			toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			toolStripButton3.Image = Melrevio.CZGForms.Properties.Resources.Up_Strelka;
			resources.ApplyResources(toolStripButton3, "toolStripButton3");
			toolStripButton3.Name = "toolStripButton3";
			// 
			// toolStripButton4
			// 
			actionList1.SetAction(toolStripButton4, actMoveMeasuringDown);
			toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			toolStripButton4.Image = Melrevio.CZGForms.Properties.Resources.Down_Strelka;
			resources.ApplyResources(toolStripButton4, "toolStripButton4");
			toolStripButton4.Name = "toolStripButton4";
			// 
			// dtGrdVwCalculatedMeasurings
			// 
			dtGrdVwCalculatedMeasurings.AllowUserToAddRows = false;
			dtGrdVwCalculatedMeasurings.AllowUserToDeleteRows = false;
			dtGrdVwCalculatedMeasurings.AllowUserToResizeRows = false;
			dtGrdVwCalculatedMeasurings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			dtGrdVwCalculatedMeasurings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dtGrdVwCalculatedMeasurings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				clmnNumber,
				clmnMeasuringName,
				clmnIsNominal,
				clmnMeasuringUnit,
				clmnMeasuringFormula,
				clmnMeasuringFormat,
				clmnSmoothCoeff,
				clmnMaxValue,
				clmnDeadBand,
				clmnDbAbsolute,
				clmnFPResult,
				clmnOscillography});
			dtGrdVwCalculatedMeasurings.ContextMenuStrip = contextMenuCalculatedMeasurings;
			resources.ApplyResources(dtGrdVwCalculatedMeasurings, "dtGrdVwCalculatedMeasurings");
			errorProvider1.SetIconAlignment(dtGrdVwCalculatedMeasurings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("dtGrdVwCalculatedMeasurings.IconAlignment"))));
			dtGrdVwCalculatedMeasurings.Name = "dtGrdVwCalculatedMeasurings";
			dtGrdVwCalculatedMeasurings.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(dtGrdVwCalculatedMeasurings_CellEndEdit);
			dtGrdVwCalculatedMeasurings.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(dtGrdVwCalculatedMeasurings_CellMouseDown);
			dtGrdVwCalculatedMeasurings.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(dtGrdVwCalculatedMeasurings_CellParsing);
			dtGrdVwCalculatedMeasurings.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(dtGrdVwCalculatedMeasurings_CellValidating);
			dtGrdVwCalculatedMeasurings.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(dtGrdVwCalculatedMeasurings_DataBindingComplete);
			dtGrdVwCalculatedMeasurings.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(dtGrdVwCalculatedMeasurings_DataError);
			dtGrdVwCalculatedMeasurings.SelectionChanged += new System.EventHandler(dtGrdVwCalculatedMeasurings_SelectionChanged);
			dtGrdVwCalculatedMeasurings.KeyUp += new System.Windows.Forms.KeyEventHandler(dtGrdVwCalculatedMeasurings_KeyUp);
			// 
			// clmnNumber
			// 
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			clmnNumber.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(clmnNumber, "clmnNumber");
			clmnNumber.Name = "clmnNumber";
			clmnNumber.ReadOnly = true;
			clmnNumber.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			clmnNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnMeasuringName
			// 
			resources.ApplyResources(clmnMeasuringName, "clmnMeasuringName");
			clmnMeasuringName.Name = "clmnMeasuringName";
			// 
			// clmnIsNominal
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			clmnIsNominal.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(clmnIsNominal, "clmnIsNominal");
			clmnIsNominal.Name = "clmnIsNominal";
			clmnIsNominal.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// clmnMeasuringUnit
			// 
			clmnMeasuringUnit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(clmnMeasuringUnit, "clmnMeasuringUnit");
			clmnMeasuringUnit.Name = "clmnMeasuringUnit";
			// 
			// clmnMeasuringFormula
			// 
			resources.ApplyResources(clmnMeasuringFormula, "clmnMeasuringFormula");
			clmnMeasuringFormula.Name = "clmnMeasuringFormula";
			// 
			// clmnMeasuringFormat
			// 
			resources.ApplyResources(clmnMeasuringFormat, "clmnMeasuringFormat");
			clmnMeasuringFormat.Name = "clmnMeasuringFormat";
			// 
			// clmnSmoothCoeff
			// 
			dataGridViewCellStyle3.Format = "N4";
			clmnSmoothCoeff.DefaultCellStyle = dataGridViewCellStyle3;
			resources.ApplyResources(clmnSmoothCoeff, "clmnSmoothCoeff");
			clmnSmoothCoeff.Name = "clmnSmoothCoeff";
			// 
			// clmnMaxValue
			// 
			resources.ApplyResources(clmnMaxValue, "clmnMaxValue");
			clmnMaxValue.Name = "clmnMaxValue";
			// 
			// clmnDeadBand
			// 
			resources.ApplyResources(clmnDeadBand, "clmnDeadBand");
			clmnDeadBand.Name = "clmnDeadBand";
			// 
			// clmnDbAbsolute
			// 
			resources.ApplyResources(clmnDbAbsolute, "clmnDbAbsolute");
			clmnDbAbsolute.Name = "clmnDbAbsolute";
			clmnDbAbsolute.ReadOnly = true;
			// 
			// clmnFPResult
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			clmnFPResult.DefaultCellStyle = dataGridViewCellStyle4;
			resources.ApplyResources(clmnFPResult, "clmnFPResult");
			clmnFPResult.Name = "clmnFPResult";
			clmnFPResult.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			clmnFPResult.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// clmnOscillography
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			clmnOscillography.DefaultCellStyle = dataGridViewCellStyle5;
			resources.ApplyResources(clmnOscillography, "clmnOscillography");
			clmnOscillography.Name = "clmnOscillography";
			// 
			// contextMenuCalculatedMeasurings
			// 
			errorProvider1.SetIconAlignment(contextMenuCalculatedMeasurings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("contextMenuCalculatedMeasurings.IconAlignment"))));
			contextMenuCalculatedMeasurings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				tlStrMenuItemCopy,
				tlStrMenuItemPaste});
			contextMenuCalculatedMeasurings.Name = "contextMenuCalculatedMeasurings";
			resources.ApplyResources(contextMenuCalculatedMeasurings, "contextMenuCalculatedMeasurings");
			// 
			// tlStrMenuItemCopy
			// 
			tlStrMenuItemCopy.Name = "tlStrMenuItemCopy";
			resources.ApplyResources(tlStrMenuItemCopy, "tlStrMenuItemCopy");
			tlStrMenuItemCopy.Click += new System.EventHandler(tlStrMenuItemCopy_Click);
			// 
			// tlStrMenuItemPaste
			// 
			actionList1.SetAction(tlStrMenuItemPaste, actPasteCalcMeas);
			tlStrMenuItemPaste.Name = "tlStrMenuItemPaste";
			resources.ApplyResources(tlStrMenuItemPaste, "tlStrMenuItemPaste");
			// 
			// actionList1
			// 
			actionList1.Actions.Add(actAddCalculatedMeasuring);
			actionList1.Actions.Add(actRemoveCalculatedMeasurings);
			actionList1.Actions.Add(actMoveMeasuringsUp);
			actionList1.Actions.Add(actMoveMeasuringDown);
			actionList1.Actions.Add(actPasteCalcMeas);
			actionList1.ContainerControl = this;
			// 
			// actAddCalculatedMeasuring
			// 
			actAddCalculatedMeasuring.Image = Melrevio.CZGForms.Properties.Resources.AddPlus;
			resources.ApplyResources(actAddCalculatedMeasuring, "actAddCalculatedMeasuring");
			actAddCalculatedMeasuring.Execute += new System.EventHandler(actAddCalculatedMeasuring_Execute);
			actAddCalculatedMeasuring.Update += new System.EventHandler(actAddCalculatedMeasuring_Update);
			// 
			// actRemoveCalculatedMeasurings
			// 
			actRemoveCalculatedMeasurings.Image = Melrevio.CZGForms.Properties.Resources.Delete;
			resources.ApplyResources(actRemoveCalculatedMeasurings, "actRemoveCalculatedMeasurings");
			actRemoveCalculatedMeasurings.BeforeExecute += new System.ComponentModel.CancelEventHandler(action_BeforeExecute);
			actRemoveCalculatedMeasurings.Execute += new System.EventHandler(actRemoveCalculatedMeasurings_Execute);
			actRemoveCalculatedMeasurings.Update += new System.EventHandler(actRemoveCalculatedMeasurings_Update);
			// 
			// actMoveMeasuringsUp
			// 
			actMoveMeasuringsUp.Image = Melrevio.CZGForms.Properties.Resources.Up_Strelka;
			resources.ApplyResources(actMoveMeasuringsUp, "actMoveMeasuringsUp");
			actMoveMeasuringsUp.Execute += new System.EventHandler(actMoveMeasuringsUp_Execute);
			actMoveMeasuringsUp.Update += new System.EventHandler(actMoveMeasuringsUp_Update);
			// 
			// actMoveMeasuringDown
			// 
			actMoveMeasuringDown.Image = Melrevio.CZGForms.Properties.Resources.Down_Strelka;
			resources.ApplyResources(actMoveMeasuringDown, "actMoveMeasuringDown");
			actMoveMeasuringDown.Execute += new System.EventHandler(actMoveMeasuringDown_Execute);
			actMoveMeasuringDown.Update += new System.EventHandler(actMoveMeasuringDown_Update);
			// 
			// actPasteCalcMeas
			// 
			resources.ApplyResources(actPasteCalcMeas, "actPasteCalcMeas");
			actPasteCalcMeas.Execute += new System.EventHandler(actPasteCalcMeas_Execute);
			// 
			// dataGridViewTextBoxColumn1
			// 
			resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// panel1
			// 
			panel1.Controls.Add(label8);
			panel1.Controls.Add(udCalcMeasuringInterval);
			panel1.Controls.Add(buttonHelp);
			panel1.Controls.Add(label1);
			resources.ApplyResources(panel1, "panel1");
			errorProvider1.SetIconAlignment(panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel1.IconAlignment"))));
			panel1.Name = "panel1";
			// 
			// label8
			// 
			resources.ApplyResources(label8, "label8");
			label8.Name = "label8";
			// 
			// udCalcMeasuringInterval
			// 
			udCalcMeasuringInterval.Increment = new decimal(new int[] { 50, 0, 0, 0 });
			resources.ApplyResources(udCalcMeasuringInterval, "udCalcMeasuringInterval");
			udCalcMeasuringInterval.Maximum = new decimal(new int[] { 30000, 0, 0, 0 });
			udCalcMeasuringInterval.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
			udCalcMeasuringInterval.Name = "udCalcMeasuringInterval";
			udCalcMeasuringInterval.Value = new decimal(new int[] { 100, 0, 0, 0 });
			udCalcMeasuringInterval.ValueChanged += new System.EventHandler(udCalcMeasuringInterval_ValueChanged);
			udCalcMeasuringInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(udCalcMeasuringInterval_KeyPress);
			udCalcMeasuringInterval.Validating += new System.ComponentModel.CancelEventHandler(udCalcMeasuringInterval_Validating);
			udCalcMeasuringInterval.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(buttonHelp, "buttonHelp");
			errorProvider1.SetIconAlignment(buttonHelp, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonHelp.IconAlignment"))));
			buttonHelp.Image = Melrevio.CZGForms.Properties.Resources.Magnifier2;
			buttonHelp.Name = "buttonHelp";
			buttonHelp.UseVisualStyleBackColor = true;
			buttonHelp.Click += new System.EventHandler(buttonHelp_Click);
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			errorProvider1.SetIconAlignment(label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
			label1.Name = "label1";
			// 
			// errorProvider1
			// 
			errorProvider1.ContainerControl = this;
			resources.ApplyResources(errorProvider1, "errorProvider1");
			// 
			// CalculatedMeasuringsView
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(dtGrdVwCalculatedMeasurings);
			Controls.Add(toolStrip1);
			Controls.Add(panel1);
			Name = "CalculatedMeasuringsView";
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(dtGrdVwCalculatedMeasurings)).EndInit();
			contextMenuCalculatedMeasurings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(actionList1)).EndInit();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(udCalcMeasuringInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private System.Windows.Forms.ToolStrip toolStrip1;
		private Melrevio.CZGForms.Controls.CustomDataGrid dtGrdVwCalculatedMeasurings;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private Crad.Windows.Forms.Actions.ActionList actionList1;
		private Crad.Windows.Forms.Actions.Action actAddCalculatedMeasuring;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private Crad.Windows.Forms.Actions.Action actRemoveCalculatedMeasurings;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private Crad.Windows.Forms.Actions.Action actMoveMeasuringsUp;
		private Crad.Windows.Forms.Actions.Action actMoveMeasuringDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ContextMenuStrip contextMenuCalculatedMeasurings;
		private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemPaste;
		private System.Windows.Forms.ToolStripMenuItem tlStrMenuItemCopy;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown udCalcMeasuringInterval;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasuringName;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnIsNominal;
		private System.Windows.Forms.DataGridViewComboBoxColumn clmnMeasuringUnit;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasuringFormula;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnMeasuringFormat;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnSmoothCoeff;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnMaxValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnDeadBand;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnDbAbsolute;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnFPResult;
		private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn clmnOscillography;
		private Crad.Windows.Forms.Actions.Action actPasteCalcMeas;
	}
}
