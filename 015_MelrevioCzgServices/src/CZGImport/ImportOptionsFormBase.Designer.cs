using System.Drawing;
namespace Melrevio.CzgServices.CZGImport
{
    /// <summary>
    /// Base form for import options.
    /// </summary>
    partial class ImportOptionsFormBase
    {
        #region Windows Form Designer generated code

        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ImportOptionsFormBase
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "ImportOptionsFormBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
