namespace Melrevio.ARM.Forms2
{
	partial class UpaskTrancieverTestForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpaskTrancieverTestForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpReceiverTest = new System.Windows.Forms.TabPage();
			this.cbRecTestMode = new System.Windows.Forms.CheckBox();
			this.dgViewReceiverCmd = new System.Windows.Forms.DataGridView();
			this.tpTransmitterTest = new System.Windows.Forms.TabPage();
			this.cbTrTestMode = new System.Windows.Forms.CheckBox();
			this.dgViewTransmitterCmd = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewPaintCheckBoxColumn1 = new Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewPaintCheckBoxColumn2 = new Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnTNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnTState = new Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn();
			this.clmnTCmdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnRState = new Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn();
			this.clmnRCmdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabControl.SuspendLayout();
			this.tpReceiverTest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgViewReceiverCmd)).BeginInit();
			this.tpTransmitterTest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgViewTransmitterCmd)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpReceiverTest);
			this.tabControl.Controls.Add(this.tpTransmitterTest);
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			// 
			// tpReceiverTest
			// 
			this.tpReceiverTest.Controls.Add(this.cbRecTestMode);
			this.tpReceiverTest.Controls.Add(this.dgViewReceiverCmd);
			resources.ApplyResources(this.tpReceiverTest, "tpReceiverTest");
			this.tpReceiverTest.Name = "tpReceiverTest";
			this.tpReceiverTest.UseVisualStyleBackColor = true;
			// 
			// cbRecTestMode
			// 
			resources.ApplyResources(this.cbRecTestMode, "cbRecTestMode");
			this.cbRecTestMode.Name = "cbRecTestMode";
			this.cbRecTestMode.UseVisualStyleBackColor = true;
			this.cbRecTestMode.CheckedChanged += new System.EventHandler(this.cbRecTestMode_CheckedChanged);
			// 
			// dgViewReceiverCmd
			// 
			this.dgViewReceiverCmd.AllowUserToAddRows = false;
			this.dgViewReceiverCmd.AllowUserToDeleteRows = false;
			this.dgViewReceiverCmd.AllowUserToResizeColumns = false;
			this.dgViewReceiverCmd.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dgViewReceiverCmd, "dgViewReceiverCmd");
			this.dgViewReceiverCmd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgViewReceiverCmd.ColumnHeadersVisible = false;
			this.dgViewReceiverCmd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnRNo,
            this.clmnRState,
            this.clmnRCmdName});
			this.dgViewReceiverCmd.Name = "dgViewReceiverCmd";
			this.dgViewReceiverCmd.ReadOnly = true;
			this.dgViewReceiverCmd.RowHeadersVisible = false;
			// 
			// tpTransmitterTest
			// 
			this.tpTransmitterTest.Controls.Add(this.cbTrTestMode);
			this.tpTransmitterTest.Controls.Add(this.dgViewTransmitterCmd);
			resources.ApplyResources(this.tpTransmitterTest, "tpTransmitterTest");
			this.tpTransmitterTest.Name = "tpTransmitterTest";
			this.tpTransmitterTest.UseVisualStyleBackColor = true;
			// 
			// cbTrTestMode
			// 
			resources.ApplyResources(this.cbTrTestMode, "cbTrTestMode");
			this.cbTrTestMode.Name = "cbTrTestMode";
			this.cbTrTestMode.UseVisualStyleBackColor = true;
			this.cbTrTestMode.CheckedChanged += new System.EventHandler(this.cbTrTestMode_CheckedChanged);
			// 
			// dgViewTransmitterCmd
			// 
			this.dgViewTransmitterCmd.AllowDrop = true;
			this.dgViewTransmitterCmd.AllowUserToAddRows = false;
			this.dgViewTransmitterCmd.AllowUserToDeleteRows = false;
			this.dgViewTransmitterCmd.AllowUserToResizeColumns = false;
			this.dgViewTransmitterCmd.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dgViewTransmitterCmd, "dgViewTransmitterCmd");
			this.dgViewTransmitterCmd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgViewTransmitterCmd.ColumnHeadersVisible = false;
			this.dgViewTransmitterCmd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnTNo,
            this.clmnTState,
            this.clmnTCmdName});
			this.dgViewTransmitterCmd.Name = "dgViewTransmitterCmd";
			this.dgViewTransmitterCmd.RowHeadersVisible = false;
			this.dgViewTransmitterCmd.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewTransmitterCmd_CellValueChanged);
			// 
			// dataGridViewTextBoxColumn1
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridViewPaintCheckBoxColumn1
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewPaintCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.dataGridViewPaintCheckBoxColumn1, "dataGridViewPaintCheckBoxColumn1");
			this.dataGridViewPaintCheckBoxColumn1.Name = "dataGridViewPaintCheckBoxColumn1";
			this.dataGridViewPaintCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewPaintCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// dataGridViewTextBoxColumn2
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dataGridViewTextBoxColumn3
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewPaintCheckBoxColumn2
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewPaintCheckBoxColumn2.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.dataGridViewPaintCheckBoxColumn2, "dataGridViewPaintCheckBoxColumn2");
			this.dataGridViewPaintCheckBoxColumn2.Name = "dataGridViewPaintCheckBoxColumn2";
			this.dataGridViewPaintCheckBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewPaintCheckBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// dataGridViewTextBoxColumn4
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dataGridViewTextBoxColumn5
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn6
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			// 
			// clmnTNo
			// 
			resources.ApplyResources(this.clmnTNo, "clmnTNo");
			this.clmnTNo.Name = "clmnTNo";
			this.clmnTNo.ReadOnly = true;
			this.clmnTNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnTState
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.clmnTState.DefaultCellStyle = dataGridViewCellStyle3;
			resources.ApplyResources(this.clmnTState, "clmnTState");
			this.clmnTState.Name = "clmnTState";
			this.clmnTState.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// clmnTCmdName
			// 
			resources.ApplyResources(this.clmnTCmdName, "clmnTCmdName");
			this.clmnTCmdName.Name = "clmnTCmdName";
			this.clmnTCmdName.ReadOnly = true;
			this.clmnTCmdName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.clmnTCmdName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnRNo
			// 
			resources.ApplyResources(this.clmnRNo, "clmnRNo");
			this.clmnRNo.Name = "clmnRNo";
			this.clmnRNo.ReadOnly = true;
			this.clmnRNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnRState
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.clmnRState.DefaultCellStyle = dataGridViewCellStyle4;
			resources.ApplyResources(this.clmnRState, "clmnRState");
			this.clmnRState.Name = "clmnRState";
			this.clmnRState.ReadOnly = true;
			this.clmnRState.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// clmnRCmdName
			// 
			resources.ApplyResources(this.clmnRCmdName, "clmnRCmdName");
			this.clmnRCmdName.Name = "clmnRCmdName";
			this.clmnRCmdName.ReadOnly = true;
			this.clmnRCmdName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// UpaskTrancieverTestForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl);
			this.Name = "UpaskTrancieverTestForm";
			this.tabControl.ResumeLayout(false);
			this.tpReceiverTest.ResumeLayout(false);
			this.tpReceiverTest.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgViewReceiverCmd)).EndInit();
			this.tpTransmitterTest.ResumeLayout(false);
			this.tpTransmitterTest.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgViewTransmitterCmd)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tpReceiverTest;
		private System.Windows.Forms.TabPage tpTransmitterTest;
		private System.Windows.Forms.DataGridView dgViewTransmitterCmd;
		private System.Windows.Forms.DataGridView dgViewReceiverCmd;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private System.Windows.Forms.CheckBox cbRecTestMode;
		private System.Windows.Forms.CheckBox cbTrTestMode;
		private Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn dataGridViewPaintCheckBoxColumn1;
		private Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn dataGridViewPaintCheckBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnRNo;
		private Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn clmnRState;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnRCmdName;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnTNo;
		private Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn clmnTState;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnTCmdName;
	}
}
