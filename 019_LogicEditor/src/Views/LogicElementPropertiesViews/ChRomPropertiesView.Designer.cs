using System;
namespace LogicEditor.Views.LogicElementPropertiesViews
{
  partial class ChRomPropertiesView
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChRomPropertiesView));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      this.textBoxName = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.groupBoxInputs = new System.Windows.Forms.GroupBox();
      this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.numericNStart = new System.Windows.Forms.NumericUpDown();
      this.numericNMin = new System.Windows.Forms.NumericUpDown();
      this.numericNMax = new System.Windows.Forms.NumericUpDown();
      this.labelDeadLevels = new System.Windows.Forms.Label();
      this.labelNStart = new System.Windows.Forms.Label();
      this.labelNMin = new System.Windows.Forms.Label();
      this.textBoxDeadLevels = new System.Windows.Forms.TextBox();
      this.labelNMax = new System.Windows.Forms.Label();
      this.logicElementOwningProtectEditor = new LogicEditor.Views.LogicElementPropertiesViews.LogicElementOwningProtectEditor();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
      this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
      this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnInNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.groupBoxInputs.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericNStart)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericNMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericNMax)).BeginInit();
      this.panel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.groupBoxOutputs.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
      this.SuspendLayout();
      // 
      // textBoxName
      // 
      resources.ApplyResources(this.textBoxName, "textBoxName");
      this.textBoxName.Name = "textBoxName";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // groupBoxInputs
      // 
      resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
      this.groupBoxInputs.Controls.Add(this.dataGridViewInputs);
      this.groupBoxInputs.Name = "groupBoxInputs";
      this.groupBoxInputs.TabStop = false;
      // 
      // dataGridViewInputs
      // 
      this.dataGridViewInputs.AllowUserToAddRows = false;
      this.dataGridViewInputs.AllowUserToDeleteRows = false;
      this.dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInNumber,
            this.ColumnLabel});
      resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
      this.dataGridViewInputs.Name = "dataGridViewInputs";
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Name = "buttonOK";
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Name = "buttonCancel";
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
      this.panel1.Controls.Add(this.numericNStart);
      this.panel1.Controls.Add(this.numericNMin);
      this.panel1.Controls.Add(this.numericNMax);
      this.panel1.Controls.Add(this.labelDeadLevels);
      this.panel1.Controls.Add(this.labelNStart);
      this.panel1.Controls.Add(this.labelNMin);
      this.panel1.Controls.Add(this.textBoxDeadLevels);
      this.panel1.Controls.Add(this.labelNMax);
      this.panel1.Name = "panel1";
      // 
      // numericNStart
      // 
      resources.ApplyResources(this.numericNStart, "numericNStart");
      this.numericNStart.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
      this.numericNStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericNStart.Name = "numericNStart";
      this.numericNStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericNStart.ValueChanged += new System.EventHandler(this.numericNStart_ValueChanged);
      this.numericNStart.Validating += new System.ComponentModel.CancelEventHandler(this.numericNStart_Validating);
      // 
      // numericNMin
      // 
      resources.ApplyResources(this.numericNMin, "numericNMin");
      this.numericNMin.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
      this.numericNMin.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericNMin.Name = "numericNMin";
      this.numericNMin.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericNMin.ValueChanged += new System.EventHandler(this.numericNMin_ValueChanged);
      this.numericNMin.Validating += new System.ComponentModel.CancelEventHandler(this.numericNMin_Validating);
      // 
      // numericNMax
      // 
      resources.ApplyResources(this.numericNMax, "numericNMax");
      this.numericNMax.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
      this.numericNMax.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericNMax.Name = "numericNMax";
      this.numericNMax.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericNMax.ValueChanged += new System.EventHandler(this.numericNMax_ValueChanged);
      this.numericNMax.Validating += new System.ComponentModel.CancelEventHandler(this.numericNMax_Validating);
      // 
      // labelDeadLevels
      // 
      resources.ApplyResources(this.labelDeadLevels, "labelDeadLevels");
      this.labelDeadLevels.Name = "labelDeadLevels";
      // 
      // labelNStart
      // 
      resources.ApplyResources(this.labelNStart, "labelNStart");
      this.labelNStart.Name = "labelNStart";
      // 
      // labelNMin
      // 
      resources.ApplyResources(this.labelNMin, "labelNMin");
      this.labelNMin.Name = "labelNMin";
      // 
      // textBoxDeadLevels
      // 
      resources.ApplyResources(this.textBoxDeadLevels, "textBoxDeadLevels");
      this.textBoxDeadLevels.Name = "textBoxDeadLevels";
      // 
      // labelNMax
      // 
      resources.ApplyResources(this.labelNMax, "labelNMax");
      this.labelNMax.Name = "labelNMax";
      // 
      // logicElementOwningProtectEditor
      // 
      this.tableLayoutPanel1.SetColumnSpan(this.logicElementOwningProtectEditor, 2);
      resources.ApplyResources(this.logicElementOwningProtectEditor, "logicElementOwningProtectEditor");
      this.logicElementOwningProtectEditor.Name = "logicElementOwningProtectEditor";
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.textBoxName);
      this.panel2.Controls.Add(this.label2);
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Name = "panel2";
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.buttonOK);
      this.panel3.Controls.Add(this.buttonCancel);
      resources.ApplyResources(this.panel3, "panel3");
      this.panel3.Name = "panel3";
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.groupBoxInputs, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.groupBoxOutputs, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.logicElementOwningProtectEditor, 0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // groupBoxOutputs
      // 
      this.groupBoxOutputs.Controls.Add(this.dataGridViewOutputs);
      resources.ApplyResources(this.groupBoxOutputs, "groupBoxOutputs");
      this.groupBoxOutputs.Name = "groupBoxOutputs";
      this.groupBoxOutputs.TabStop = false;
      // 
      // dataGridViewOutputs
      // 
      this.dataGridViewOutputs.AllowUserToAddRows = false;
      this.dataGridViewOutputs.AllowUserToDeleteRows = false;
      this.dataGridViewOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOutNumber,
            this.ColumnOutLabel});
      resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
      this.dataGridViewOutputs.Name = "dataGridViewOutputs";
      // 
      // ColumnOutNumber
      // 
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
      this.ColumnOutNumber.DefaultCellStyle = dataGridViewCellStyle1;
      this.ColumnOutNumber.Frozen = true;
      resources.ApplyResources(this.ColumnOutNumber, "ColumnOutNumber");
      this.ColumnOutNumber.Name = "ColumnOutNumber";
      this.ColumnOutNumber.ReadOnly = true;
      // 
      // ColumnOutLabel
      // 
      this.ColumnOutLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.ColumnOutLabel, "ColumnOutLabel");
      this.ColumnOutLabel.Name = "ColumnOutLabel";
      // 
      // ColumnInNumber
      // 
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
      this.ColumnInNumber.DefaultCellStyle = dataGridViewCellStyle2;
      resources.ApplyResources(this.ColumnInNumber, "ColumnInNumber");
      this.ColumnInNumber.Name = "ColumnInNumber";
      this.ColumnInNumber.ReadOnly = true;
      // 
      // ColumnLabel
      // 
      this.ColumnLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.ColumnLabel, "ColumnLabel");
      this.ColumnLabel.Name = "ColumnLabel";
      // 
      // ChRomPropertiesView
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel2);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ChRomPropertiesView";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChRomPropertiesView_FormClosing);
      this.groupBoxInputs.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericNStart)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericNMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericNMax)).EndInit();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.panel3.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.groupBoxOutputs.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.TextBox textBoxName;
    private System.Windows.Forms.Label label2;
    private LogicElementOwningProtectEditor logicElementOwningProtectEditor;
    protected System.Windows.Forms.GroupBox groupBoxInputs;
    private System.Windows.Forms.DataGridView dataGridViewInputs;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label labelDeadLevels;
    private System.Windows.Forms.Label labelNStart;
    private System.Windows.Forms.Label labelNMin;
    private System.Windows.Forms.TextBox textBoxDeadLevels;
    private System.Windows.Forms.Label labelNMax;
    private System.Windows.Forms.NumericUpDown numericNMin;
    private System.Windows.Forms.NumericUpDown numericNMax;
    private System.Windows.Forms.NumericUpDown numericNStart;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    protected System.Windows.Forms.GroupBox groupBoxOutputs;
    private System.Windows.Forms.DataGridView dataGridViewOutputs;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutLabel;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabel;
  }
}
