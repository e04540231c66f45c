namespace Melrevio.CZGForms.Views
{
    partial class OutputFormatDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutputFormatDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.udAfterP = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.udBeforeP = new System.Windows.Forms.NumericUpDown();
            this.cbManual = new System.Windows.Forms.CheckBox();
            this.dgTemplates = new System.Windows.Forms.DataGridView();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udAfterP)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udBeforeP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgTemplates)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.udAfterP);
            this.groupBox3.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // udAfterP
            // 
            this.udAfterP.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.udAfterP, "udAfterP");
            this.udAfterP.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udAfterP.Name = "udAfterP";
            this.udAfterP.ReadOnly = true;
            this.udAfterP.ValueChanged += new System.EventHandler(this.udBeforeP_ValueChanged);
            this.udAfterP.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.udBeforeP);
            this.groupBox1.Controls.Add(this.cbManual);
            this.groupBox1.Controls.Add(this.dgTemplates);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // udBeforeP
            // 
            this.udBeforeP.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.udBeforeP, "udBeforeP");
            this.udBeforeP.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udBeforeP.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udBeforeP.Name = "udBeforeP";
            this.udBeforeP.ReadOnly = true;
            this.udBeforeP.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udBeforeP.ValueChanged += new System.EventHandler(this.udBeforeP_ValueChanged);
            this.udBeforeP.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // cbManual
            // 
            resources.ApplyResources(this.cbManual, "cbManual");
            this.cbManual.Name = "cbManual";
            this.cbManual.UseVisualStyleBackColor = true;
            this.cbManual.CheckedChanged += new System.EventHandler(this.cbManual_CheckedChanged);
            // 
            // dgTemplates
            // 
            this.dgTemplates.AllowUserToResizeColumns = false;
            this.dgTemplates.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgTemplates, "dgTemplates");
            this.dgTemplates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgTemplates.ColumnHeadersVisible = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgTemplates.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgTemplates.MultiSelect = false;
            this.dgTemplates.Name = "dgTemplates";
            this.dgTemplates.RowHeadersVisible = false;
            this.dgTemplates.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgTemplates_CellClick);
            this.dgTemplates.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgTemplates_CellMouseDoubleClick);
            this.dgTemplates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgTemplates_KeyDown);
            // 
            // OutputFormatDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OutputFormatDialog";
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udAfterP)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udBeforeP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgTemplates)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown udAfterP;
        private System.Windows.Forms.NumericUpDown udBeforeP;
        private System.Windows.Forms.CheckBox cbManual;
        private System.Windows.Forms.DataGridView dgTemplates;
    }
}
