namespace Melrevio.ARM
{
    partial class HodographParamsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HodographParamsForm));
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBoxUsts = new System.Windows.Forms.GroupBox();
            this.dataGridViewUst = new System.Windows.Forms.DataGridView();
            this.ColumnUstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUstValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comboBoxProtects = new System.Windows.Forms.ComboBox();
            this.groupBoxMeasures = new System.Windows.Forms.GroupBox();
            this.listViewZMeasures = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.toolStripLocusParams = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddUserZ = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonModUserZ = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelUserZ = new System.Windows.Forms.ToolStripButton();
            this.groupBoxUsts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUst)).BeginInit();
            this.groupBoxMeasures.SuspendLayout();
            this.toolStripLocusParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // groupBoxUsts
            // 
            this.groupBoxUsts.Controls.Add(this.dataGridViewUst);
            this.groupBoxUsts.Controls.Add(this.comboBoxProtects);
            resources.ApplyResources(this.groupBoxUsts, "groupBoxUsts");
            this.groupBoxUsts.Name = "groupBoxUsts";
            this.groupBoxUsts.TabStop = false;
            // 
            // dataGridViewUst
            // 
            this.dataGridViewUst.AllowUserToAddRows = false;
            this.dataGridViewUst.AllowUserToDeleteRows = false;
            this.dataGridViewUst.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewUst.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUst.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnUstName,
            this.ColumnUstValue});
            resources.ApplyResources(this.dataGridViewUst, "dataGridViewUst");
            this.dataGridViewUst.Name = "dataGridViewUst";
            this.dataGridViewUst.ReadOnly = true;
            this.dataGridViewUst.RowHeadersVisible = false;
            // 
            // ColumnUstName
            // 
            resources.ApplyResources(this.ColumnUstName, "ColumnUstName");
            this.ColumnUstName.Name = "ColumnUstName";
            this.ColumnUstName.ReadOnly = true;
            // 
            // ColumnUstValue
            // 
            resources.ApplyResources(this.ColumnUstValue, "ColumnUstValue");
            this.ColumnUstValue.Name = "ColumnUstValue";
            this.ColumnUstValue.ReadOnly = true;
            // 
            // comboBoxProtects
            // 
            resources.ApplyResources(this.comboBoxProtects, "comboBoxProtects");
            this.comboBoxProtects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProtects.FormattingEnabled = true;
            this.comboBoxProtects.Name = "comboBoxProtects";
            this.comboBoxProtects.SelectedIndexChanged += new System.EventHandler(this.comboBoxProtects_SelectedIndexChanged);
            // 
            // groupBoxMeasures
            // 
            this.groupBoxMeasures.Controls.Add(this.listViewZMeasures);
            resources.ApplyResources(this.groupBoxMeasures, "groupBoxMeasures");
            this.groupBoxMeasures.Name = "groupBoxMeasures";
            this.groupBoxMeasures.TabStop = false;
            // 
            // listViewZMeasures
            // 
            this.listViewZMeasures.CheckBoxes = true;
            this.listViewZMeasures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            resources.ApplyResources(this.listViewZMeasures, "listViewZMeasures");
            this.listViewZMeasures.FullRowSelect = true;
            this.listViewZMeasures.GridLines = true;
            this.listViewZMeasures.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewZMeasures.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewZMeasures.Groups1")))});
            this.listViewZMeasures.MultiSelect = false;
            this.listViewZMeasures.Name = "listViewZMeasures";
            this.listViewZMeasures.ShowGroups = false;
            this.listViewZMeasures.UseCompatibleStateImageBehavior = false;
            this.listViewZMeasures.View = System.Windows.Forms.View.Details;
            this.listViewZMeasures.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewZMeasures_ItemCheck);
            this.listViewZMeasures.SelectedIndexChanged += new System.EventHandler(this.listViewZMeasures_SelectedIndexChanged);
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // toolStripLocusParams
            // 
            this.toolStripLocusParams.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddUserZ,
            this.toolStripButtonModUserZ,
            this.toolStripButtonDelUserZ});
            resources.ApplyResources(this.toolStripLocusParams, "toolStripLocusParams");
            this.toolStripLocusParams.Name = "toolStripLocusParams";
            // 
            // toolStripButtonAddUserZ
            // 
            this.toolStripButtonAddUserZ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddUserZ.Image = global::Melrevio.ARM.Properties.Resources.AddUzerZImage;
            resources.ApplyResources(this.toolStripButtonAddUserZ, "toolStripButtonAddUserZ");
            this.toolStripButtonAddUserZ.Name = "toolStripButtonAddUserZ";
            this.toolStripButtonAddUserZ.Click += new System.EventHandler(this.toolStripButtonAddUserZ_Click);
            // 
            // toolStripButtonModUserZ
            // 
            this.toolStripButtonModUserZ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonModUserZ, "toolStripButtonModUserZ");
            this.toolStripButtonModUserZ.Image = global::Melrevio.ARM.Properties.Resources.UzerZImage;
            this.toolStripButtonModUserZ.Name = "toolStripButtonModUserZ";
            this.toolStripButtonModUserZ.Click += new System.EventHandler(this.toolStripButtonModUserZ_Click);
            // 
            // toolStripButtonDelUserZ
            // 
            this.toolStripButtonDelUserZ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDelUserZ, "toolStripButtonDelUserZ");
            this.toolStripButtonDelUserZ.Image = global::Melrevio.ARM.Properties.Resources.DelUzerZImage;
            this.toolStripButtonDelUserZ.Name = "toolStripButtonDelUserZ";
            this.toolStripButtonDelUserZ.Click += new System.EventHandler(this.toolStripButtonDelUserZ_Click);
            // 
            // HodographParamsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxMeasures);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBoxUsts);
            this.Controls.Add(this.toolStripLocusParams);
            this.Name = RootTagName;
            this.TabText = "Уставки и измерения";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HodographParamsForm_FormClosing);
            this.groupBoxUsts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUst)).EndInit();
            this.groupBoxMeasures.ResumeLayout(false);
            this.toolStripLocusParams.ResumeLayout(false);
            this.toolStripLocusParams.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox groupBoxUsts;
        private System.Windows.Forms.DataGridView dataGridViewUst;
        private System.Windows.Forms.ComboBox comboBoxProtects;
        private System.Windows.Forms.GroupBox groupBoxMeasures;
        private System.Windows.Forms.ListView listViewZMeasures;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        public System.Windows.Forms.ToolStrip toolStripLocusParams;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddUserZ;
        private System.Windows.Forms.ToolStripButton toolStripButtonModUserZ;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelUserZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUstName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUstValue;
    }
}
