namespace Melrevio.ARM.Forms2
{
  partial class ProgramLiningsSettingsForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramLiningsSettingsForm));
      this.dataGridViewProgramLinings = new System.Windows.Forms.DataGridView();
      this.ColumnValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProgramLinings)).BeginInit();
      this.SuspendLayout();
      // 
      // dataGridViewProgramLinings
      // 
      resources.ApplyResources(this.dataGridViewProgramLinings, "dataGridViewProgramLinings");
      this.dataGridViewProgramLinings.AllowUserToAddRows = false;
      this.dataGridViewProgramLinings.AllowUserToDeleteRows = false;
      this.dataGridViewProgramLinings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewProgramLinings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnValue,
            this.ColumnName});
      this.dataGridViewProgramLinings.Name = "dataGridViewProgramLinings";
      this.dataGridViewProgramLinings.RowHeadersVisible = false;
      this.dataGridViewProgramLinings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProgramLinings_CellValueChanged);
      // 
      // ColumnValue
      // 
      resources.ApplyResources(this.ColumnValue, "ColumnValue");
      this.ColumnValue.Name = "ColumnValue";
      // 
      // ColumnName
      // 
      resources.ApplyResources(this.ColumnName, "ColumnName");
      this.ColumnName.Name = "ColumnName";
      this.ColumnName.ReadOnly = true;
      // 
      // ProgramLiningsSettingsForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.dataGridViewProgramLinings);
      this.Name = "ProgramLiningsSettingsForm";
      this.TabText = "Program linings";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgramLiningsForm_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProgramLinings)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.DataGridView dataGridViewProgramLinings;
    private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnValue;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
  }
}
