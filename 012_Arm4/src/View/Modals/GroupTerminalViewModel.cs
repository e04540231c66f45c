namespace Arm4.View.Modals
{
    using System.Linq;
    using Arm4.Model;

    using Cfg.Properties;


    /// <summary>
    /// Версия GroupTerminal для использования во View
    /// </summary>
    internal class GroupTerminalViewModel : ViewModelBase<UserAdministrationViewModel>
    {
        /// <summary>
        /// Индекс группы в списке груп в UserAdministrationViewModel
        /// </summary>
        public int Index => Owner.Groups.IndexOf(this);

        /// <summary>
        /// Реальная группа с данными
        /// </summary>
        public GroupTerminal GroupTerminal;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner">Владелец</param>
        /// <param name="groupTerminal">Группа</param>
        public GroupTerminalViewModel(UserAdministrationViewModel owner, GroupTerminal groupTerminal)
            : base(owner)
        {
            GroupTerminal = groupTerminal;
        }

        /// <summary>
        /// Имя группы
        /// </summary>
        public string Name
        {
            get
            {
                return GroupTerminal.Name;
            }

            set
            {
                // Setting the same name again is a no-op, so the duplicate check does not reject a
                // group for matching itself.
                if (GroupTerminal.Name == value)
                    return;
                if (!Owner.ValidationNamesGroup(Owner.UserAdministrationView, value) ||
                    !Owner.ValidationName(Owner.UserAdministrationView, value))
                    return;
                // The rename is queued under the old name before GroupTerminal.Name changes.
                Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_RENAME_GROUP, GroupTerminal.Name, value);
                GroupTerminal.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public bool HasManage => GroupTerminal.Permissions.Any(P => P.Name == Owner.ManageKey);

        /// <summary>
        /// Обновить список разрешений
        /// </summary>
        public void UpdatePermission()
        {
            foreach (PermissionTerminalViewModel permission in Owner.Permissions)
            {
                // Index must be valid for each permission's GroupsValue, which only holds after
                // the group arrays have been rebuilt.
                permission.GroupsValue[Index].UpdateLink();
            }
        }

        /// <summary>
        /// Можно ли изменить эту группу
        /// </summary>
        public bool CanChanged => !GroupTerminal.IsAdmin;
    }
}
