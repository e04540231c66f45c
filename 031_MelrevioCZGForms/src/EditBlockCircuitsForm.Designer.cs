namespace Melrevio.CZGForms
{
  partial class EditBlockCircuitsForm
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
      if(disposing && (components != null))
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
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBlockCircuitsForm));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      this.dtGrdVwBlockCircuits = new System.Windows.Forms.DataGridView();
      this.clmnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwBlockCircuits)).BeginInit();
      this.panelButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // dtGrdVwBlockCircuits
      // 
      this.dtGrdVwBlockCircuits.AllowUserToAddRows = false;
      this.dtGrdVwBlockCircuits.AllowUserToDeleteRows = false;
      this.dtGrdVwBlockCircuits.AllowUserToResizeRows = false;
      this.dtGrdVwBlockCircuits.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dtGrdVwBlockCircuits.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
      this.dtGrdVwBlockCircuits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dtGrdVwBlockCircuits.ColumnHeadersVisible = false;
      this.dtGrdVwBlockCircuits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnIndex,
            this.clmnName});
      resources.ApplyResources(this.dtGrdVwBlockCircuits, "dtGrdVwBlockCircuits");
      this.dtGrdVwBlockCircuits.MultiSelect = false;
      this.dtGrdVwBlockCircuits.Name = "dtGrdVwBlockCircuits";
      this.dtGrdVwBlockCircuits.RowHeadersVisible = false;
      this.dtGrdVwBlockCircuits.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdVwBlockCircuits_CellFormatting);
      // 
      // clmnIndex
      // 
      this.clmnIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      this.clmnIndex.DefaultCellStyle = dataGridViewCellStyle1;
      resources.ApplyResources(this.clmnIndex, "clmnIndex");
      this.clmnIndex.Name = "clmnIndex";
      this.clmnIndex.ReadOnly = true;
      this.clmnIndex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmnIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // clmnName
      // 
      resources.ApplyResources(this.clmnName, "clmnName");
      this.clmnName.MaxInputLength = 50;
      this.clmnName.Name = "clmnName";
      this.clmnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.buttonOK);
      this.panelButtons.Controls.Add(this.buttonCancel);
      resources.ApplyResources(this.panelButtons, "panelButtons");
      this.panelButtons.Name = "panelButtons";
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // dataGridViewTextBoxColumn2
      // 
      resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // EditBlockCircuitsForm
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.dtGrdVwBlockCircuits);
      this.Controls.Add(this.panelButtons);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EditBlockCircuitsForm";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditBlockCircuitsForm_FormClosing);
      this.FontChanged += new System.EventHandler(this.EditBlockCircuitsForm_FontChanged);
      ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwBlockCircuits)).EndInit();
      this.panelButtons.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.DataGridView dtGrdVwBlockCircuits;
    private System.Windows.Forms.Panel panelButtons;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmnIndex;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
  }
}
