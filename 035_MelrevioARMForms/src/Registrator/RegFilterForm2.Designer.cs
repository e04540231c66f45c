namespace Melrevio.ARMForms.Registrator
{
	partial class RegFilterForm2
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegFilterForm2));
			this.groupBoxDevices = new System.Windows.Forms.GroupBox();
			this.checkedListBoxTerminals = new System.Windows.Forms.CheckedListBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.groupBoxDateFilter = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePickerToDate = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePickerFromDate = new System.Windows.Forms.DateTimePicker();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.groupBoxEvGroupFilter = new System.Windows.Forms.GroupBox();
			this.checkedListBoxEventGroups = new System.Windows.Forms.CheckedListBox();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.groupBoxGroupsSl = new System.Windows.Forms.GroupBox();
			this.checkedListBoxSliceGroups = new System.Windows.Forms.CheckedListBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonBlocks = new System.Windows.Forms.Button();
			this.buttonSliсe = new System.Windows.Forms.Button();
			this.groupBoxNameEvent = new System.Windows.Forms.GroupBox();
			this.textBoxNameEvent = new System.Windows.Forms.TextBox();
			this.groupBoxDevices.SuspendLayout();
			this.groupBoxDateFilter.SuspendLayout();
			this.groupBoxEvGroupFilter.SuspendLayout();
			this.groupBoxGroupsSl.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBoxNameEvent.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxDevices
			// 
			this.groupBoxDevices.Controls.Add(this.checkedListBoxTerminals);
			resources.ApplyResources(this.groupBoxDevices, "groupBoxDevices");
			this.groupBoxDevices.Name = "groupBoxDevices";
			this.groupBoxDevices.TabStop = false;
			// 
			// checkedListBoxTerminals
			// 
			this.checkedListBoxTerminals.CheckOnClick = true;
			resources.ApplyResources(this.checkedListBoxTerminals, "checkedListBoxTerminals");
			this.checkedListBoxTerminals.FormattingEnabled = true;
			this.checkedListBoxTerminals.Items.AddRange(new object[] {
				resources.GetString("checkedListBoxTerminals.Items"),
				resources.GetString("checkedListBoxTerminals.Items1"),
				resources.GetString("checkedListBoxTerminals.Items2")});
			this.checkedListBoxTerminals.Name = "checkedListBoxTerminals";
			this.checkedListBoxTerminals.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEventGroups_ItemCheck);
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// groupBoxDateFilter
			// 
			this.groupBoxDateFilter.Controls.Add(this.label2);
			this.groupBoxDateFilter.Controls.Add(this.dateTimePickerToDate);
			this.groupBoxDateFilter.Controls.Add(this.label1);
			this.groupBoxDateFilter.Controls.Add(this.dateTimePickerFromDate);
			resources.ApplyResources(this.groupBoxDateFilter, "groupBoxDateFilter");
			this.groupBoxDateFilter.Name = "groupBoxDateFilter";
			this.groupBoxDateFilter.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// dateTimePickerToDate
			// 
			resources.ApplyResources(this.dateTimePickerToDate, "dateTimePickerToDate");
			this.dateTimePickerToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerToDate.Name = "dateTimePickerToDate";
			this.dateTimePickerToDate.ShowUpDown = true;
			this.dateTimePickerToDate.ValueChanged += new System.EventHandler(this.dateTimePickerFromDate_ValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// dateTimePickerFromDate
			// 
			resources.ApplyResources(this.dateTimePickerFromDate, "dateTimePickerFromDate");
			this.dateTimePickerFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerFromDate.Name = "dateTimePickerFromDate";
			this.dateTimePickerFromDate.ShowUpDown = true;
			this.dateTimePickerFromDate.ValueChanged += new System.EventHandler(this.dateTimePickerFromDate_ValueChanged);
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// groupBoxEvGroupFilter
			// 
			this.groupBoxEvGroupFilter.Controls.Add(this.checkedListBoxEventGroups);
			resources.ApplyResources(this.groupBoxEvGroupFilter, "groupBoxEvGroupFilter");
			this.groupBoxEvGroupFilter.Name = "groupBoxEvGroupFilter";
			this.groupBoxEvGroupFilter.TabStop = false;
			this.groupBoxEvGroupFilter.LocationChanged += new System.EventHandler(this.groupBoxEvGroupFilter_Resize);
			this.groupBoxEvGroupFilter.Resize += new System.EventHandler(this.groupBoxEvGroupFilter_Resize);
			// 
			// checkedListBoxEventGroups
			// 
			this.checkedListBoxEventGroups.CheckOnClick = true;
			resources.ApplyResources(this.checkedListBoxEventGroups, "checkedListBoxEventGroups");
			this.checkedListBoxEventGroups.FormattingEnabled = true;
			this.checkedListBoxEventGroups.Items.AddRange(new object[] {
				resources.GetString("checkedListBoxEventGroups.Items"),
				resources.GetString("checkedListBoxEventGroups.Items1"),
				resources.GetString("checkedListBoxEventGroups.Items2"),
				resources.GetString("checkedListBoxEventGroups.Items3")});
			this.checkedListBoxEventGroups.Name = "checkedListBoxEventGroups";
			this.checkedListBoxEventGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEventGroups_ItemCheck);
			// 
			// splitter3
			// 
			resources.ApplyResources(this.splitter3, "splitter3");
			this.splitter3.Name = "splitter3";
			this.splitter3.TabStop = false;
			// 
			// groupBoxGroupsSl
			// 
			this.groupBoxGroupsSl.Controls.Add(this.checkedListBoxSliceGroups);
			resources.ApplyResources(this.groupBoxGroupsSl, "groupBoxGroupsSl");
			this.groupBoxGroupsSl.Name = "groupBoxGroupsSl";
			this.groupBoxGroupsSl.TabStop = false;
			// 
			// checkedListBoxSliceGroups
			// 
			this.checkedListBoxSliceGroups.CheckOnClick = true;
			resources.ApplyResources(this.checkedListBoxSliceGroups, "checkedListBoxSliceGroups");
			this.checkedListBoxSliceGroups.FormattingEnabled = true;
			this.checkedListBoxSliceGroups.Items.AddRange(new object[] {
				resources.GetString("checkedListBoxSliceGroups.Items"),
				resources.GetString("checkedListBoxSliceGroups.Items1"),
				resources.GetString("checkedListBoxSliceGroups.Items2"),
				resources.GetString("checkedListBoxSliceGroups.Items3")});
			this.checkedListBoxSliceGroups.Name = "checkedListBoxSliceGroups";
			this.checkedListBoxSliceGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEventGroups_ItemCheck);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonBlocks);
			this.panel1.Controls.Add(this.buttonSliсe);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// buttonBlocks
			// 
			resources.ApplyResources(this.buttonBlocks, "buttonBlocks");
			this.buttonBlocks.Name = "buttonBlocks";
			this.buttonBlocks.UseVisualStyleBackColor = true;
			this.buttonBlocks.Click += new System.EventHandler(this.buttonBlocks_Click);
			// 
			// buttonSliсe
			// 
			resources.ApplyResources(this.buttonSliсe, "buttonSliсe");
			this.buttonSliсe.Name = "buttonSliсe";
			this.buttonSliсe.UseVisualStyleBackColor = true;
			this.buttonSliсe.Click += new System.EventHandler(this.buttonSliсe_Click);
			// 
			// groupBoxNameEvent
			// 
			this.groupBoxNameEvent.Controls.Add(this.textBoxNameEvent);
			resources.ApplyResources(this.groupBoxNameEvent, "groupBoxNameEvent");
			this.groupBoxNameEvent.Name = "groupBoxNameEvent";
			this.groupBoxNameEvent.TabStop = false;
			// 
			// textBoxNameEvent
			// 
			resources.ApplyResources(this.textBoxNameEvent, "textBoxNameEvent");
			this.textBoxNameEvent.Name = "textBoxNameEvent";
			this.textBoxNameEvent.TextChanged += new System.EventHandler(this.textBoxNameEvent_TextChanged);
			// 
			// RegFilterForm2
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxGroupsSl);
			this.Controls.Add(this.splitter3);
			this.Controls.Add(this.groupBoxEvGroupFilter);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.groupBoxDateFilter);
			this.Controls.Add(this.groupBoxNameEvent);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.groupBoxDevices);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft;
			this.Name = "RegFilterForm2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegFilterForm_FormClosing);
			this.SizeChanged += new System.EventHandler(this.RegFilterForm2_SizeChanged);
			this.groupBoxDevices.ResumeLayout(false);
			this.groupBoxDateFilter.ResumeLayout(false);
			this.groupBoxDateFilter.PerformLayout();
			this.groupBoxEvGroupFilter.ResumeLayout(false);
			this.groupBoxGroupsSl.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBoxNameEvent.ResumeLayout(false);
			this.groupBoxNameEvent.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxDevices;
		private System.Windows.Forms.CheckedListBox checkedListBoxTerminals;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox groupBoxDateFilter;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.GroupBox groupBoxEvGroupFilter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dateTimePickerFromDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dateTimePickerToDate;
		private System.Windows.Forms.CheckedListBox checkedListBoxEventGroups;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.GroupBox groupBoxGroupsSl;
		private System.Windows.Forms.CheckedListBox checkedListBoxSliceGroups;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonBlocks;
		private System.Windows.Forms.Button buttonSliсe;
		private System.Windows.Forms.GroupBox groupBoxNameEvent;
		private System.Windows.Forms.TextBox textBoxNameEvent;
	}
}
