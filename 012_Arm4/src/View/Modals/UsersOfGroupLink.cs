/*
 * Represents one cell of the user-to-group grid. IsLink reads membership from the user's model.
 * When set, it enforces the one-group-per-user and last-admin rules, then queues an add or remove
 * command and changes the model. UpdateLink only re-announces IsLink, for callers that changed
 * membership directly.
 */
namespace Arm4.View.Modals
{
    using System.Linq;
    using Arm4.Model;
    using Cfg.Properties;
    using Telerik.Windows.Controls;

    using Message = Arm4.View.Message;

    /// <summary>
    /// Связь от имени пользователя к группе
    /// </summary>
    internal class UsersOfGroupLink : ViewModelBase
    {
        private UserTerminalViewModel _user;

        /// <summary>
        /// Состоит ли пользователь в группе
        /// </summary>
        public bool IsLink
        {
            get
            {
                // Computed on every read, so it reflects changes made elsewhere as soon as
                // UpdateLink is raised.
                return _user.UserTerminal.Groups.Contains(_group.GroupTerminal);
            }

            set
            {
                if (value)
                {
                    // Any existing link blocks the add. For example, a user in group A cannot be
                    // ticked into group B until A is cleared.
                    if (_user.GroupsValue.Any(g => g.IsLink))
                    {
                        Message.Error(Resources.OneUserCanOnlyOneGroup, _user.Owner.UserAdministrationView);
                        return;
                    }
                    _user.Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_ADD_USER_TO_GROUP, _group.Name, _user.Name);
                    _user.UserTerminal.Groups.Add(_group.GroupTerminal);
                }
                else
                {
                    // Refuses to drop a user from the admin group when one or fewer users are
                    // flagged IsAdmin. For example, with a single admin, unticking that cell shows
                    // an error.
                    if (_group.GroupTerminal.IsAdmin && _group.Owner.Users.Count(u => u.UserTerminal.IsAdmin) <= 1)
                    {
                        Message.Error(Resources.AtLeastOneAdminIsRequired, _user.Owner.UserAdministrationView);
                        return;
                    }
                    _user.Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_REMOVE_USER_FROM_GROUP, _group.Name, _user.Name);
                    _user.UserTerminal.Groups.Remove(_group.GroupTerminal);
                }
                // Raised only after a successful change. A refusal returns before this line.
                OnPropertyChanged(() => IsLink);
            }
        }

        /// <summary>
        /// Обновление состояния связи
        /// </summary>
        public void UpdateLink()
        {
            // Used after bulk operations that change the model without going through the IsLink
            // setter.
            OnPropertyChanged(() => IsLink);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="user">Пользователь</param>
        /// <param name="group">Группа</param>
        public UsersOfGroupLink(UserTerminalViewModel user, GroupTerminalViewModel group)
        {
            _user = user;
            _group = group;
        }

        private GroupTerminalViewModel _group;
    }
}
