/*
 * A checkbox cell that links one user function to one group in user administration. It wraps a
 * GroupOfPermissionLink for the permission named after the function and adds two guards. An admin
 * group can never be unlinked, and a group without the manage right gets an error instead of a
 * change. The permission is found in, or added to, the owner's AclBuffer.
 */
using System.Linq;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Telerik.Windows.Controls;

namespace Arm4.View.Modals
{
    internal class GroupOfFunctionLink : ViewModelBase<UserAdministrationViewModel>
    {
        GroupTerminalViewModel _group;
        GroupOfPermissionLink _groupOfPermissionLink;

        public bool IsLink
        {
            get
            {
                return _groupOfPermissionLink.IsLink;
            }
            set
            {
                // Unchecking an admin group is ignored, and no notification is raised.
                if(_group.GroupTerminal.IsAdmin && !value)
                    return;

                // Without the manage right only the error is shown; the link and the buffer stay
                // unchanged.
                if(!_group.HasManage)
                {
                    Message.Error(string.Format(Resources.TheGroupIsNotPermissinTo,
                        _group.Name, Owner.ManageTitle), Owner.UserAdministrationView);
                } else
                {
                    _groupOfPermissionLink.IsLink = value;

                    OnPropertyChanged(() => IsLink);
                }
            }
        }

        /// <summary>
        /// Unlinks non-admin groups without the manage check, but still through the permission
        /// link, so removal actions are queued.
        /// </summary>
        public void Reset()
        {
            if(_group.GroupTerminal.IsAdmin) return;

            _groupOfPermissionLink.IsLink = false;
            OnPropertyChanged(() => IsLink);
        }

        public GroupOfFunctionLink(UserAdministrationViewModel owner, GroupTerminalViewModel group, UserFunctionViewModel function)
            : base (owner)
        {
            _group = group;

            // Looks up the permission named by FunctionName; when the buffer has no such entry,
            // one of that name is added to it, so every group's link shares it.
            PermissionTerminal perm = Owner.AclBuffer.Permissions
                .FirstOrDefault(p => p.Name == function.FunctionName);
            if (perm == null) Owner.AclBuffer.Permissions.Add(perm = new PermissionTerminal(function.FunctionName));
            // A new permission view model is built for each link; its constructor also builds
            // links for every group.
            PermissionTerminalViewModel vm = new PermissionTerminalViewModel(Owner, perm, function);
            _groupOfPermissionLink = new GroupOfPermissionLink(group, vm);
        }
    }
}
