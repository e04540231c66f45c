/*
 * Modal dialog that asks for a name, a numeric password, or both, depending on the mode given to
 * the constructor. The constructor hides the unused panel, shrinks the form by that panel's height
 * and caps the password length. The OK handler validates the inputs the mode needs and closes with
 * OK only when every check passes; callers then read NameField and PasswordField. In Password mode
 * a name set through NameField is also shown as the window caption.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMForms.Properties;
using Melrevio.Common;

namespace Melrevio.ARMForms.TerminalUsersAdmin
{
    /// <summary> Форма ввода имени буфера / ABCK</summary>
    public class ACLBufferDialog : Form
    {
        /// <summary>
        /// Fixed at construction; it decides which panels are shown and which inputs buttonOK_Click
        /// validates.
        /// </summary>
        private readonly ACLDialogMode _mode;

        /// <summary> конструктор формы ввода имени буфера / ABCK</summary>
        /// <param name="mode">режим ввода</param>
        /// <param name="maxPasswordLength">Максимальная длина пароля</param>
        public ACLBufferDialog(ACLDialogMode mode, int maxPasswordLength)
        {
            // Must run first, because the panels and text boxes used below are created here.
            InitializeComponent();
            _mode = mode;
            if (mode == ACLDialogMode.Name)
            {
                panelPassword.Visible = false;
                // Removing the hidden panel's height leaves no empty gap; NameAndPassword matches
                // neither branch and keeps both panels.
                Height -= panelPassword.Height;
            }
            else if (mode == ACLDialogMode.Password)
            {
                panelName.Visible = false;
                Height -= panelName.Height;
            }
            // Applied in every mode, including Name mode where the password box is hidden.
            textBoxPassword.MaxLength = maxPasswordLength;
        }

        /// <summary> Имя записи </summary>
        public string NameField
        {
            get { return textBoxName.Text; }
            set
            {
                textBoxName.Text = value;
                // The name panel is hidden in Password mode, so the name is shown as the window
                // caption instead.
                if (_mode == ACLDialogMode.Password)
                    Text = value;
            }
        }

        /// <summary> Пароль записи </summary>
        public string PasswordField => textBoxPassword.Text;

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Runs in every mode, before the mode-specific checks, on the trimmed name, so "  f_x"
            // is rejected as well.
            if (textBoxName.Text.Trim().StartsWith(@"f_"))
            {
                textBoxName.Focus();
                Common.Common.ShowError(Resources.ACLBufferDialog_buttonOK_Click_Имя_не_может_начинаться_с_зарезервированного_префикса_g_func__);
                return;
            }
            // Password checks come before name checks, so in NameAndPassword mode a bad password
            // is reported first and gets the focus.
            bool isPasswordNeeded = _mode == ACLDialogMode.Password || _mode == ACLDialogMode.NameAndPassword;
            if (isPasswordNeeded && string.IsNullOrEmpty(textBoxPassword.Text.Trim()))
            {
                textBoxPassword.Focus();
                Common.Common.ShowError(Resources.PasswordCannotBeEmpty);
                return;
            }
            // The trimmed password must be digits only: " 1234 " passes, "12a4" fails.
            if (isPasswordNeeded && !textBoxPassword.Text.Trim().All(char.IsDigit))
            {
                textBoxPassword.Focus();
                Common.Common.ShowError(Resources.PasswordMustContainsDigits);
                return;
            }

            bool isNameNeeded = _mode == ACLDialogMode.Name || _mode == ACLDialogMode.NameAndPassword;
            if (isNameNeeded && string.IsNullOrEmpty(textBoxName.Text.Trim()))
            {
                textBoxName.Focus();
                Common.Common.ShowError(Resources.UserNameCannotBeEmpty);
                return;
            }
            // Only letters, digits and underscore are allowed: "user_1" passes, "user-1" fails;
            // char.IsLetterOrDigit also accepts non-Latin letters.
            if (isNameNeeded && textBoxName.Text.Trim().Any(ch => !char.IsLetterOrDigit(ch) && ch != '_'))
            {
                textBoxName.Focus();
                Common.Common.ShowError(Resources.UserNameValidSymbols);
                return;
            }
            // buttonOK has no DialogResult of its own, so each early return above leaves the
            // dialog open for correction.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button also carries DialogResult.Cancel and is the form's CancelButton,
            // so Escape ends here too.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        private Label labelName;
        private Label labelPassword;
        private TextBox textBoxName;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;
        private Panel panelName;
        private Panel panelPassword;
        private Panel panelButtons;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and texts come from the form's resource file through ApplyResources; AcceptButton
        /// makes Enter run the OK validation.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ACLBufferDialog));
            this.labelName = new Label();
            this.labelPassword = new Label();
            this.textBoxName = new TextBox();
            this.textBoxPassword = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.panelName = new Panel();
            this.panelPassword = new Panel();
            this.panelButtons = new Panel();
            this.panelName.SuspendLayout();
            this.panelPassword.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.textBoxName);
            this.panelName.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelName, "panelName");
            this.panelName.Name = "panelName";
            // 
            // panelPassword
            // 
            this.panelPassword.Controls.Add(this.textBoxPassword);
            this.panelPassword.Controls.Add(this.labelPassword);
            resources.ApplyResources(this.panelPassword, "panelPassword");
            this.panelPassword.Name = "panelPassword";
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Name = "panelButtons";
            // 
            // ACLBufferDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelPassword);
            this.Controls.Add(this.panelName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ACLBufferDialog";
            this.panelName.ResumeLayout(false);
            this.panelName.PerformLayout();
            this.panelPassword.ResumeLayout(false);
            this.panelPassword.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
