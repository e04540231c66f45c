namespace Melrevio.ARM.Forms2
{
    partial class ADCUC2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            this.groupBoxADC = new System.Windows.Forms.GroupBox ();
            this.listViewADC = new Melrevio.Common.AntiFlickerControls.ListViewNf ();
            this.columnNo1 = new System.Windows.Forms.ColumnHeader ();
            this.columnAbsValue1 = new System.Windows.Forms.ColumnHeader ();
            this.columnAngle1 = new System.Windows.Forms.ColumnHeader ();
            this.groupBoxADC.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // groupBoxADC
            // 
            this.groupBoxADC.Controls.Add (this.listViewADC);
            this.groupBoxADC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxADC.Location = new System.Drawing.Point (0, 0);
            this.groupBoxADC.Name = "groupBoxADC";
            this.groupBoxADC.Size = new System.Drawing.Size (317, 362);
            this.groupBoxADC.TabIndex = 1;
            this.groupBoxADC.TabStop = false;
            this.groupBoxADC.Text = "ADC";
            // 
            // listViewADC
            // 
            this.listViewADC.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
                this.columnNo1,
                this.columnAbsValue1,
                this.columnAngle1});
            this.listViewADC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewADC.FullRowSelect = true;
            this.listViewADC.GridLines = true;
            this.listViewADC.HideSelection = false;
            this.listViewADC.Location = new System.Drawing.Point (3, 16);
            this.listViewADC.Name = "listViewADC";
            this.listViewADC.OwnerDraw = true;
            this.listViewADC.Size = new System.Drawing.Size (311, 343);
            this.listViewADC.TabIndex = 1;
            this.listViewADC.UseCompatibleStateImageBehavior = false;
            this.listViewADC.View = System.Windows.Forms.View.Details;
            this.listViewADC.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler (this.listViewADC_DrawColumnHeader);
            this.listViewADC.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler (this.listViewADC_DrawItem);
            this.listViewADC.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler (this.listViewADC_DrawSubItem);
            this.listViewADC.MouseDown += new System.Windows.Forms.MouseEventHandler (this.listViewADC_MouseDown);
            // 
            // columnNo1
            // 
            this.columnNo1.Text = "№";
            this.columnNo1.Width = 33;
            // 
            // columnAbsValue1
            // 
            this.columnAbsValue1.Text = Melrevio.ARM.Properties.Resources.ADCUC2_InitializeComponent_Абс__значение;
            this.columnAbsValue1.Width = 90;
            // 
            // columnAngle1
            // 
            this.columnAngle1.Text = Melrevio.ARM.Properties.Resources.ADCUC2_InitializeComponent_Угол;
            this.columnAngle1.Width = 66;
            // 
            // ADCUC2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.groupBoxADC);
            this.Name = "ADCUC2";
            this.Size = new System.Drawing.Size (317, 362);
            this.groupBoxADC.ResumeLayout (false);
            this.ResumeLayout (false);
        }

        private System.Windows.Forms.GroupBox groupBoxADC;
        private Melrevio.Common.AntiFlickerControls.ListViewNf listViewADC;
        private System.Windows.Forms.ColumnHeader columnNo1;
        private System.Windows.Forms.ColumnHeader columnAbsValue1;
        private System.Windows.Forms.ColumnHeader columnAngle1;
    }
}
