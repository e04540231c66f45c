namespace Melrevio.CZGForms.Controls
{
    partial class IndicationBlockBitsView
    {
        /// <summary>
        /// Контейнер компонентов
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить используемые ресурсы
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы должны быть освобождены</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndicationBlockBitsView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControlGroups = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGrdVwBlockBits = new System.Windows.Forms.DataGridView();
            this.columnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCircuitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControlGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockBits)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlGroups
            // 
            this.tabControlGroups.Controls.Add(this.tabPage1);
            this.tabControlGroups.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControlGroups, "tabControlGroups");
            this.tabControlGroups.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlGroups.Name = "tabControlGroups";
            this.tabControlGroups.SelectedIndex = 0;
            this.tabControlGroups.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlGroups_DrawItem);
            this.tabControlGroups.SelectedIndexChanged += new System.EventHandler(this.tabControlGroups_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGrdVwBlockBits
            // 
            this.dataGrdVwBlockBits.AllowUserToAddRows = false;
            this.dataGrdVwBlockBits.AllowUserToDeleteRows = false;
            this.dataGrdVwBlockBits.AllowUserToResizeRows = false;
            this.dataGrdVwBlockBits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrdVwBlockBits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnNumber,
            this.columnCircuitName});
            resources.ApplyResources(this.dataGrdVwBlockBits, "dataGrdVwBlockBits");
            this.dataGrdVwBlockBits.Name = "dataGrdVwBlockBits";
            this.dataGrdVwBlockBits.RowHeadersVisible = false;
            this.dataGrdVwBlockBits.RowTemplate.Height = 18;
            this.dataGrdVwBlockBits.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrdVwBlockBits_CellEndEdit);
            this.dataGrdVwBlockBits.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGrdVwBlockBits_CellFormatting);
            this.dataGrdVwBlockBits.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGrdVwBlockBits_CellMouseDown);
            this.dataGrdVwBlockBits.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGrdVwBlockBits_CellParsing);
            this.dataGrdVwBlockBits.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGrdVwBlockBits_KeyDown);
            // 
            // columnNumber
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.columnNumber.DefaultCellStyle = dataGridViewCellStyle1;
            this.columnNumber.Frozen = true;
            resources.ApplyResources(this.columnNumber, "columnNumber");
            this.columnNumber.Name = "columnNumber";
            this.columnNumber.ReadOnly = true;
            this.columnNumber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.columnNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnCircuitName
            // 
            this.columnCircuitName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.columnCircuitName, "columnCircuitName");
            this.columnCircuitName.Name = "columnCircuitName";
            this.columnCircuitName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // IndicationBlockBitsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGrdVwBlockBits);
            this.Controls.Add(this.tabControlGroups);
            this.Name = "IndicationBlockBitsView";
            this.tabControlGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrdVwBlockBits)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlGroups;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dataGrdVwBlockBits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCircuitName;
    }
}
