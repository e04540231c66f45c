using Melrevio.CZGForms;

namespace Melrevio.ARM
{
    partial class DiscreteSignalsForm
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscreteSignalsForm));
			this.listViewDV = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonRC = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonPIO = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonMI = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonMO = new System.Windows.Forms.ToolStripButton();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewDV
			// 
			resources.ApplyResources(this.listViewDV, "listViewDV");
			this.listViewDV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.listViewDV.FullRowSelect = true;
			this.listViewDV.GridLines = true;
			this.listViewDV.Name = "listViewDV";
			this.listViewDV.SmallImageList = this.imageList;
			this.listViewDV.UseCompatibleStateImageBehavior = false;
			this.listViewDV.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "LEDGreenOffImage.bmp");
			this.imageList.Images.SetKeyName(1, "LEDGreenOnImage.bmp");
			this.imageList.Images.SetKeyName(2, "LEDRedOffImage.bmp");
			this.imageList.Images.SetKeyName(3, "LEDRedOfnImage.bmp");
			// 
			// toolStrip
			// 
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRC,
            this.toolStripButtonPIO,
            this.toolStripButtonMI,
            this.toolStripButtonMO});
			this.toolStrip.Name = "toolStrip";
			// 
			// toolStripButtonRC
			// 
			resources.ApplyResources(this.toolStripButtonRC, "toolStripButtonRC");
			this.toolStripButtonRC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonRC.Name = "toolStripButtonRC";
			// 
			// toolStripButtonPIO
			// 
			resources.ApplyResources(this.toolStripButtonPIO, "toolStripButtonPIO");
			this.toolStripButtonPIO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonPIO.Name = "toolStripButtonPIO";
			// 
			// toolStripButtonMI
			// 
			resources.ApplyResources(this.toolStripButtonMI, "toolStripButtonMI");
			this.toolStripButtonMI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonMI.Name = "toolStripButtonMI";
			// 
			// toolStripButtonMO
			// 
			resources.ApplyResources(this.toolStripButtonMO, "toolStripButtonMO");
			this.toolStripButtonMO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonMO.Name = "toolStripButtonMO";
			// 
			// DiscreteSignalsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "DiscreteSignalsForm";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);

		} 

		#endregion

		private System.Windows.Forms.ListView listViewDV;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolStripButtonRC;
		private System.Windows.Forms.ToolStripButton toolStripButtonPIO;
		private System.Windows.Forms.ToolStripButton toolStripButtonMI;
		private System.Windows.Forms.ToolStripButton toolStripButtonMO;
		private System.Windows.Forms.ImageList imageList;

	}
}
