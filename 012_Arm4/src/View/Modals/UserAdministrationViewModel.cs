/*
 * Backs the user-administration dialog by wrapping the AclBuffer's groups, users and permissions
 * and the configuration's user functions in view models. It checks each edit, then records it as a
 * delayed ACL command in the buffer and changes the local models at once. The expected order is
 * construct, LoadData to fill the buffer, Update to build the collections, edits through the
 * methods here and through the child view models, and finally CloseSave, which runs the queued
 * commands under a progress window and logs their descriptions. Each user's GroupsValue array is
 * sized and ordered by Groups, and the permission and user-function links are addressed by the
 * same group index, so UpdateGroup rebuilds them whenever Groups changes.
 */
namespace Arm4.View.Modals
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Arm4.Model;
    using Cfg.Properties;

    using Syrotec.AltFXtension;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;
    using Telerik.Windows.Controls;

    using Message = Arm4.View.Message;

    /// <summary>
    /// Класс определяет модальное окно управление учетными записями пользователей
    /// </summary>
    internal class UserAdministrationViewModel : ViewModelBase
    {
        /// <summary>
        /// Доступная терминалу информация о контроле доступа
        /// </summary>
        public AclBuffer AclBuffer;

        /// <summary>
        /// зарезервированый префикс
        /// </summary>
        public string ReservedPrefix => "f_";

        /// <summary>
        /// Максимально возможное значение времени жизни пароля
        /// </summary>
        public static int PasswordExpirationMax => 999;

        /// <summary>
        /// Максимальная длина пароля для устройст с ACL версии
        /// </summary>
        private readonly int _maxPasswordLength;

        /// <summary>
        /// Минимальная длина пароля для устройств с ACL версии
        /// </summary>
        private readonly int _minPasswordLength;

        /// <summary>
        /// Имя пользователя от имени которого выполняется вход в систему
        /// </summary>
        public string CurrentName { get; }

        /// <summary>
        /// Учетная запись текущего пользователя
        /// </summary>
        public UserTerminal CurrentUser { get; private set; }

        /// <summary>
        /// Пользователи терминала
        /// </summary>
        public ObservableCollection<UserTerminalViewModel> Users { get; set; }

        /// <summary>
        /// Группы пользователей терминала
        /// </summary>
        public ObservableCollection<GroupTerminalViewModel> Groups { get; set; }

        /// <summary>
        /// Разрешения групп
        /// </summary>
        public ObservableCollection<PermissionTerminalViewModel> Permissions { get; set; }

        /// <summary>
        /// Подмены функций по старшинству
        /// </summary>
        public ObservableCollection<UserFunctionViewModel> UserFunctions { get; set; }

        /// <summary>
        /// Выдилен некоторый пользователь
        /// </summary>
        private UserTerminalViewModel _selectedUser;

        /// <summary>
        /// Выделенный пользователь
        /// </summary>
        public UserTerminalViewModel SelectedUser
        {
            get
            {
                return _selectedUser;
            }

            set
            {
                _selectedUser = value;
                OnPropertyChanged("SelectedUser");
                // UserDeleteEnable is derived from SelectedUser, so it is announced here too or
                // the delete button would keep its old state.
                OnPropertyChanged("UserDeleteEnable");
            }
        }

        /// <summary>
        /// Выделена некоторая группа
        /// </summary>
        private GroupTerminalViewModel _selectedGroup;

        /// <summary>
        /// Выделенная группа
        /// </summary>
        public GroupTerminalViewModel SelectedGroup
        {
            get
            {
                return _selectedGroup;
            }

            set
            {
                _selectedGroup = value;
                OnPropertyChanged("SelectedGroup");
            }
        }

        /// <summary>
        /// Возможность удаления пользователя
        /// (Нельзя удалить текущего пользователя)
        /// </summary>
        public bool UserDeleteEnable
        {
            // Compares model references with CurrentUser. When CurrentUser is null (no name
            // matched in Update, or the own account was removed), any selected user can be
            // deleted.
            get { return SelectedUser != null && (SelectedUser.UserTerminal != CurrentUser); }
        }

        /// <summary>
        /// Имеются ли поддержка подмены функций по старшинству
        /// </summary>
        public bool HasUserFunctions { get; set; }

        /// <summary>
        /// Имеется ли поддержка ограничения сессий
        /// </summary>
        public bool HasSessionLimit => AclBuffer.HasSessionLimit;

        /// <summary>
        /// Имеется ли поддержка истечения пароля
        /// </summary>
        public bool HasPasswordExpiration => AclBuffer.HasPasswordExpiration;

        /// <summary>
        /// Окно управления учетными записями прльзователей
        /// </summary>
        public Window UserAdministrationView { get; set; }

        /// <summary>
        /// Permission name matched against a group's permissions by
        /// GroupTerminalViewModel.HasManage, and used to look up the display title below.
        /// </summary>
        public string ManageKey => "D_Manage";

        /// <summary>
        /// Empty string when no permission row has the ManageKey name, for example before Update
        /// has filled Permissions.
        /// </summary>
        public string ManageTitle => Permissions.FirstOrDefault(p => p.PermissionTerminal.Name == ManageKey)?.Name ?? string.Empty;

        /// <summary>
        /// Permissions whose names start with this text are skipped by Update, in the same way as
        /// ReservedPrefix ones.
        /// </summary>
        public string forbidden = "forbidden";

        /// <summary>
        /// Максимальная длина имени пользователя
        /// </summary>
        private readonly int _maxNameLength = 16;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="aclBuffer">Доступная пользователю информация о контроле доступа</param>
        /// <param name="currentName">Имя пользователя, запустившего приложение</param>
        public UserAdministrationViewModel(AclBuffer aclBuffer, string currentName)
        {
            AclBuffer = aclBuffer;
            CZGVersion coreVersion = (CZGVersion)aclBuffer.TermConnection.Description.CoreVersion;
            bool isAclVersionAsWell = coreVersion >= (CZGVersion)"7.1.0.9" && coreVersion != (CZGVersion)"8.0.0.0" && coreVersion != (CZGVersion)"8.0.0.1";
            _maxPasswordLength = isAclVersionAsWell ? 16 : 4;
            _minPasswordLength = isAclVersionAsWell ? 7 : 1;
            CurrentName = currentName;
            Users = new ObservableCollection<UserTerminalViewModel>();
            Groups = new ObservableCollection<GroupTerminalViewModel>();
            Permissions = new ObservableCollection<PermissionTerminalViewModel>();
            UserFunctions = new ObservableCollection<UserFunctionViewModel>();
            //Сохранение окна для взаимодействия с ним
            UserAdministrationView = Application.Current.Windows.Cast<Window>().FirstOrDefault(a => a is UserAdministrationView);
        }

        /// <summary>
        /// Загружает углубленную информацию о контроле доступа по текущим подключениям к терминалу
        /// </summary>
        public void LoadData()
        {
            // A failed load becomes an InfoException, so the caller has to handle it and should
            // not go on to Update.
            if (!AclBuffer.LoadAll())
                throw new InfoException();
        }

        /// <summary>
        /// Обновляет имеющуюся информацию о контроле доступа, сообщает о ней View
        /// </summary>
        /// <param name="config2">конфигурация терминала верхнего уровня</param>
        public void Update(CzgConfig2 config2)
        {
            // Without a buffer nothing is built and every collection stays empty.
            if (AclBuffer == null)
                return;
            // Groups must be filled before Users, because each UserTerminalViewModel constructor
            // sizes its GroupsValue from Groups.Count. Reversing the loops would give every user
            // an empty link array.
            foreach (GroupTerminal group in AclBuffer.Groups)
                Groups.Add(new GroupTerminalViewModel(this, group));
            foreach (UserTerminal user in AclBuffer.Users)
                Users.Add(new UserTerminalViewModel(this, user));
            // Culture-sensitive, case-sensitive name match. The result is null if the logged-in
            // name is not among the terminal users.
            CurrentUser = AclBuffer.Users.FirstOrDefault(u => u.Name.Equals(CurrentName, StringComparison.CurrentCulture));
            OnPropertyChanged("Users");
            // The loops append to the existing collections without clearing them first.
            foreach (PermissionTerminal permission in AclBuffer.Permissions)
            {
                // For example, "f_x" and "forbiddenX" never get a row. The same "f_" prefix is
                // refused for new names by ValidationName.
                if (permission.Name.StartsWith(ReservedPrefix) || permission.Name.StartsWith(forbidden))
                {
                    continue;
                }
                Permissions.Add(new PermissionTerminalViewModel(this, permission));
            }
            // config2 is dereferenced here, so it must be non-null whenever AclBuffer is.
            foreach (CzgUserFunction userFunction in config2.UserFunctions)
            {
                UserFunctions.Add(new UserFunctionViewModel(this, userFunction));
            }
        }

        /// <summary>
        /// Проверяет на наличие пользователей, которые не добавлены не в одну группу
        /// </summary>
        /// <param name="msg">Сообщение ошибки</param>
        /// <returns></returns>
        public bool CloseSave(out string msg)
        {
            msg = String.Empty;
            // A user with no linked group blocks saving. All() on an empty GroupsValue is true, so
            // when there are no groups at all every user blocks it.
            if (Users.Any(user => user.GroupsValue.All(x => !x.IsLink)))
            {
                msg = Resources.UserAdministration_User_not_added_to_group_Error_text;
                return false;
            }

            bool saveRes = false;
            var actions = new List<string>();
            // saveRes is set inside the progress action. ret is true only when the progress run
            // reports success and ExecuteDelayedAction also returns true.
            bool ret = ProgressView.Execute(Resources.SaveProgress, action: () =>
            {
                saveRes = AclBuffer.ExecuteDelayedAction(out actions);
            }) && saveRes;
            // Descriptions of the executed actions are written to the user-action log only after a
            // successful save. On failure msg receives the generic error text.
            if (ret)
                actions.ForEach(a => MainViewModel.WriteUserAction(a));
            else
                msg = Resources.ErrorSaving;

            return ret;
        }

        /// <summary>
        /// Добавляет пользователя
        /// </summary>
        /// <param name="name">Имя</param>
        /// <param name="password">Пароль</param>
        /// <returns>Результат добавления</returns>
        public bool AddUser(string name, string password)
        {
            // Errors are shown over an open WriteConfirmView. If none is open, window is null.
            Window window = Application.Current.Windows.Cast<Window>().FirstOrDefault(a => a is WriteConfirmView);
            // Trimmed before the checks, so " bob " is compared and stored as "bob".
            name = name.Trim();
            if (!ValidationNamesUsers(window, name) ||
                !ValidationName(window, name))
                return false;
            if (!ValidationPassword(window, password))
                return false;
            // On AclVersion terminals the local model holds the password hash, which is what
            // ValidationPassword compares against. The queued command carries GammaCrypt of that
            // hash with UniqueKey when HasProtected is set, and otherwise GeneratePassword of the
            // value.
            password = AclBuffer.t200.AclVersion ? TermPassword.GetPasswordHash(password) : password;
            AclBuffer.AddDelayedAction(AclCommand.AMC_CREATE_USER, name, (AclBuffer.t200.AclVersion && AclBuffer.HasProtected) ?
                                                                    TermPassword.GammaCrypt(password, AclBuffer.t200.UniqueKey) :
                                                                    TermPassword.GeneratePassword(password),
                                                                    String.Format(Resources.CreateANewUser + " " + name));
            // The new UserTerminal goes only into the view list here, not into AclBuffer.Users.
            var user = new UserTerminal(name, password, false);
            var TestModelView = new UserTerminalViewModel(this, user);
            Users.Add(TestModelView);
            // Runs after the create command is queued, so the queued session-limit command follows
            // the create command in the buffer.
            if (AclBuffer.HasSessionLimit)
                TestModelView.SetDefaultSessionLimit();
            return true;
        }

        /// <summary>
        /// Удаляет пользователя
        /// </summary>
        /// <param name="name">Имя</param>
        public void RemoveUser(string name)
        {
            // The delete is queued before the user is dropped from both the buffer list and the
            // view list, each looked up by exact name.
            AclBuffer.AddDelayedAction(AclCommand.AMC_DELETE_USER, name, String.Format(Resources.UserAdministrationViewModel_RemovingUser, name));
            UserTerminal userT = AclBuffer.Users.FirstOrDefault((u) => u.Name == name);
            AclBuffer.Users.Remove(userT);
            Users.Remove(Users.FirstOrDefault((u) => u.Name == name));

            // Deleting the own account clears CurrentUser, which makes UserDeleteEnable true for
            // any later selection.
            if (userT == CurrentUser)
                CurrentUser = null;
        }

        /// <summary>
        /// Смена пароля
        /// </summary>
        /// <param name="tUser">Пользователь</param>
        /// <param name="password">Пароль</param>
        /// <returns>Результат смены пароля</returns>
        internal bool ChangePasswordOfUser(UserTerminal tUser, string password)
        {
            Window window = Application.Current.Windows.Cast<Window>().FirstOrDefault(a => a is WriteConfirmView);

            if (!ValidationPassword(window, password))
                return false;
            // There are three encodings. AclVersion with HasProtected gives GammaCrypt(hash,
            // UniqueKey), AclVersion alone gives GeneratePassword(hash), and otherwise
            // GeneratePassword(plain). The same encoded value is used for the history check and
            // for the command.
            string encryptedPassword = (AclBuffer.t200.AclVersion && AclBuffer.HasProtected) ? 
                                        TermPassword.GammaCrypt(TermPassword.GetPasswordHash(password), AclBuffer.t200.UniqueKey) :
                                        (AclBuffer.t200.AclVersion ? TermPassword.GeneratePassword(TermPassword.GetPasswordHash(password)) : TermPassword.GeneratePassword(password));
            // Recent-password history is consulted only when the terminal supports password
            // expiration.
            if (HasPasswordExpiration && AclBuffer.CheckObsoletesPassword(tUser.Name, encryptedPassword))
            {
                Message.Error(Resources.YouRecentlyUsedPasswordChooseAnotherOne, window);
                return false;
            }
            // Any earlier pending password change for this user is dropped, so only the latest one
            // is sent on save.
            AclBuffer.RemoveDelayedAction(AclCommand.AMC_SET_USER_PASSWORD, tUser);
            AclBuffer.AddDelayedAction(AclCommand.AMC_SET_USER_PASSWORD, tUser.Name, encryptedPassword, string.Format(Resources.UserAdministrationView_СhangeUserPassword, tUser.Name), tUser);
            UserTerminalViewModel userModelView = Users.FirstOrDefault((u) => u.Name == tUser.Name);
            // Stores the hash or the plain password, matching the form used by AddUser and
            // ValidationPassword.
            userModelView?.ChangePassword(AclBuffer.t200.AclVersion ? TermPassword.GetPasswordHash(password) : password);

            return true;
        }

        /// <summary>
        /// Добавление группы
        /// </summary>
        /// <param name="name">Имя</param>
        /// <returns>Результат добавления</returns>
        internal bool AddGroup(string name)
        {
            // Errors are shown over an open RenameDialog, or with a null owner when none is open.
            Window window = Application.Current.Windows.Cast<Window>().FirstOrDefault(a => a is RenameDialog);
            name = name.Trim();

            if (!ValidationNamesGroup(window, name) ||
                !ValidationName(window, name))
                return false;
            AclBuffer.AddDelayedAction(AclCommand.AMC_CREATE_GROUP, name, String.Format(Resources.CreateNewGroup + " " + name));
            var group = new GroupTerminal(name);
            Groups.Add(new GroupTerminalViewModel(this, group));
            // Adding a group adds a column, so every user, permission and user-function link set
            // is rebuilt to include the new index.
            UpdateGroup();

            return true;
        }

        /// <summary>
        /// Удаление группы
        /// </summary>
        /// <param name="name">Имя</param>
        internal void RemoveGroup(string name)
        {
            // Removing a group shifts the index of every later group down by one. UpdateGroup then
            // rebuilds the links so cells stay aligned with Groups.
            AclBuffer.AddDelayedAction(AclCommand.AMC_DELETE_GROUP, name, String.Format(Resources.UserAdministrationViewModel_RemovingGroup, name));
            AclBuffer.Groups.Remove(AclBuffer.Groups.FirstOrDefault((g) => g.Name == name));
            Groups.Remove(Groups.FirstOrDefault((g) => g.Name == name));
            UpdateGroup();
        }

        /// <summary>
        /// Обновить список групп
        /// </summary>
        private void UpdateGroup()
        {
            foreach (UserTerminalViewModel user in Users)
                user.UpdateLink();
            foreach (PermissionTerminalViewModel permission in Permissions)
                permission.UpdateLink();
            foreach (UserFunctionViewModel userFunction in UserFunctions)
                userFunction.UpdateLink();
        }

        /// <summary>
        /// Выставить все разрешения по индексу группы
        /// </summary>
        /// <param name="groupIndex">Индекс группы</param>
        internal void AddAllPermissionsOfGroup(int groupIndex)
        {
            // groupIndex must be a valid Groups index, or the collection indexer throws
            // ArgumentOutOfRangeException.
            GroupTerminalViewModel tGroup = Groups[groupIndex];
            foreach (PermissionTerminalViewModel permission in Permissions)
            {
                // Only permissions the group does not yet have are queued, so no add command is
                // repeated for an existing grant.
                if (!permission.GroupsValue[groupIndex].IsLink)
                {
                    AclBuffer.AddDelayedAction(AclCommand.AMC_ADD_PERMISSION_TO_GROUP, tGroup.Name, permission.PermissionTerminal.Name, string.Format(Resources.UserAdministrationView_AddedPermission, permission.Name, tGroup.Name));
                    tGroup.GroupTerminal.Permissions.Add(permission.PermissionTerminal);
                    permission.GroupsValue[groupIndex].UpdateLink();
                    // After each grant every permission row is refreshed, so N missing grants
                    // refresh the whole list N times.
                    foreach (var x in Permissions)
                    {
                        x.UpdateLink();
                    }
                }
            }
            // Links each not-yet-linked user function through its IsLink setter, so whatever that
            // setter does runs once per function.
            UserFunctions.Where(u => !u.GroupsValue[groupIndex].IsLink).Each(u => u.GroupsValue[groupIndex].IsLink = true);
        }

        /// <summary>
        /// Убрать все разрешения по индексу группы
        /// </summary>
        /// <param name="groupIndex">Индекс группы</param>
        internal void RemoveAllPermissionsOfGroup(int groupIndex)
        {
            GroupTerminalViewModel tGroup = Groups[groupIndex];
            // User-function links are reset before the permissions are removed.
            UserFunctions.Where(u => u.GroupsValue[groupIndex].IsLink).Each(u => u.GroupsValue[groupIndex].Reset());
            foreach (PermissionTerminalViewModel permission in Permissions)
            {
                if (permission.GroupsValue[groupIndex].IsLink)
                {
                    // Only permissions that are currently linked are queued for removal, and no
                    // description text is given.
                    AclBuffer.AddDelayedAction(AclCommand.AMC_REMOVE_PERMISSION_FROM_GROUP, tGroup.Name, permission.PermissionTerminal.Name);
                    tGroup.GroupTerminal.Permissions.Remove(permission.PermissionTerminal);
                    permission.GroupsValue[groupIndex].UpdateLink();
                }
            }
        }

        /// <summary>
        /// Выставить всех пользователей этой группы
        /// </summary>
        /// <param name="groupIndex">Индекс группы</param>
        internal void AddAllUsersOfGroup(int groupIndex)
        {
            GroupTerminalViewModel tGroup = Groups[groupIndex];
            foreach (UserTerminalViewModel user in Users)
            {
                // Only users without any group are assigned, because UsersOfGroupLink allows one
                // group per user. A user already in another group, or in this one, is left
                // unchanged.
                if (!user.GroupsValue.All(x => !x.IsLink))
                    continue;
                AclBuffer.AddDelayedAction(AclCommand.AMC_ADD_USER_TO_GROUP, tGroup.Name, user.Name);
                user.UserTerminal.Groups.Add(tGroup.GroupTerminal);
                // Only the changed cell of each assigned user is refreshed.
                user.GroupsValue[groupIndex].UpdateLink();
            }
        }

        /// <summary>
        /// Убрать всех пользователей этой группы
        /// </summary>
        /// <param name="groupIndex">Индекс группы</param>
        internal void RemoveAllUsersOfGroup(int groupIndex)
        {
            GroupTerminalViewModel tGroup = Groups[groupIndex];
            // The admin group can never be emptied in bulk, which keeps at least one admin. The
            // per-cell setter in UsersOfGroupLink is bypassed below.
            if (tGroup.GroupTerminal.IsAdmin)
            {
                Message.Error(Resources.AtLeastOneAdminIsRequired, UserAdministrationView);
                return;
            }
            foreach (UserTerminalViewModel user in Users)
            {
                if (user.GroupsValue[groupIndex].IsLink)
                {
                    AclBuffer.AddDelayedAction(AclCommand.AMC_REMOVE_USER_FROM_GROUP, tGroup.Name, user.Name);
                    user.UserTerminal.Groups.Remove(tGroup.GroupTerminal);
                    user.GroupsValue[groupIndex].UpdateLink();
                }
            }
        }

        /// <summary>
        /// Проверка валидаци имени
        /// </summary>
        /// <param name="window">Окно</param>
        /// <param name="name">Имя</param>
        /// <returns>Результат проверки (ok - true)</returns>
        public bool ValidationName(Window window, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                Message.Error(Resources.UserAdministrationViewModel_StringEmpty, window);
                return false;
            }
            // Length is checked on the value as passed. The Name setters pass it untrimmed, so
            // surrounding spaces count toward the 16 characters.
            if (name.Length > _maxNameLength)
            {
                Message.Error(string.Format(Resources.UserAdministrationViewModel_MaximumLengthCharacters, _maxNameLength), window);
                return false;
            }
            // char.IsLetterOrDigit accepts any Unicode letter or digit, so Cyrillic names pass.
            // Inner spaces and punctuation other than '_' are refused.
            if (name.Trim().Any(ch => !char.IsLetterOrDigit(ch) && ch != '_'))
            {
                Message.Error(Resources.PageViewModelBase_ValidIDReportBlockValue, window);
                return false;
            }
            // The check is case-sensitive, so "f_admin" is refused but "F_admin" passes.
            if (name.Trim().StartsWith(ReservedPrefix))
            {
                Message.Error(Resources.UserAdministrationViewModel_NotValidf_Prefix, window);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверка валидации пароля
        /// </summary>
        /// <param name="window">Окно</param>
        /// <param name="password">Пароль</param>
        /// <returns>Результат проверки (ok - true)</returns>
        private bool ValidationPassword(Window window, string password)
        {
            if (string.IsNullOrWhiteSpace(password))
            {
                Message.Error(Resources.UserAdministrationViewModel_StringEmpty, window);
                return false;
            }
            // With the 7–16 limits, "123456" fails and "1234567" passes. With the 1–4 limits,
            // "12345" fails.
            if (password.Length > _maxPasswordLength || password.Length < _minPasswordLength)
            {
                Message.Error(string.Format(Resources.UserAdministrationViewModel_MinMaxLengthCharacter,
                    _minPasswordLength, _maxPasswordLength), window);
                return false;
            }
            // Passwords must consist only of digits. char.IsDigit also accepts non-ASCII decimal
            // digits.
            if (!password.All(char.IsDigit))
            {
                Message.Error(Resources.UserAdministrationViewModel_ValidNumbers, window);
                return false;
            }

            password = AclBuffer.t200.AclVersion ? TermPassword.GetPasswordHash(password) : password;
            // Compared in stored form against every user, including the one being changed.
            // Re-entering a user's current password is therefore refused as a duplicate.
            if (Users.Any(u => u.UserTerminal.Password.Equals(password)))
            {
                Message.Error(Resources.UserAdministrationViewModel_PasswordAlreadyExists, window);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Проверка валидации имени группы
        /// </summary>
        /// <param name="window">Окно</param>
        /// <param name="name">Имя</param>
        /// <returns>Результат проверки (ok - true)</returns>
        public bool ValidationNamesGroup(Window window, string name)
        {
            // string.Equals is ordinal and case-sensitive, so "Ops" and "ops" can exist side by
            // side.
            if (Groups.Any(u => u.Name.Equals(name)))
            {
                Message.Error(string.Format(Resources.UserAdministrationViewModel_NameAlreadyExists, name), window);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверка валидации имени пользователя на совпадение
        /// </summary>
        /// <param name="window">Окно</param>
        /// <param name="name">Имя</param>
        /// <returns>Результат проверки (ok - true)</returns>
        public bool ValidationNamesUsers(Window window, string name)
        {
            // Same exact ordinal comparison as for groups.
            if (Users.Any(u => u.Name.Equals(name)))
            {
                Message.Error(string.Format(Resources.UserAdministrationViewModel_NameAlreadyExists, name), window);
                return false;
            }
            return true;
        }

        public void TestAddRemoveUserToGroup()
        {
            // Does nothing unless a user named exactly "testloguser" exists and at least one group
            // column exists.
            UserTerminalViewModel user = Users.FirstOrDefault(u => u.Name.Equals("testloguser"));
            if (user == null || !user.GroupsValue.Any())
                return;
            UsersOfGroupLink groupLink = user.GroupsValue[0];
            // Each successful flip of the first group cell queues an add or remove command. The
            // count is even, so the link ends where it started only if no flip is refused by the
            // one-group or last-admin rule.
            for (int i = 0; i < 1000; i++)
            {
                groupLink.IsLink = !groupLink.IsLink;
            }
            Message.Info(Resources.Ok);
        }
    }
}
