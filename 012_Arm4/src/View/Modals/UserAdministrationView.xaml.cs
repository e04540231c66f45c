/*
 * Hosts the modal window for editing users, groups, permissions and user functions kept in the ACL
 * buffer, handing all data work to UserAdministrationViewModel. On Loaded it builds the view
 * model, runs LoadData on a background thread and then, on the UI thread, shows the tabs and
 * builds the per-group columns of the user grid. Switching tabs rebuilds the columns of the
 * selected grid. Button and header-menu handlers open dialogs and pass checked input to the view
 * model. OK saves pending actions, and closing aborts a running load and decides whether the
 * buffer is closed or the close is cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Arm4.Model;
using Cfg.Properties;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Key = System.Windows.Input.Key;

namespace Arm4.View.Modals
{
    /// <summary>
    /// Логика взаимодействия для UserAdministrationView.xaml
    /// </summary>
    public partial class UserAdministrationView : Window
    {
        /// <summary>
        /// Created in Window_Loaded, so every handler that uses it relies on Loaded having run
        /// first.
        /// </summary>
        private UserAdministrationViewModel _viewModel;
        /// <summary>
        /// Menu entries for group column headers; each command gets the group's column index as its
        /// parameter and casts it to int.
        /// </summary>
        private List<KeyValuePair<string, ICommand>> _userMenuData = new List<KeyValuePair<string, ICommand>>();
        /// <summary>
        /// Compared by reference in UpdateGroupColumn to tell that the permission grid is being
        /// built.
        /// </summary>
        private List<KeyValuePair<string, ICommand>> _permissionMenuData = new List<KeyValuePair<string, ICommand>>();
        /// <summary>
        /// Set by the worker thread itself and cleared before it touches the UI; Window_Closing
        /// aborts it while it is non-null.
        /// </summary>
        private Thread _loadDataThread;
        private bool _canAbortLoad;
        /// <summary>
        /// Public; set in OkClick when the current administrator's password hash changed and the
        /// re-check failed, and read in Window_Closing to skip the save question.
        /// </summary>
        public bool isLogOut = false;

		/// <param name="canAbortLoad">Can abort load</param>
		public UserAdministrationView(bool canAbortLoad)
        {
            InitializeComponent();
            Utility.ResizeWindow(this);

            // Decides whether Cancel is usable while data is still loading.
            _canAbortLoad = canAbortLoad;

            // The handlers forward the column index to the view model, which adds or removes all
            // permissions for that group.
            _permissionMenuData.Add(new KeyValuePair<string, ICommand>(Cfg.Properties.Resources.AddAllPeromissinInGroup, new DelegateCommand(AddPermissionOfGroup)));
            _permissionMenuData.Add(new KeyValuePair<string, ICommand>(Cfg.Properties.Resources.RemoveAllPeromissinInGroup, new DelegateCommand(RemovePermissionOfGroup)));

            _userMenuData.Add(new KeyValuePair<string, ICommand>(Cfg.Properties.Resources.AddAllUsersInGroup, new DelegateCommand(AddUserOfGroup)));
            _userMenuData.Add(new KeyValuePair<string, ICommand>(Cfg.Properties.Resources.RemoveAllUsersInGroup, new DelegateCommand(RemoveUserOfGroup)));
		}

        /// <summary>
        /// Закрытие формы по кнопке 'ОК'
        /// </summary>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Taken before saving, because CloseSave can replace the global user with one carrying
            // a new password hash.
            string savedHashPassword = MainViewModel.T200Static.User.Password;

            // With no pending actions nothing is saved and the global user is not replaced, so the
            // hash check below finds no change.
            if (_viewModel.AclBuffer.ActionListCount > 0)
            {
                string errorMessage;
                if (_viewModel.CloseSave(out errorMessage))
                {
                    // Makes the saved user, with any changed password or rights, the active one.
                    MainViewModel.T200Static.User = _viewModel.CurrentUser;
				}
				else
				{
                    // On a failed save the window stays open and the pending actions are kept.
                    Message.Error(errorMessage, this);
                    return;
			    }
            }

            // необходимо сравнить хэши пароля и если не равны - редирект на авторизацию
            if (MainViewModel.T200Static.User.CanAdminister &&
              !MainViewModel.T200Static.User.Password.Equals(savedHashPassword)
              && !MainViewModel.T200Static.RequestCheckPassword(Cfg.Properties.Resources.RequiredReAuthentication))
                isLogOut = true;
            
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // устанавливаем видимость вкладок в свойства "Скрытые" - для того, что бы сделать невиимыми до их заполнения данными
            tabMain.Visibility = Visibility.Hidden;
            // установка видимости прогресса на "Видимый"
            progressBar.Visibility = Visibility.Visible;

            // кнопка "Ок" заблокирована
            ButtonOk.IsEnabled = false;
            // Cancel is enabled during loading only if the constructor allowed it; the finally
            // block enables it again.
            ButtonCancel.IsEnabled = _canAbortLoad;

            // HasUserFunctions is true only when the config exists and has at least one user
            // function; a null config or list gives false.
            _viewModel = new UserAdministrationViewModel(new AclBuffer(MainViewModel.T200Static.MemoryMap.AclBuffer, MainViewModel.T200Static),
                MainViewModel.T200Static.User.Name) { HasUserFunctions = MainViewModel.T200Static.Config?.UserFunctions?.Any() == true };
            DataContext = _viewModel;

            // LoadData runs off the UI thread so the progress bar stays live; the UI is only
            // changed through Dispatcher.Invoke.
            Utility.StartNewTaskWithSaveCulture(() =>
            {
                // Recorded so Window_Closing can abort this thread if the window is closed
                // mid-load.
                _loadDataThread = Thread.CurrentThread;
                try
                {
                    _viewModel.LoadData();
                }
                catch (ThreadAbortException) { }
                catch (Exception ex)
                {
                    // Cleared before Close so the closing handler does not abort this thread while
                    // it waits on the UI thread.
                    _loadDataThread = null;
                    // Invoke blocks this thread until the window is closed and the error shown;
                    // the finally block below still runs after this.
                    Dispatcher?.Invoke(new Action(() =>
                    {
                        Close();
                        Message.Error(Cfg.Properties.Resources.ErrorLoadingUserAdministrationData, ex);
                    }));
                }
                finally
                {
                    // Cleared before the UI update so a close that follows does not abort a thread
                    // that has already finished loading.
                    _loadDataThread = null;
                    Dispatcher?.Invoke(new Action(() =>
                    {
                        // установка видимости вкладок на "Видимый"
                        tabMain.Visibility = Visibility.Visible;
                        // установка видимости прогресса на "Скрытый"
                        progressBar.Visibility = Visibility.Hidden;

                        // кнопка "Ок" доступна
                        ButtonOk.IsEnabled = true;
                        ButtonCancel.IsEnabled = true;
                        // The view model is updated before the columns are built, since the
                        // columns are built from its Groups list.
                        _viewModel.Update(MainViewModel.T200Static.Config);
                        // Only the user grid gets its columns here; the other grids get theirs
                        // when their tab is selected.
                        UpdateGroupColumn(userGrid, _userMenuData);
                    }));
                }
            });
        }

        /// <summary>
        /// Keeps column 0 (logins) and rebuilds one column per group, plus two password columns on
        /// the user grid. Example: with 4 columns and 2 groups, columns 3, 2 and 1 are removed and
        /// 2 group columns are added.
        /// </summary>
        private void UpdateGroupColumn(RadGridView radGridView, List<KeyValuePair<string, ICommand>> menuData = null)
        {
            // очищаем все колонки кроме колонки с логинами
            for (int i = radGridView.Columns.Count - 1; i >= 1; i--)
            {
                // Removing from the end keeps the remaining indices valid during the loop.
                radGridView.Columns.Remove(radGridView.Columns[i]);
            }
            // создаём колонки для груп
            for (int i = 0; i < _viewModel.Groups.Count; i++)
            {
                GroupTerminalViewModel group = _viewModel.Groups[i];
                GridViewDataColumn column = new GridViewDataColumn { IsReadOnly = true };
                // The admin group on the permission grid gets no menu and index -1, so bulk
                // permission changes are not offered for it.
                if (group.GroupTerminal.IsAdmin && menuData == _permissionMenuData)
                {
                    column.Header = TemplateFactory.GenerateVerticalHeader(group.Name, null, -1);
                }
                else
                {
                    // i is both the header's command parameter and the GroupsValue index, so menu
                    // actions hit the group shown in this column.
                    column.Header = TemplateFactory.GenerateVerticalHeader(group.Name, menuData, i);
                }
                // Column i binds to GroupsValue[i].IsLink of each row, so the group order in
                // Groups must match GroupsValue.
                column.CellTemplate = TemplateFactory.CreateImosCellTemplate($"GroupsValue[{i}].IsLink", false);
                column.HeaderCellStyle = TemplateFactory.CreateVerticalHeaderCellStyle(this);
                column.ColumnGroupName = "GroupsTerminal";
                radGridView.Columns.Add(column);
            }

            // создаём колонки для пароля (если таковой имеется)
            if (radGridView == userGrid && _viewModel.AclBuffer.HasPasswordExpiration)
            {
                GridViewDataColumn column = new GridViewDataColumn { IsReadOnly = true };
                column.Header = TemplateFactory.GenerateVerticalHeader(Cfg.Properties.Resources.Validity_period, null, radGridView.Columns.Count);
                column.CellTemplate = TemplateFactory.CreateTextCellTemplate("PasswordExpiration", true, HorizontalAlignment.Right);
                column.HeaderCellStyle = TemplateFactory.CreateVerticalHeaderCellStyle(this);
                column.ColumnGroupName = "GroupsPassword";
                radGridView.Columns.Add(column);
                column = new GridViewDataColumn { IsReadOnly = true };
                column.Header = TemplateFactory.GenerateVerticalHeader(Cfg.Properties.Resources.Days_left, null, radGridView.Columns.Count);
                column.CellTemplate = TemplateFactory.CreateTextCellTemplate("PasswordExpirationLeft", true, HorizontalAlignment.Right);
                column.HeaderCellStyle = TemplateFactory.CreateVerticalHeaderCellStyle(this);
                column.ColumnGroupName = "GroupsPassword";
                radGridView.Columns.Add(column);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Прерываем поток загрузки, если он запущен
            _loadDataThread?.Abort();

            // While DialogService is closing, the window closes at once without a question and
            // without AmcClose.
            if (DialogService.IsClosingState)
                return;

            // No pending actions: AmcClose. Pending, not logging out and the question answered
            // yes: AmcClose. Pending otherwise, including after isLogOut was set: the close is
            // cancelled.
            if (!isLogOut && _viewModel.AclBuffer.ActionListCount > 0 &&
             Message.Question(Cfg.Properties.Resources.UserAdministrationViewModel_SaveChanges, this))
                _viewModel.AclBuffer.AmcClose();
            else if(_viewModel.AclBuffer.ActionListCount > 0)
                e.Cancel = true;
            else _viewModel.AclBuffer.AmcClose();
        }

        /// <summary>
        /// Columns are rebuilt on each selection, so groups added or removed on another tab appear
        /// in the newly shown grid.
        /// </summary>
        private void tabMain_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            if (tabMain.SelectedItem == usersTab)
                UpdateGroupColumn(userGrid, _userMenuData);

            if (tabMain.SelectedItem == permissionTab)
                UpdateGroupColumn(permissionGrid, _permissionMenuData);

            if (tabMain.SelectedItem == userFunctionTab)
            {
                // The user function grid gets group columns without a header menu.
                UpdateGroupColumn(userFunctionGrid);
            }
        }

        /// <summary>
        /// The dialog calls UserValidationValues with the entered login and password and gets back
        /// whether the user was added.
        /// </summary>
        private void AddUserClick(object sender, RoutedEventArgs e)
        {
            WriteConfirmView writeConfirmView = new WriteConfirmView(Cfg.Properties.Resources.CreateANewUser, null, true, true, false);
            writeConfirmView.UserDataValidationHandler += UserValidationValues;
            DialogService.ShowDialog(writeConfirmView);
        }

        private bool UserValidationValues(string login, string password, out string message)
        {
            // The message is always empty; the dialog gets only the result of AddUser.
            message = string.Empty;
            return _viewModel.AddUser(login, password);
        }

        private void RemoveUserClick(object sender, RoutedEventArgs e)
        {
            if(_viewModel.SelectedUser == null)
                return;
            // Example: if the selected user is an admin and is the only admin, the count is 1 and
            // the deletion is refused.
            if (_viewModel.SelectedUser.UserTerminal.IsAdmin && _viewModel.Users.Count(u=> u.UserTerminal.IsAdmin)<=1)
            {
                Message.Error(Cfg.Properties.Resources.ItIsForbiddenToDeleteASingleAdministratorAccount, this);
                return;
            }

            if (Message.Question(string.Format(Cfg.Properties.Resources.AreYouSureYouWantToDeleteTheUser, _viewModel.SelectedUser.Name), this))
                _viewModel.RemoveUser(_viewModel.SelectedUser.Name);
        }

        private void ChangePasswordClick(object sender, RadRoutedEventArgs e)
        {
            // Deferred to ContextIdle so the current event finishes before the modal dialog opens.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                WriteConfirmView writeConfirmView = new WriteConfirmView(Cfg.Properties.Resources.NewPassword, null, false, true, false) {Owner = this};
                writeConfirmView.UserDataValidationHandler += PasswordChangeVerification;
                DialogService.ShowDialog(writeConfirmView);
            }), DispatcherPriority.ContextIdle);
        }
        private void ChangeSessionLimitClick(object sender, RadRoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                RenameDialog renameDialog = new RenameDialog()
                {
                    Value = _viewModel.SelectedUser.SessionLimit.ToString(),
                    Title = Cfg.Properties.Resources.SetNumberActiveSessions,
                    Label =
                    {
                        Text = Cfg.Properties.Resources.ValueLabel
                    },
                    Owner = this
                };
                byte sessionLimit;
                if (DialogService.ShowDialog(renameDialog) != true)
                    return;
                // byte.TryParse already rejects negatives and values above 255; the check then
                // narrows to 1..10, so "0" and "11" both fail.
                if (!byte.TryParse(renameDialog.Value, out sessionLimit) || sessionLimit < 1 || sessionLimit > 10)
                {
                    Message.Error(String.Format(Cfg.Properties.Resources.TheValueIsNotInTheValidRange01, 1, 10), this);
                    return;
                }
                _viewModel.SelectedUser.SessionLimit = sessionLimit;
            }), DispatcherPriority.ContextIdle);
        }

        private void ChangeExpirationPasswordClick(object sender, RadRoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                RenameDialog renameDialog = new RenameDialog()
                {
                    Value = _viewModel.SelectedUser.PasswordExpiration.ToString(),
                    Title = Cfg.Properties.Resources.PasswordExpiration,
                    Label =
                    {
                        Text = Cfg.Properties.Resources.NumberDaysColon
                    },
                    Desc = string.Format(Cfg.Properties.Resources.PasswordExpirationDesc, UserAdministrationViewModel.PasswordExpirationMax),
                    Owner = this
                };
                ushort passwordExpiration;
                if (DialogService.ShowDialog(renameDialog) != true)
                    return;
                // ushort.TryParse rejects negatives and values above 65535; 0 passes, the upper
                // bound is PasswordExpirationMax.
                if (!ushort.TryParse(renameDialog.Value, out passwordExpiration) || passwordExpiration > UserAdministrationViewModel.PasswordExpirationMax)
                {
                    Message.Error(string.Format(Cfg.Properties.Resources.TheValueIsNotInTheValidRange01, 0, UserAdministrationViewModel.PasswordExpirationMax), this);
                    return;
                }
                _viewModel.SelectedUser.PasswordExpiration = passwordExpiration;
            }), DispatcherPriority.ContextIdle);
        }

        private bool PasswordChangeVerification(string name, string password, out string message)
        {
            message = string.Empty;
            // Uses the user selected when the dialog returns; the name argument is ignored.
            return _viewModel.ChangePasswordOfUser(_viewModel.SelectedUser.UserTerminal, password);
        }

        private void AddGroupClick(object sender, RoutedEventArgs e)
        {
            RenameDialog renameDialog = new RenameDialog()
            {
                Title = Cfg.Properties.Resources.CreateNewGroup,
                Label =
                {
                    Text = Cfg.Properties.Resources.NameColon
                }
            };
            // The dialog calls GroupValidationValues with the entered name and gets back whether
            // AddGroup succeeded.
            renameDialog.GroupDataValidationHandler += GroupValidationValues;
            DialogService.ShowDialog(renameDialog);
        }

        private bool GroupValidationValues(string name)
        {
            return _viewModel.AddGroup(name);
        }

        private void RemoveGroupClick(object sender, RoutedEventArgs e)
        {
            // A group can be deleted only when no user is linked to it; SelectedGroup.Index
            // selects the entry in each user's GroupsValue.
            if (_viewModel.Users.Any(u => u.GroupsValue[_viewModel.SelectedGroup.Index].IsLink))
            {
                Message.Error(Cfg.Properties.Resources.ToDeleteAGroupExcludeAllUsersFromIt, this);
                return;
            }
            if (Message.Question(string.Format(Cfg.Properties.Resources.AreYouSureYouWantToDeleteTheGroup, _viewModel.SelectedGroup.Name), this))
                _viewModel.RemoveGroup(_viewModel.SelectedGroup.Name);
        }

        private void AddPermissionOfGroup(object obj)
        {
            // obj is the column index passed by the header menu in UpdateGroupColumn.
            _viewModel.AddAllPermissionsOfGroup((int)obj);
	    }

        private void RemovePermissionOfGroup(object obj)
        {
            _viewModel.RemoveAllPermissionsOfGroup((int)obj);
        }

        private void AddUserOfGroup(object obj)
        {
            _viewModel.AddAllUsersOfGroup((int)obj);
        }

        private void RemoveUserOfGroup(object obj)
        {
            _viewModel.RemoveAllUsersOfGroup((int)obj);
        }

        private void UserAdministrationView_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F12)
            {
                // F12 hands off to the view model's TestAddRemoveUserToGroup.
                _viewModel.TestAddRemoveUserToGroup();
            }
        }

        private void CircleCheckBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // Space toggles the circle check box in the grid's current cell; if that cell has
                // none, nothing happens.
                CircleCheckBox circleCheckBox = ((RadGridView) sender).CurrentCell.ChildrenOfType<CircleCheckBox>().FirstOrDefault();
                circleCheckBox?.ChangeValue();
            }
        }
    }
}
