namespace Melrevio.ARM
{
    public partial class GraphDiscreteSignalsForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphDiscreteSignalsForm));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "GraphDiscreteSignalsForm";
            this.ResumeLayout(false);
        }
    }
}
