/*
 * Shows and changes whether one group holds one permission. The getter checks the group's
 * permission list. The setter changes that list and queues matching add or remove commands with
 * description text in the owner's AclBuffer. Adding a settings permission needs the group's save
 * permission. Removing some permissions also removes the ones that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Telerik.Windows.Controls;

namespace Arm4.View.Modals
{
    internal class GroupOfPermissionLink : ViewModelBase
    {
        GroupTerminalViewModel _group;
        PermissionTerminalViewModel _permission;

        public bool IsLink
        {
            get
            {
                return _group.GroupTerminal.Permissions.Contains(_permission.PermissionTerminal);
            }
            set
            {
                if(value)
                {
                    // A settings permission cannot be granted to a group whose save permission is
                    // disabled.
                    if(!_group.GroupTerminal.SavePermissionEnabled &&
                        _permission.PermissionTerminal.IsSettings)
                    {
                        Message.Error(string.Format(Resources.TheGroupIsNotPermissinTo,
                            _group.Name, Resources.SavePermissionAsName), _group.Owner.UserAdministrationView);
                        return;
                    }

                    // The command is queued in the buffer and the local list is changed right
                    // away, so the grid shows the change before the buffer is applied.
                    _group.Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_ADD_PERMISSION_TO_GROUP,
                        _group.Name, _permission.PermissionTerminal.Name, 
                        string.Format(Resources.UserAdministrationView_AddedPermission, _permission.Name, _group.Name));

                    _group.GroupTerminal.Permissions.Add(_permission.PermissionTerminal);
                } else if(!_group.GroupTerminal.IsAdmin ||
                    (_permission.PermissionTerminal.Name != Terminal200Permissions.E_User_Admin.ToString() &&
                    _permission.PermissionTerminal.Name != Terminal200Permissions.E_Read_IS_Log.ToString()))
                {
                    var removingPermissions = new List<PermissionTerminal>();
                    removingPermissions.Add(_permission.PermissionTerminal);

                    // Removing D_Manage also removes every permission whose name matches a user
                    // function name, since those links need the manage right.
                    if(_permission.PermissionTerminal.Name == Terminal200Permissions.D_Manage.ToString())
                    {
                        var funcNames = _group.Owner.UserFunctions.Select(func => func.FunctionName);
                        // The function permissions come first in the list and D_Manage itself
                        // last, so their remove commands are queued in that order.
                        removingPermissions = _group.GroupTerminal.Permissions.Where(perm => funcNames.Contains(perm.Name)).ToList()
                            .Concat(removingPermissions).ToList();
                    } 

                    // Removing the save permission also removes every settings permission,
                    // matching the rule that settings cannot be added without it.
                    if(_permission.PermissionTerminal.IsSave)
                        removingPermissions.AddRange(_group.GroupTerminal.Permissions.Where(p => p.IsSettings).ToList());

                    removingPermissions.Each(perm =>
                    {
                        _group.Owner.AclBuffer.AddDelayedAction(AclCommand.AMC_REMOVE_PERMISSION_FROM_GROUP,
                        _group.Name, perm.Name, string.Format(Resources.UserAdministrationView_RemovePermission, 
                        PermissionTerminalViewModel.GetDescByName(perm.Name), _group.Name));

                        _group.GroupTerminal.Permissions.Remove(perm); 
                    });

                    // The group is refreshed only after a save removal, which can remove more than
                    // one permission.
                    if(_permission.PermissionTerminal.IsSave) _group.UpdatePermission();
                }

                // Raised even when a change was refused, so a bound checkbox reads the real state
                // again.
                OnPropertyChanged(() => IsLink);
            }
        }

        public void UpdateLink()
        {
            OnPropertyChanged(() => IsLink);
        }

        public GroupOfPermissionLink(GroupTerminalViewModel group, PermissionTerminalViewModel permission)
        {
            _group = group;
            _permission = permission;
        }
    }
}
