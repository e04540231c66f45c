/*
 * One dialog serves several account tasks, and Style decides which fields show, which can be
 * edited and whether Cancel works. UserForm_Load fills the group list from the database when a
 * connection exists, copies an existing userRecord into the fields and selects its group.
 * buttonOK_Click validates the fields for the current style, writes them into userRecord (creating
 * it if null) and closes with OK. Del skips validation and leaves userRecord unchanged.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib.Data;

namespace Melrevio.ARMForms.User
{
    /// <summary>
    /// Окно учётной записи: вход (DisableCancelButton), пароль (Pass), проверка администратора
    /// (AdminVerify), создание/изменение администратора (Create/Edit) и добавление/изменение/
    /// удаление пользователя (Add/Mod/Del). On OK userRecord holds what was entered.
    /// </summary>
    public class UserForm : Form
    {
        private readonly OleDbConnection _connection;
        private FormStyle _style = FormStyle.Add;
        private int _userGroupId;
        // What the current style shows (Control.Visible reads false until the form is shown).
        private bool _withName, _withGroup, _withConfirm;

        /// <summary> Запись пользователя: задаётся перед показом (Mod/Del), заполняется по OK </summary>
        public UserRecord userRecord;

        public UserForm()
        {
            InitializeComponent();
            // Every form starts in login mode with Cancel and the control box disabled. The
            // connection constructor chains here too, so it stays in login mode until Style is
            // set.
            Style = FormStyle.DisableCancelButton;
        }

        /// <summary> With a connection the group list is read from the database. </summary>
        public UserForm(OleDbConnection connection) : this()
        {
            _connection = connection;
        }

        public FormStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // Pass shows only the password. Add, Mod, Create and Edit show name, group and
                // confirm. Del shows name and group. AdminVerify and DisableCancelButton show name
                // and password.
                _withName = value != FormStyle.Pass;
                _withGroup = value == FormStyle.Add || value == FormStyle.Mod || value == FormStyle.Del ||
                             value == FormStyle.Create || value == FormStyle.Edit;
                _withConfirm = value == FormStyle.Add || value == FormStyle.Mod ||
                               value == FormStyle.Create || value == FormStyle.Edit;
                labelName.Visible = textBoxName.Visible = _withName;
                labelGroup.Visible = comboBoxGroup.Visible = _withGroup;
                labelConfirm.Visible = textBoxConfirm.Visible = _withConfirm;
                // Delete only shows the record; Cancel is locked on the start-up login.
                textBoxName.ReadOnly = textBoxPassword.ReadOnly = value == FormStyle.Del;
                comboBoxGroup.Enabled = value != FormStyle.Del;
                buttonCancel.Enabled = value != FormStyle.DisableCancelButton;
                ControlBox = value != FormStyle.DisableCancelButton;
            }
        }

        /// <summary> Group of a new user; selects that group in the list. </summary>
        public int UserGroupID
        {
            get { return _userGroupId; }
            set
            {
                _userGroupId = value;
                // Selection works only once the list is filled. Before Load the id is kept, and
                // UserForm_Load selects it unless userRecord supplies its own group.
                SelectGroup(value);
            }
        }

        /// <summary> The password as typed, without any check (settings write). </summary>
        public string SimplePassword
        {
            get { return textBoxPassword.Text; }
        }

        private void SelectGroup(int groupId)
        {
            // Groups are matched by Id, and an unknown id leaves the current selection unchanged.
            var group = comboBoxGroup.Items.OfType<UserGroupRecord>().FirstOrDefault(g => g.Id == groupId);
            if (group != null)
                comboBoxGroup.SelectedItem = group;
        }

        private void UserForm_Load(object sender, EventArgs e)
        {
            // The list is filled once, and only for styles that show it. Without a connection it
            // stays empty, and OK falls back to _userGroupId.
            if (_withGroup && _connection != null && comboBoxGroup.Items.Count == 0)
                comboBoxGroup.Items.AddRange(UserGroup.GetUserGroups(_connection, UserGroupFields.All).Cast<object>().ToArray());
            if (userRecord != null)
            {
                textBoxName.Text = userRecord.Name;
                // Confirm is prefilled with the same password, so an edited record passes the
                // match check unless one of the two fields changes.
                textBoxPassword.Text = textBoxConfirm.Text = userRecord.Password;
                _userGroupId = userRecord.GroupId;
            }
            SelectGroup(_userGroupId);
            (_withName && textBoxName.Enabled && !textBoxName.ReadOnly ? textBoxName : textBoxPassword).Select();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (_style != FormStyle.Del)
            {
                // A name of only spaces counts as empty, and the name is always stored trimmed.
                if (_withName && textBoxName.Text.Trim() == string.Empty)
                {
                    textBoxName.Focus();
                    Common.Common.ShowError(Resources.InvalidCombinationLoginPassword);
                    return;
                }
                // Only styles with a confirm field demand a non-empty password that equals the
                // confirmation. Login and Pass accept any password, including an empty one.
                if (_withConfirm)
                {
                    if (string.IsNullOrEmpty(textBoxPassword.Text))
                    {
                        textBoxPassword.Focus();
                        Common.Common.ShowError(Resources.PasswordCannotBeEmpty);
                        return;
                    }
                    if (textBoxPassword.Text != textBoxConfirm.Text)
                    {
                        textBoxConfirm.Focus();
                        Common.Common.ShowError(Resources.InvalidCombinationLoginPassword);
                        return;
                    }
                }
                // With no group selected, the id falls back to _userGroupId, which comes from
                // UserGroupID or from userRecord in Load.
                var group = comboBoxGroup.SelectedItem as UserGroupRecord;
                if (userRecord == null)
                    userRecord = new UserRecord(0, textBoxName.Text.Trim(), textBoxPassword.Text, group?.Id ?? _userGroupId);
                else
                {
                    userRecord.Name = textBoxName.Text.Trim();
                    userRecord.Password = textBoxPassword.Text;
                    userRecord.GroupId = group?.Id ?? _userGroupId;
                }
            }
            // buttonOK has no DialogResult of its own, so the form closes only here. Every failed
            // check above returns and keeps it open.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label labelName;
        private Label labelPassword;
        private Label labelConfirm;
        private Label labelGroup;
        public TextBox textBoxName;
        private TextBox textBoxPassword;
        private TextBox textBoxConfirm;
        public ComboBox comboBoxGroup;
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
            this.labelPassword = new Label();
            this.labelConfirm = new Label();
            this.labelGroup = new Label();
            this.textBoxName = new TextBox();
            this.textBoxPassword = new TextBox();
            this.textBoxConfirm = new TextBox();
            this.comboBoxGroup = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Text = "User";
            this.textBoxName.Location = new System.Drawing.Point(110, 12);
            this.textBoxName.Size = new System.Drawing.Size(200, 20);
            this.textBoxName.MaxLength = 100;
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 41);
            this.labelPassword.Text = "Password";
            this.textBoxPassword.Location = new System.Drawing.Point(110, 38);
            this.textBoxPassword.Size = new System.Drawing.Size(200, 20);
            this.textBoxPassword.MaxLength = 100;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.labelConfirm.AutoSize = true;
            this.labelConfirm.Location = new System.Drawing.Point(12, 67);
            this.labelConfirm.Text = "Confirm";
            this.textBoxConfirm.Location = new System.Drawing.Point(110, 64);
            this.textBoxConfirm.Size = new System.Drawing.Size(200, 20);
            this.textBoxConfirm.MaxLength = 100;
            this.textBoxConfirm.UseSystemPasswordChar = true;
            this.labelGroup.AutoSize = true;
            this.labelGroup.Location = new System.Drawing.Point(12, 93);
            this.labelGroup.Text = "Group";
            this.comboBoxGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxGroup.Location = new System.Drawing.Point(110, 90);
            this.comboBoxGroup.Size = new System.Drawing.Size(200, 21);
            this.buttonOK.Location = new System.Drawing.Point(154, 124);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(235, 124);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 159);
            this.Controls.AddRange(new Control[] { this.labelName, this.textBoxName, this.labelPassword, this.textBoxPassword,
                this.labelConfirm, this.textBoxConfirm, this.labelGroup, this.comboBoxGroup, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ARM";
            this.Load += new EventHandler(this.UserForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
