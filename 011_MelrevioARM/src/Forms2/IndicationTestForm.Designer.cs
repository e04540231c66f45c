namespace Melrevio.ARM.Forms2
{
    partial class IndicationTestForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndicationTestForm));
            this.matrix = new Melrevio.CZGForms.Controls.DataGridViewMatrix();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SwitchButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.matrix)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // matrix
            // 
            resources.ApplyResources(this.matrix, "matrix");
            this.matrix.Name = "matrix";
            this.matrix.MatrixCellClick += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellClickEventArgs>(this.MatrixCellClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Silver;
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.comboBoxMode);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.SwitchButton);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.matrix);
            this.panel1.Name = "panel1";
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxMode.Items"),
            resources.GetString("comboBoxMode.Items1"),
            resources.GetString("comboBoxMode.Items2")});
            resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
            this.comboBoxMode.Name = "comboBoxMode";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // SwitchButton
            // 
            resources.ApplyResources(this.SwitchButton, "SwitchButton");
            this.SwitchButton.Name = "SwitchButton";
            this.SwitchButton.UseVisualStyleBackColor = true;
            this.SwitchButton.Click += new System.EventHandler(this.SwitchButtonClick);
            // 
            // IndicationTestForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Name = "IndicationTestForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IndicationTestFormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.matrix)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Melrevio.CZGForms.Controls.DataGridViewMatrix matrix;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button SwitchButton;
        private System.Windows.Forms.ComboBox comboBoxMode;
        private System.Windows.Forms.Label label3;
    }
}
