/*
 * Shows a modal dialog for adding, renaming or deleting one user group. The caller sets Style and,
 * for Mod or Del, userGroupRecord before showing it. Load copies the record's current-language
 * name into the text box. OK validates the trimmed name (except in Del mode) and writes it back
 * into the record, creating a record when there is none.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib.Data;

namespace Melrevio.ARMForms.User
{
    /// <summary>
    /// Окно группы пользователей: добавление (Add), переименование (Mod) и удаление (Del). The name
    /// is the one of the current language; on OK userGroupRecord holds it.
    /// </summary>
    public class UserGroupForm : Form
    {
        /// <summary>
        /// Add until the caller sets Style, so a dialog shown without setting it behaves as an add
        /// dialog.
        /// </summary>
        private FormStyle _style = FormStyle.Add;

        /// <summary> Группа: задаётся перед показом (Mod/Del), заполняется по OK </summary>
        public UserGroupRecord userGroupRecord;

        /// <summary> The caller writes the group to the database (connection) after OK. </summary>
        public UserGroupForm(OleDbConnection connection)
        {
            InitializeComponent();
        }

        public FormStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // In Del mode the name is only shown for confirmation and cannot be edited. The
                // text box exists here because the constructor already ran InitializeComponent.
                textBoxName.ReadOnly = value == FormStyle.Del;
            }
        }

        private void UserGroupForm_Load(object sender, EventArgs e)
        {
            // With no record (Add) the box stays empty.
            if (userGroupRecord != null)
                textBoxName.Text = userGroupRecord.NameCurrentLanguage;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Del skips validation and leaves the record untouched; OK only closes the dialog.
            if (_style != FormStyle.Del)
            {
                // A name of only spaces trims to empty, so "   " is rejected. DialogResult is not
                // set on this path, so the dialog stays open.
                if (textBoxName.Text.Trim() == string.Empty)
                {
                    textBoxName.Focus();
                    Common.Common.ShowError(Resources.UserAdminForm_toolStripMenuItemAddUser_Click_GroupCannotBeEmpty);
                    return;
                }
                // A new record gets id 0. An existing record is renamed in place, so the caller's
                // reference sees the new name.
                if (userGroupRecord == null)
                    userGroupRecord = new UserGroupRecord(0, textBoxName.Text.Trim());
                else
                    userGroupRecord.NameCurrentLanguage = textBoxName.Text.Trim();
            }
            // Setting DialogResult is what closes the modal dialog. buttonOK has no DialogResult
            // of its own, so Enter (AcceptButton) also passes through this validation.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label labelName;
        private TextBox textBoxName;
        private Button buttonOK;
        private Button buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Text = "Group";
            this.textBoxName.Location = new System.Drawing.Point(110, 12);
            this.textBoxName.Size = new System.Drawing.Size(200, 20);
            this.textBoxName.MaxLength = 100;
            this.buttonOK.Location = new System.Drawing.Point(154, 44);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(235, 44);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 79);
            this.Controls.AddRange(new Control[] { this.labelName, this.textBoxName, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ARM";
            this.Load += new EventHandler(this.UserGroupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
