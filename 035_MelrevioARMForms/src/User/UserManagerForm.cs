using System;
using System.Data.OleDb;
using System.Windows.Forms;
using Melrevio.ARMForms.Users;
using Melrevio.ARMLib.Data;
using WeifenLuo.WinFormsUI.Docking;
using static Melrevio.Common.Types;

namespace Melrevio.ARMForms.User
{
    /// <summary>
    /// Администрирование пользователей: the users and groups (UserAdminForm) beside the accesses of
    /// the selected group (AccessRightsForm). The ARM (layer All) and the Gate (RootUserControl)
    /// both open the whole administration. Access changes are saved on closing when confirmed.
    /// </summary>
    public class UserManagerForm : Form
    {
        private readonly OleDbConnection _connection;
        private readonly UserAdminForm _userAdminForm;
        private readonly AccessRightsForm _accessRightsForm;

        public UserManagerForm(string connectionString, ListLayer layer, UserRecord user)
        {
            InitializeComponent();
            _connection = new OleDbConnection(connectionString);
            _connection.Open();
            var userManager = new UserManager(_connection);
            _accessRightsForm = new AccessRightsForm(userManager, ListLayer.ARM, null);
            _userAdminForm = new UserAdminForm(userManager, ListLayer.UserCoords, user) {ConnectionString = connectionString};
            _userAdminForm.ChangeUserHandler += group => _accessRightsForm.UserGroup = group;
            _accessRightsForm.Show(dockPanel, DockState.Document);
            _userAdminForm.Show(dockPanel, DockState.DockLeft);
            // Mono's ShowDialog disables every form already open, these two docked ones too.
            Load += (sender, e) => _userAdminForm.Enabled = _accessRightsForm.Enabled = true;
            // The group selected while the tree was filled reaches the accesses now.
            if (_userAdminForm.SelectedNode != null)
                _userAdminForm.SelectedNode = _userAdminForm.SelectedNode;
        }

        /// <summary> Rights on the accesses (Write: the access flags can be changed) </summary>
        public FormMode WorkMode
        {
            get { return _accessRightsForm.WorkMode; }
            set { _accessRightsForm.WorkMode = value; }
        }

        /// <summary> Rights on the users and groups (Write: add, change, delete) </summary>
        public FormMode UserFormWorkMode
        {
            get { return _userAdminForm.WorkMode; }
            set { _userAdminForm.WorkMode = value; }
        }

        private void UserManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_accessRightsForm.HasChanges() &&
                    Common.Common.ShowInfoYesNo(Common.Properties.Resources.Melrevio_ARM_DoYouWishSaveToDB) == DialogResult.Yes)
                    _accessRightsForm.UpdateChanges();
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_DBSaveError, ex);
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DockPanel dockPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                _userAdminForm?.Dispose();
                _connection?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dockPanel = new DockPanel();
            this.SuspendLayout();
            this.dockPanel.Dock = DockStyle.Fill;
            this.dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            this.dockPanel.Theme = new VS2015LightTheme();
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.dockPanel);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ARM";
            this.FormClosing += new FormClosingEventHandler(this.UserManagerForm_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
