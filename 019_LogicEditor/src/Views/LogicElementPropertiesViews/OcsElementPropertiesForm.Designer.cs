namespace LogicEditor.Views.LogicElementPropertiesViews
{
  partial class OcsElementPropertiesForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OcsElementPropertiesForm));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.tbName = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.lblParamName = new System.Windows.Forms.Label();
      this.cbOcsItem = new System.Windows.Forms.ComboBox();
      this.cbRow = new System.Windows.Forms.ComboBox();
      this.lblRow = new System.Windows.Forms.Label();
      this.dgvOutputs = new System.Windows.Forms.DataGridView();
      this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmnAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.button1 = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.dgvOutputs)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tbName
      // 
      resources.ApplyResources(this.tbName, "tbName");
      this.tbName.Name = "tbName";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // lblParamName
      // 
      resources.ApplyResources(this.lblParamName, "lblParamName");
      this.lblParamName.Name = "lblParamName";
      // 
      // cbOcsItem
      // 
      resources.ApplyResources(this.cbOcsItem, "cbOcsItem");
      this.cbOcsItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbOcsItem.FormattingEnabled = true;
      this.cbOcsItem.Name = "cbOcsItem";
      this.cbOcsItem.SelectedValueChanged += new System.EventHandler(this.cbOcsItem_SelectedValueChanged);
      // 
      // cbRow
      // 
      resources.ApplyResources(this.cbRow, "cbRow");
      this.cbRow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbRow.FormattingEnabled = true;
      this.cbRow.Name = "cbRow";
      this.cbRow.SelectedValueChanged += new System.EventHandler(this.cbRow_SelectedValueChanged);
      // 
      // lblRow
      // 
      resources.ApplyResources(this.lblRow, "lblRow");
      this.lblRow.Name = "lblRow";
      // 
      // dgvOutputs
      // 
      this.dgvOutputs.AllowUserToAddRows = false;
      this.dgvOutputs.AllowUserToDeleteRows = false;
      this.dgvOutputs.AllowUserToResizeRows = false;
      this.dgvOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnName,
            this.clmnAddress});
      resources.ApplyResources(this.dgvOutputs, "dgvOutputs");
      this.dgvOutputs.Name = "dgvOutputs";
      this.dgvOutputs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvOutputs_CellValidating);
      // 
      // clmnName
      // 
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      this.clmnName.DefaultCellStyle = dataGridViewCellStyle1;
      resources.ApplyResources(this.clmnName, "clmnName");
      this.clmnName.Name = "clmnName";
      this.clmnName.ReadOnly = true;
      // 
      // clmnAddress
      // 
      this.clmnAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.clmnAddress, "clmnAddress");
      this.clmnAddress.Name = "clmnAddress";
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.button2_Click);
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.dgvOutputs);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // dataGridViewTextBoxColumn1
      // 
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn2
      // 
      resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      // 
      // OcsElementPropertiesForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.cbRow);
      this.Controls.Add(this.lblRow);
      this.Controls.Add(this.cbOcsItem);
      this.Controls.Add(this.lblParamName);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.tbName);
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OcsElementPropertiesForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OcsElementProperties_KeyDown);
      ((System.ComponentModel.ISupportInitialize)(this.dgvOutputs)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.TextBox tbName;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label lblParamName;
    private System.Windows.Forms.ComboBox cbOcsItem;
    private System.Windows.Forms.ComboBox cbRow;
    private System.Windows.Forms.Label lblRow;
    private System.Windows.Forms.DataGridView dgvOutputs;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmnAddress;
  }
}
