  namespace Melrevio.CZGForms
  {
      partial class SwitchResourceControl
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

          #region Component Designer generated code

          private void InitializeComponent()
          {
              this.components = new System.ComponentModel.Container();
              System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchResourceControl));
              this.dataGridView1 = new System.Windows.Forms.DataGridView();
              this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
              this.mnuItmAddPoint = new System.Windows.Forms.ToolStripMenuItem();
              this.mnuItmDelPoint = new System.Windows.Forms.ToolStripMenuItem();
              this.toolStrip = new System.Windows.Forms.ToolStrip();
              this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
              this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
              this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
              ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
              this.contextMenuStrip1.SuspendLayout();
              this.toolStrip.SuspendLayout();
              this.SuspendLayout();
              // 
              // dataGridView1
              // 
              this.dataGridView1.AllowUserToAddRows = false;
              this.dataGridView1.AllowUserToDeleteRows = false;
              this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
              this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
              this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
              this.Column1,
              this.Column2,
              this.Column3,
              this.Column4,
              this.Column5});
              this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
              resources.ApplyResources(this.dataGridView1, "dataGridView1");
              this.dataGridView1.MultiSelect = false;
              this.dataGridView1.Name = "dataGridView1";
              this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
              this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
              this.dataGridView1.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridView1_CellParsing);
              this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
              // 
              // contextMenuStrip1
              // 
              this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
              this.mnuItmAddPoint,
              this.mnuItmDelPoint});
              this.contextMenuStrip1.Name = "contextMenuStrip1";
              resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
              this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
              // 
              // mnuItmAddPoint
              // 
              this.mnuItmAddPoint.Name = "mnuItmAddPoint";
              resources.ApplyResources(this.mnuItmAddPoint, "mnuItmAddPoint");
              this.mnuItmAddPoint.Click += new System.EventHandler(this.добавитьТочкуЗависимостиToolStripMenuItem_Click);
              // 
              // mnuItmDelPoint
              // 
              this.mnuItmDelPoint.Name = "mnuItmDelPoint";
              resources.ApplyResources(this.mnuItmDelPoint, "mnuItmDelPoint");
              this.mnuItmDelPoint.Click += new System.EventHandler(this.mnuItmDelPoint_Click);
              // 
              // toolStrip
              // 
              this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
              this.toolStripButtonAdd,
              this.toolStripButtonRemove});
              resources.ApplyResources(this.toolStrip, "toolStrip");
              this.toolStrip.Name = "toolStrip";
              // 
              // toolStripButtonAdd
              // 
              this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
              this.toolStripButtonAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
              resources.ApplyResources(this.toolStripButtonAdd, "toolStripButtonAdd");
              this.toolStripButtonAdd.Name = "toolStripButtonAdd";
              this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
              // 
              // toolStripButtonRemove
              // 
              this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
              this.toolStripButtonRemove.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
              resources.ApplyResources(this.toolStripButtonRemove, "toolStripButtonRemove");
              this.toolStripButtonRemove.Name = "toolStripButtonRemove";
              this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
              // 
              // dataGridViewTextBoxColumn1
              // 
              this.dataGridViewTextBoxColumn1.Frozen = true;
              resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
              this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
              this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // dataGridViewTextBoxColumn2
              // 
              this.dataGridViewTextBoxColumn2.DividerWidth = 2;
              this.dataGridViewTextBoxColumn2.Frozen = true;
              resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
              this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
              this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // dataGridViewTextBoxColumn3
              // 
              resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
              this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
              this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // dataGridViewTextBoxColumn4
              // 
              resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
              this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
              this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // dataGridViewTextBoxColumn5
              // 
              resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
              this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
              this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // Column1
              // 
              this.Column1.Frozen = true;
              resources.ApplyResources(this.Column1, "Column1");
              this.Column1.Name = "Column1";
              this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // Column2
              // 
              this.Column2.DividerWidth = 2;
              this.Column2.Frozen = true;
              resources.ApplyResources(this.Column2, "Column2");
              this.Column2.Name = "Column2";
              this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // Column3
              // 
              resources.ApplyResources(this.Column3, "Column3");
              this.Column3.Name = "Column3";
              this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // Column4
              // 
              resources.ApplyResources(this.Column4, "Column4");
              this.Column4.Name = "Column4";
              this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // Column5
              // 
              resources.ApplyResources(this.Column5, "Column5");
              this.Column5.Name = "Column5";
              this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
              // 
              // SwitchResourceControl
              // 
              resources.ApplyResources(this, "$this");
              this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
              this.Controls.Add(this.dataGridView1);
              this.Controls.Add(this.toolStrip);
              this.Name = "SwitchResourceControl";
              ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
              this.contextMenuStrip1.ResumeLayout(false);
              this.toolStrip.ResumeLayout(false);
              this.toolStrip.PerformLayout();
              this.ResumeLayout(false);
              this.PerformLayout();
          }

          #endregion

          private System.Windows.Forms.DataGridView dataGridView1;
          private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
          private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
          private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
          private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
          private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
          private System.Windows.Forms.ToolStripMenuItem mnuItmAddPoint;
          private System.Windows.Forms.ToolStripMenuItem mnuItmDelPoint;
          private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
          private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
          private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
          private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
          private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
          private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
          private System.Windows.Forms.ToolStrip toolStrip;
          private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
          private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
      }
  }
