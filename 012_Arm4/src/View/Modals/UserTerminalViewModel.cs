/*
 * Wraps one UserTerminal for the administration grid. Its name, session-limit and
 * password-expiration setters write into the model and queue the matching delayed ACL command on
 * the owner's AclBuffer. GroupsValue holds one UsersOfGroupLink per entry of Owner.Groups, at the
 * same index. The owner must have filled Groups before construction and must call UpdateLink after
 * Groups changes.
 */
namespace Arm4.View.Modals
{
    using Arm4.Model;
    using Cfg.Properties;


    /// <summary>
    /// Версия UserTerminal для использования во View
    /// </summary>
    internal class UserTerminalViewModel : ViewModelBase<UserAdministrationViewModel>
    {
        /// <summary>
        /// Реальный объект пользователя с данными 
        /// </summary>
        public UserTerminal UserTerminal;

        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string Name
        {
            get
            {
                return UserTerminal.Name;
            }

            set
            {
                // There is no early return for an unchanged value. Setting the current name again
                // therefore fails the duplicate check against this user's own entry and shows an
                // error.
                if (!Owner.ValidationNamesUsers(Owner.UserAdministrationView, value) ||
                    !Owner.ValidationName(Owner.UserAdministrationView, value))
                    return;
                // The rename is queued with the old name before the model is overwritten, so the
                // terminal can find the account.
                Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_RENAME_USER, UserTerminal.Name, value);
                UserTerminal.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Количество подключений
        /// </summary>
        public ushort SessionLimit
        {
            get
            {
                return UserTerminal.SessionLimit;
            }

            set
            {
                // Replaces any pending limit change for this user, so only the newest value is
                // sent on save.
                Owner.AclBuffer.RemoveDelayedAction(AclCommand.AMC_SET_ACTIVE_SESSIONS_LIMIT_OF_USER, UserTerminal);
                Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_SET_ACTIVE_SESSIONS_LIMIT_OF_USER, UserTerminal.Name, value, string.Empty, UserTerminal);
                UserTerminal.SessionLimit = value;
            }
        }
        
        /// <summary>
        /// ВРемя жизни пароля
        /// </summary>
        public ushort PasswordExpiration
        {
            get
            {
                return UserTerminal.PasswordExpiration;
            }

            set
            {
                // Same replace-then-queue pattern as SessionLimit, keeping one pending expiration
                // command per user.
                Owner.AclBuffer.RemoveDelayedAction(AclCommand.AMC_SET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS, UserTerminal);
                Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_SET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS, UserTerminal.Name, value, string.Empty, UserTerminal);
                UserTerminal.PasswordExpiration = value;
                OnPropertyChanged("PasswordExpiration");
            }
        }


        public ushort PasswordExpirationLeft
        {
            get { return UserTerminal.PasswordExpirationLeft; }
        }

        /// <summary>
        /// Value applied to newly created users when the terminal supports session limits.
        /// </summary>
        private readonly ushort _defaultSessionLimit = 1;

        /// <summary>
        /// Состояние группы
        /// </summary>
        public UsersOfGroupLink[] GroupsValue { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner">Окно</param>
        /// <param name="userTerminal">Пользователь, которому сопоставялется текущая сущность</param>
        public UserTerminalViewModel(UserAdministrationViewModel owner, UserTerminal userTerminal)
            : base(owner)
        {
            UserTerminal = userTerminal;
            // Must run after UserTerminal is assigned, because each link reads membership through
            // it.
            UpdateLink();
        }

        /// <summary>
        /// Обновить списки
        /// </summary>
        public void UpdateLink()
        {
            // A fresh array is built so that index i matches Owner.Groups[i] after groups are
            // added or removed. Raising GroupsValue then rebinds the cells.
            GroupsValue = new UsersOfGroupLink[Owner.Groups.Count];
            for (int i = 0; i < GroupsValue.Length; i++)
            {
                GroupsValue[i] = new UsersOfGroupLink(this, Owner.Groups[i]);
            }
            OnPropertyChanged("GroupsValue");
        }

        /// <summary>
        /// Сменить пароль юзеру
        /// </summary>
        /// <param name="password">Новый пароль</param>
        internal void ChangePassword(string password)
        {
            // Updates only the local model. The caller has already queued the terminal command.
            UserTerminal.Password = password;
        }

        /// <summary>
        /// Установка значения количества подключений по умолчанию
        /// </summary>
        internal void SetDefaultSessionLimit()
        {
            // Goes through the setter, so a session-limit command is queued as well.
            SessionLimit = _defaultSessionLimit;
        }
    }
}
