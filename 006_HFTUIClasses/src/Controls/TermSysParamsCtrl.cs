/*
 * Shows and edits a terminal's record-time settings, date/time and the three role passwords. The
 * terminal constructor fills the total-time list, then UpdateView copies values from settings into
 * the controls and enables each group by role and work mode. A drop-down change writes its setting
 * inside a transaction, then OnSnapshot notifies the subscriber and rebuilds the view. The
 * password buttons go through ChangePass. Both date/time buttons set DateTimeToSet and call
 * SyncDateTime, and ExecuteCmdCallBack reports the result.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HFTProtocols.Classes;
using static HFTProtocols.Enums;
using HFTUIClasses.Classes;
using HFTUIClasses.Forms;
using HFTUIClasses.Properties;
using MementoMaster.Classes;
using Telerik.WinControls.UI;
using HFTransceiverClasses;

namespace HFTUIClasses.Controls
{
    public partial class TermSysParamsCtrl : UserControl, ITerminal, IUpdatable, IDisposable, IUpdateSubscriber
    {
        #region Private fields

        /// <summary>
        /// The terminal's HftParameters, read and written by every handler; it stays null when only
        /// the parameterless constructor runs.
        /// </summary>
        private HFTParamtersSettings settings;

        #endregion

        #region  Properties

        /// <summary>
        /// Called by OnSnapshot after each committed setting change, before the view is rebuilt.
        /// </summary>
        public UpdateDelegate UpdateSubscriberHandler { get; set; }

        public HFTTerminal Terminal { get; private set; }

        public static string Title
        {
            get { return Resources.HFTMonitor_SystemParameters; }
        }

        #endregion

        /// <summary>
        /// Leaves Terminal and settings null, so UpdateView must not run on an instance built this
        /// way.
        /// </summary>
        public TermSysParamsCtrl()
        {
            InitializeComponent();
        }

        public TermSysParamsCtrl(HFTTerminal terminal) : this()
        {
            Terminal = terminal;
            settings = terminal.DataModel.Settings.HftParameters;

            ddlTotalOscillTime.Items.Clear();
            // 61 items with values 0, 10, ..., 600 stored as ushort; for example x = 6 gives text
            // "60" and value 60.
            ddlTotalOscillTime.Items.AddRange(from x in Enumerable.Range(0, 61)
                                              select new RadListDataItem((x * 10).ToString(), (ushort)(x * 10)));
            UpdateView();
        }

        public void UpdateView()
        {
            gbDateTime.Visible = Terminal.IsOnline;
            // The handler is detached so that setting the selection from code does not write back
            // to settings and recurse through OnSnapshot into UpdateView.
            ddlTotalOscillTime.SelectedValueChanged -= ddlTotalOscillTime_SelectedValueChanged;
            ddlTotalOscillTime.SelectedValue = settings.RecordTime;
            ddlTotalOscillTime.SelectedValueChanged += ddlTotalOscillTime_SelectedValueChanged;

            ddlPreOscillTime.SelectedValueChanged -= DdlPreOscillTimeSelectedValueChanged;
            ddlPreOscillTime.Items.Clear();
            // Pre-record choices are the total-list values up to the current RecordTime, capped at
            // 100, and stored as byte. For example, RecordTime 50 gives 0 to 50 and RecordTime 300
            // gives 0 to 100. The list is rebuilt on every call, so it follows each RecordTime
            // change.
            var t = from x in ddlTotalOscillTime.Items.Select(x => (ushort)x.Value)
                    where x <= settings.RecordTime && x <= 100
                    select new RadListDataItem(x.ToString(), (byte)x);
            ddlPreOscillTime.Items.AddRange(t);
            ddlPreOscillTime.SelectedValue = settings.PreRecordTime;
            ddlPreOscillTime.SelectedValueChanged += DdlPreOscillTimeSelectedValueChanged;

            // Editing requires work mode Disabled. Passwords need the admin role. Record and
            // date/time settings accept admin or relay_engineer, or any role while offline, though
            // the date/time group is hidden when offline.
            var terminalIsIdleState = Terminal.States.WorkMode == StateEnums.WorkModeTypes.Disabled;
            gbPasswords.Enabled = Terminal.AutorizedRole == UserRoles.admin && terminalIsIdleState;
            gbOscillParams.Enabled = gbDateTime.Enabled =
                (Terminal.AutorizedRole == UserRoles.admin ||
                 Terminal.AutorizedRole == UserRoles.relay_engineer) && terminalIsIdleState ||
                Terminal.IsOffline;
        }

        private void OnSnapshot()
        {
            if (UpdateSubscriberHandler != null)
                UpdateSubscriberHandler();

            // Runs after the subscriber so the rebuilt pre-record list reflects the new
            // RecordTime.
            UpdateView();
        }

        public void Dispose()
        {
            base.Dispose();
        }

        private void btnSyncDateTime_Click(object sender, EventArgs e)
        {
            if (DialogService.ShowConfirmation(this, Resources.HTFMonitor_ContinueSyncing) != DialogResult.Yes)
                return;
            // Captures the local clock at the moment of confirmation; the button below sends the
            // picker value instead.
            Terminal.States.DateTimeToSet = DateTime.Now;
            Terminal.CommandManager.SyncDateTime(ExecuteCmdCallBack);
        }

        private void ddlTotalOscillTime_SelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction();
            // The cast relies on the item values being ushort, as the constructor stores them.
            settings.RecordTime = (ushort)ddlTotalOscillTime.SelectedValue;
            TransactionServer.Commit();
            OnSnapshot();
        }

        private void DdlPreOscillTimeSelectedValueChanged(object sender, EventArgs e)
        {
            TransactionServer.StartTransaction();
            // The items built in UpdateView hold byte values, which matches this cast.
            settings.PreRecordTime = (byte)ddlPreOscillTime.SelectedValue;
            TransactionServer.Commit();
            OnSnapshot();
        }

        private void btnAdminPass_Click(object sender, EventArgs e)
        {
            ChangePass(UserRoles.admin, Terminal.DataModel.Settings.HftParameters.AdminPassword);
        }

        /// <summary>
        /// The dialog is seeded with the role's current password, and cancelling returns before
        /// anything changes. The control stays disabled during the terminal commands and is
        /// re-enabled in finally even if one throws. Only the chosen role's field in settings is
        /// replaced.
        /// </summary>
        private void ChangePass(UserRoles role, ushort pass)
        {
            ushort password = 0;
            using (var dialog = new RoleDialog(role, Resources.HTFMonitor_NewPassUser, pass))
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                password = dialog.Password;
            }
            Enabled = false;
            try
            {
                // Actualize the passwords before saving.
                Terminal.CommandManager.ReadPasswords();

                switch (role)
                {
                    case UserRoles.admin:
                        settings.AdminPassword = password;
                        break;
                    case UserRoles.relay_engineer:
                        settings.ServicePassword = password;
                        break;
                    case UserRoles.@operator:
                        settings.UserPassword = password;
                        break;
                }
                Terminal.CommandManager.WritePasswords(ExecuteCmdCallBack);
                //Keep the connection password in step with the current role
                if (Terminal.IsOnline && Terminal.AutorizedRole == role)
                    Terminal.Connection.Password = password;
            }
            finally
            {
                Enabled = true;
            }
        }

        private void btnServicePass_Click(object sender, EventArgs e)
        {
            ChangePass(UserRoles.relay_engineer, Terminal.DataModel.Settings.HftParameters.ServicePassword);
        }

        private void btnUserPass_Click(object sender, EventArgs e)
        {
            ChangePass(UserRoles.@operator, Terminal.DataModel.Settings.HftParameters.UserPassword);
        }

        private void btnSetDateTimeManualy_Click(object sender, EventArgs e)
        {
            if (DialogService.ShowConfirmation(this, Resources.HTFMonitor_ContinueSettingDateTime) != DialogResult.Yes)
                return;
            Terminal.States.DateTimeToSet = dtPicker.Value;
            Terminal.CommandManager.SyncDateTime(ExecuteCmdCallBack);
        }

        /// <summary>
        /// Only SET_DATE_TIME results produce a message; a password write result is accepted
        /// silently.
        /// </summary>
        private void ExecuteCmdCallBack(HFTModbusCommand cmd, bool res)
        {
            switch (cmd.Command)
            {
                case HFTModbusCommands.SET_DATE_TIME:
                    if (res)
                        DialogService.ShowInfoMessage(Resources.HTFMonitor_SetDateTime);
                    else
                        DialogService.ShowErrorMessage(Resources.HTFMonitor_SettingDateTimeError);
                    break;
            }
        }
    }
}
