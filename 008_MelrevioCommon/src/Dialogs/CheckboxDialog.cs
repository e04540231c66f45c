/*
 * Shows a modal message with an Ok button and a check box, and reports true only when the user
 * confirms with Ok and has ticked the box.
 */
using System.Windows.Forms;
using Melrevio.Common.Properties;

namespace Melrevio.Common.Dialogs
{
    public class CheckboxDialog : Form
    {
        private Button btnOk;
        private Panel panel1;
        private Label lblMessage;
        private CheckBox checkBox;

        public CheckboxDialog()
        {
            InitializeComponent();
        }

        public bool Checked => checkBox.Checked;

        /// <summary>
        /// A null caption uses the common info text from resources, and an empty checkMessage keeps
        /// the check box text from the form's resources. Checked is read before Dispose; closing
        /// from the title bar gives Cancel, so the result is false even when the box is ticked.
        /// </summary>
        public static bool Show(string textMessage, string caption = null, string checkMessage = "")
        {
            CheckboxDialog dialog = new CheckboxDialog();
            dialog.lblMessage.Text = textMessage;
            dialog.Text = caption ?? Resources.Melrevio_Common_InfoText;
            if (checkMessage != string.Empty)
                dialog.checkBox.Text = checkMessage;
            var result = dialog.ShowDialog();
            var isChecked = dialog.Checked;
            dialog.Dispose();
            return result == DialogResult.OK && isChecked;
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckboxDialog));
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.checkBox);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Name = "panel1";
            // 
            // checkBox
            // 
            resources.ApplyResources(this.checkBox, "checkBox");
            this.checkBox.Name = "checkBox";
            this.checkBox.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblMessage.Name = "lblMessage";
            // 
            // CheckboxDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckboxDialog";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
