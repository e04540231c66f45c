using System.ComponentModel;
using System.Windows.Forms;

namespace Melrevio.Gate.Forms
{
    partial class OscMailSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Button buttonCancelOscMail;
        private Button buttonOKOscMail;
        private Label labelSmtpAddress;
        private Label labelSmtpPort;
        private Label labelMailSubject;
        private Label labelMailBody;
        private Label labelMailFromAddress;
        private Label labelEmailsTo;
        private Label labelSmtpLogin;
        private Label labelSmtpPassword;
        private TextBox textBoxSmtpAddress;
        private TextBox textBoxSmtpPort;
        private TextBox textBoxMailSubject;
        private TextBox textBoxEmailFrom;
        private CheckBox checkBoxSmtpAuthentication;
        private TextBox textBoxSmtpLogin;
        private TextBox textBoxEmailsTo;
        private TextBox textBoxSmtpPassword;
        private RichTextBox richTextBoxMailBody;
        private ToolTip toolTipHelp;
        private CheckBox checkBoxRequiresSSL;
        private Button buttonTestSmtp;  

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OscMailSettingsForm));
            this.buttonCancelOscMail = new System.Windows.Forms.Button();
            this.buttonOKOscMail = new System.Windows.Forms.Button();
            this.labelSmtpAddress = new System.Windows.Forms.Label();
            this.textBoxSmtpAddress = new System.Windows.Forms.TextBox();
            this.labelSmtpPort = new System.Windows.Forms.Label();
            this.textBoxSmtpPort = new System.Windows.Forms.TextBox();
            this.labelMailSubject = new System.Windows.Forms.Label();
            this.textBoxMailSubject = new System.Windows.Forms.TextBox();
            this.labelMailBody = new System.Windows.Forms.Label();
            this.labelMailFromAddress = new System.Windows.Forms.Label();
            this.textBoxEmailFrom = new System.Windows.Forms.TextBox();
            this.labelEmailsTo = new System.Windows.Forms.Label();
            this.checkBoxSmtpAuthentication = new System.Windows.Forms.CheckBox();
            this.textBoxSmtpLogin = new System.Windows.Forms.TextBox();
            this.labelSmtpLogin = new System.Windows.Forms.Label();
            this.labelSmtpPassword = new System.Windows.Forms.Label();
            this.textBoxEmailsTo = new System.Windows.Forms.TextBox();
            this.textBoxSmtpPassword = new System.Windows.Forms.TextBox();
            this.richTextBoxMailBody = new System.Windows.Forms.RichTextBox();
            this.toolTipHelp = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxRequiresSSL = new System.Windows.Forms.CheckBox();
            this.buttonTestSmtp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.buttonCancelOscMail, "buttonCancelOscMail");
            this.buttonCancelOscMail.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancelOscMail.Name = "buttonCancelOscMail";
            this.buttonCancelOscMail.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonOKOscMail, "buttonOKOscMail");
            this.buttonOKOscMail.Name = "buttonOKOscMail";
            this.buttonOKOscMail.UseVisualStyleBackColor = true;
            this.buttonOKOscMail.Click += new System.EventHandler(this.buttonOKOscMail_Click);
            resources.ApplyResources(this.labelSmtpAddress, "labelSmtpAddress");
            this.labelSmtpAddress.Name = "labelSmtpAddress";
            resources.ApplyResources(this.textBoxSmtpAddress, "textBoxSmtpAddress");
            this.textBoxSmtpAddress.Name = "textBoxSmtpAddress";
            resources.ApplyResources(this.labelSmtpPort, "labelSmtpPort");
            this.labelSmtpPort.Name = "labelSmtpPort";
            resources.ApplyResources(this.textBoxSmtpPort, "textBoxSmtpPort");
            this.textBoxSmtpPort.Name = "textBoxSmtpPort";
            resources.ApplyResources(this.labelMailSubject, "labelMailSubject");
            this.labelMailSubject.Name = "labelMailSubject";
            resources.ApplyResources(this.textBoxMailSubject, "textBoxMailSubject");
            this.textBoxMailSubject.Name = "textBoxMailSubject";
            this.toolTipHelp.SetToolTip(this.textBoxMailSubject, resources.GetString("textBoxMailSubject.ToolTip"));
            this.textBoxMailSubject.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.textBoxMailSubject_HelpRequested);
            resources.ApplyResources(this.labelMailBody, "labelMailBody");
            this.labelMailBody.Name = "labelMailBody";
            resources.ApplyResources(this.labelMailFromAddress, "labelMailFromAddress");
            this.labelMailFromAddress.Name = "labelMailFromAddress";
            resources.ApplyResources(this.textBoxEmailFrom, "textBoxEmailFrom");
            this.textBoxEmailFrom.Name = "textBoxEmailFrom";
            resources.ApplyResources(this.labelEmailsTo, "labelEmailsTo");
            this.labelEmailsTo.Name = "labelEmailsTo";
            resources.ApplyResources(this.checkBoxSmtpAuthentication, "checkBoxSmtpAuthentication");
            this.checkBoxSmtpAuthentication.Name = "checkBoxSmtpAuthentication";
            this.checkBoxSmtpAuthentication.UseVisualStyleBackColor = true;
            this.checkBoxSmtpAuthentication.CheckedChanged += new System.EventHandler(this.checkBoxAnonimSmtp_CheckedChanged);
            resources.ApplyResources(this.textBoxSmtpLogin, "textBoxSmtpLogin");
            this.textBoxSmtpLogin.Name = "textBoxSmtpLogin";
            resources.ApplyResources(this.labelSmtpLogin, "labelSmtpLogin");
            this.labelSmtpLogin.Name = "labelSmtpLogin";
            resources.ApplyResources(this.labelSmtpPassword, "labelSmtpPassword");
            this.labelSmtpPassword.Name = "labelSmtpPassword";
            resources.ApplyResources(this.textBoxEmailsTo, "textBoxEmailsTo");
            this.textBoxEmailsTo.Name = "textBoxEmailsTo";
            resources.ApplyResources(this.textBoxSmtpPassword, "textBoxSmtpPassword");
            this.textBoxSmtpPassword.Name = "textBoxSmtpPassword";
            this.textBoxSmtpPassword.UseSystemPasswordChar = true;
            resources.ApplyResources(this.richTextBoxMailBody, "richTextBoxMailBody");
            this.richTextBoxMailBody.Name = "richTextBoxMailBody";
            this.richTextBoxMailBody.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.richTextBoxMailBody_HelpRequested);
            resources.ApplyResources(this.checkBoxRequiresSSL, "checkBoxRequiresSSL");
            this.checkBoxRequiresSSL.Name = "checkBoxRequiresSSL";
            this.checkBoxRequiresSSL.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonTestSmtp, "buttonTestSmtp");
            this.buttonTestSmtp.Name = "buttonTestSmtp";
            this.buttonTestSmtp.UseVisualStyleBackColor = true;
            this.buttonTestSmtp.Click += new System.EventHandler(this.buttonTestSmtp_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancelOscMail;
            this.Controls.Add(this.buttonTestSmtp);
            this.Controls.Add(this.checkBoxRequiresSSL);
            this.Controls.Add(this.richTextBoxMailBody);
            this.Controls.Add(this.textBoxEmailsTo);
            this.Controls.Add(this.textBoxSmtpPassword);
            this.Controls.Add(this.labelSmtpPassword);
            this.Controls.Add(this.labelSmtpLogin);
            this.Controls.Add(this.textBoxSmtpLogin);
            this.Controls.Add(this.checkBoxSmtpAuthentication);
            this.Controls.Add(this.labelEmailsTo);
            this.Controls.Add(this.textBoxEmailFrom);
            this.Controls.Add(this.labelMailFromAddress);
            this.Controls.Add(this.labelMailBody);
            this.Controls.Add(this.textBoxMailSubject);
            this.Controls.Add(this.labelMailSubject);
            this.Controls.Add(this.textBoxSmtpPort);
            this.Controls.Add(this.labelSmtpPort);
            this.Controls.Add(this.textBoxSmtpAddress);
            this.Controls.Add(this.labelSmtpAddress);
            this.Controls.Add(this.buttonOKOscMail);
            this.Controls.Add(this.buttonCancelOscMail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OscMailSettingsForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
    }
}
