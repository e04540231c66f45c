namespace Melrevio.CZGForms
{
	partial class ARMProtectsForm
	{
		#region Component Designer generated code
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridView dtGrdProtects;

		private System.Windows.Forms.ImageList imageList1;

		private Melrevio.CZGForms.Controls.ProtectUstavkaListControl protectUstavkaListControl;
		private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectUstavkaValues;
		private System.Windows.Forms.Splitter splitterProtectUstavkaValuesGraphic;
		private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectUstavkaValuesGraphic;
		private Melrevio.CZGForms.Controls.ProtectUstavkaGraphicControl protectUstavkaGraphicControl1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectInputs;
		private Melrevio.CZGForms.Controls.ProtectInputsControl protectInputsControl;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARMProtectsForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dtGrdProtects = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitterProtectUstavkaValuesGraphic = new System.Windows.Forms.Splitter();
            this.collapsPnlProtectUstavkaValuesGraphic = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.protectUstavkaGraphicControl1 = new Melrevio.CZGForms.Controls.ProtectUstavkaGraphicControl();
            this.collapsPnlProtectInputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.protectInputsControl = new Melrevio.CZGForms.Controls.ProtectInputsControl();
            this.collapsPnlProtectUstavkaValues = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.protectUstavkaListControl = new Melrevio.CZGForms.Controls.ProtectUstavkaListControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdProtects)).BeginInit();
            this.collapsPnlProtectUstavkaValuesGraphic.SuspendLayout();
            this.collapsPnlProtectInputs.SuspendLayout();
            this.collapsPnlProtectUstavkaValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dtGrdProtects);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.splitterProtectUstavkaValuesGraphic);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectUstavkaValuesGraphic);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectInputs);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectUstavkaValues);
            // 
            // dtGrdProtects
            // 
            this.dtGrdProtects.AllowUserToAddRows = false;
            this.dtGrdProtects.AllowUserToDeleteRows = false;
            this.dtGrdProtects.AllowUserToResizeRows = false;
            this.dtGrdProtects.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtGrdProtects.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdProtects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdProtects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdProtects.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dtGrdProtects, "dtGrdProtects");
            this.dtGrdProtects.MultiSelect = false;
            this.dtGrdProtects.Name = "dtGrdProtects";
            this.dtGrdProtects.RowHeadersVisible = false;
            this.dtGrdProtects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtGrdProtects.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dtGrdProtects_CellPainting);
            this.dtGrdProtects.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdProtects_CellValueChanged);
            this.dtGrdProtects.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdProtects_RowEnter);
            this.dtGrdProtects.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtGrdProtects_KeyDown);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // splitterProtectUstavkaValuesGraphic
            // 
            resources.ApplyResources(this.splitterProtectUstavkaValuesGraphic, "splitterProtectUstavkaValuesGraphic");
            this.splitterProtectUstavkaValuesGraphic.Name = "splitterProtectUstavkaValuesGraphic";
            this.splitterProtectUstavkaValuesGraphic.TabStop = false;
            // 
            // collapsPnlProtectUstavkaValuesGraphic
            // 
            this.collapsPnlProtectUstavkaValuesGraphic.CollapsableHeight = 352;
            this.collapsPnlProtectUstavkaValuesGraphic.Collapsed = false;
            this.collapsPnlProtectUstavkaValuesGraphic.Controls.Add(this.protectUstavkaGraphicControl1);
            resources.ApplyResources(this.collapsPnlProtectUstavkaValuesGraphic, "collapsPnlProtectUstavkaValuesGraphic");
            this.collapsPnlProtectUstavkaValuesGraphic.Name = "collapsPnlProtectUstavkaValuesGraphic";
            // 
            // protectUstavkaGraphicControl1
            // 
            resources.ApplyResources(this.protectUstavkaGraphicControl1, "protectUstavkaGraphicControl1");
            this.protectUstavkaGraphicControl1.IsShowOriginProtectUstavkaValues = true;
            this.protectUstavkaGraphicControl1.Name = "protectUstavkaGraphicControl1";
            this.protectUstavkaGraphicControl1.Protect = null;
            // 
            // collapsPnlProtectInputs
            // 
            this.collapsPnlProtectInputs.CollapsableHeight = 100;
            this.collapsPnlProtectInputs.Collapsed = false;
            this.collapsPnlProtectInputs.Controls.Add(this.protectInputsControl);
            resources.ApplyResources(this.collapsPnlProtectInputs, "collapsPnlProtectInputs");
            this.collapsPnlProtectInputs.Name = "collapsPnlProtectInputs";
            // 
            // protectInputsControl
            // 
            resources.ApplyResources(this.protectInputsControl, "protectInputsControl");
            this.protectInputsControl.CzgCommandsLog = null;
            this.protectInputsControl.Name = "protectInputsControl";
            this.protectInputsControl.Protect = null;
            this.protectInputsControl.ReadOnly = true;
            this.protectInputsControl.VisibleInputsCountChanged += new System.EventHandler(this.protectInputsControl_VisibleInputsCountChanged);
            // 
            // collapsPnlProtectUstavkaValues
            // 
            this.collapsPnlProtectUstavkaValues.CollapsableHeight = 199;
            this.collapsPnlProtectUstavkaValues.Collapsed = false;
            this.collapsPnlProtectUstavkaValues.Controls.Add(this.protectUstavkaListControl);
            resources.ApplyResources(this.collapsPnlProtectUstavkaValues, "collapsPnlProtectUstavkaValues");
            this.collapsPnlProtectUstavkaValues.Name = "collapsPnlProtectUstavkaValues";
            // 
            // protectUstavkaListControl
            // 
            this.protectUstavkaListControl.ApplyUstavkaAccessRules = true;
            resources.ApplyResources(this.protectUstavkaListControl, "protectUstavkaListControl");
            this.protectUstavkaListControl.CzgCommandsLog = null;
            this.protectUstavkaListControl.Name = "protectUstavkaListControl";
            this.protectUstavkaListControl.Protect = null;
            this.protectUstavkaListControl.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.protectUstavkaListControl.UniqDiapasonColumnVisible = false;
            this.protectUstavkaListControl.VisibleUstavkaCountChanged += new System.EventHandler(this.protectUstavkaListControl_VisibleUstavkaCountChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "Protect.bmp");
            this.imageList1.Images.SetKeyName(1, "RO.bmp");
            // 
            // dataGridViewCheckBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ARMProtectsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Name = "ARMProtectsForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdProtects)).EndInit();
            this.collapsPnlProtectUstavkaValuesGraphic.ResumeLayout(false);
            this.collapsPnlProtectInputs.ResumeLayout(false);
            this.collapsPnlProtectUstavkaValues.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
