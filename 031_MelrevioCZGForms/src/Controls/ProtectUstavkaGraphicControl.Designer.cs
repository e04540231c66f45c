namespace Melrevio.CZGForms.Controls
{
    partial class ProtectUstavkaGraphicControl
    { 
        private System.ComponentModel.IContainer components = null;
 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && ProtectList != null)
                ProtectList.ProtectUstavkaParametersChanged -= ProtectList_ProtectUstavkaParametersChanged;
            base.Dispose(disposing);
        }
 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtectUstavkaGraphicControl));
            this.zedGraphControl = new ZedGraph.ZedGraphControl();
            this.zedGraphControl.SaveFileDialog.FileOk += Melrevio.Common.Common.OpenSaveDialogFileOk;
            this.SuspendLayout();
            // 
            // zedGraphControl
            // 
            resources.ApplyResources(this.zedGraphControl, "zedGraphControl");
            this.zedGraphControl.Name = "zedGraphControl";
            this.zedGraphControl.ScrollGrace = 0D;
            this.zedGraphControl.ScrollMaxX = 0D;
            this.zedGraphControl.ScrollMaxY = 0D;
            this.zedGraphControl.ScrollMaxY2 = 0D;
            this.zedGraphControl.ScrollMinX = 0D;
            this.zedGraphControl.ScrollMinY = 0D;
            this.zedGraphControl.ScrollMinY2 = 0D;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zedGraphControl);
            this.Name = "ProtectUstavkaGraphicControl";
            this.ResumeLayout(false);
        }
 
        protected ZedGraph.ZedGraphControl zedGraphControl;
    }
}
