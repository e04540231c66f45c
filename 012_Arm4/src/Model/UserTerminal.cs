/*
 * A user as read from the terminal. Its permissions come from its groups unless AddStartPermission
 * has created a start list, which then fully replaces them in HasPermission. Admin status follows
 * from membership in an admin group or from the E_User_Admin permission.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.Model
{
    internal class UserTerminal
    {
        private bool _flagAdminIcon;
        public string Password;
        private List<PermissionTerminal> _startPermission;

        public string Name { get; set; }
        public ushort SessionLimit { get; set; }
        public ushort PasswordExpiration { get; set; }
        public ushort PasswordExpirationLeft { get; set; }

        public bool IsAdmin { get => Groups.Any(g => g.IsAdmin); }

        public bool CanAdminister { get => IsAdmin || HasPermission(Terminal200Permissions.E_User_Admin); }

        /// <summary>
        /// The icon flag is set only through the first constructor.
        /// </summary>
        public bool IsAdminIcon { get => CanAdminister || _flagAdminIcon; }

        public List<GroupTerminal> Groups = new List<GroupTerminal>();

        public UserTerminal(string name, string password, bool flagAdminIcon = false)
        {
            Name = name; Password = password; _flagAdminIcon = flagAdminIcon;
        }
        public UserTerminal(string name, string password, ushort sessionLimit)
        {
            Name = name; Password = password; SessionLimit = sessionLimit;
        }
        public UserTerminal(string name, string password, ushort sessionLimit, ushort passwordExpiration, ushort passwordExpirationLeft)
        {
            Name = name; Password = password; SessionLimit = sessionLimit; PasswordExpiration = passwordExpiration; PasswordExpirationLeft = passwordExpirationLeft;
        }

        public List<PermissionTerminal> Permissions
        {
            // Flattened from all groups, so a permission shared by two groups appears twice.
            get => Groups.SelectMany(g => g.Permissions.Select(p => p)).ToList();
        }

        internal bool HasPermission(params Terminal200Permissions[] terminal200Permissions)
        {
            var terminal200PermissionsL = terminal200Permissions.ToList();

            // Checking any settings permission also requires S_Save: asking for S_Link checks both
            // S_Link and S_Save.
            if (terminal200PermissionsL.Intersect(PermissionTerminal.SettingsPermissions).Any() && !terminal200PermissionsL.Contains(Terminal200Permissions.S_Save))
                terminal200PermissionsL.Add(Terminal200Permissions.S_Save);

            // Once AddStartPermission has run, group permissions are ignored, even if no valid
            // name was added to the start list.
            var userPermissions = _startPermission != null ? _startPermission : Permissions;
            // Every requested permission must be held, so an empty request returns true.
            return terminal200PermissionsL.All(permission => userPermissions.Any(p => p.Name == permission.ToString()));
        }

        public void AddStartPermission(string str)
        {
            if (_startPermission == null)
                _startPermission = new List<PermissionTerminal>();

            var strParams = str.Split(',');

            foreach (var strParam in strParams)
            {
                // Only names that match a Terminal200Permissions member exactly are kept.
                // Enum.IsDefined is case-sensitive, and a space after a comma makes the name fail.
                if (Enum.IsDefined(typeof(Terminal200Permissions), strParam))
                    _startPermission.Add(new PermissionTerminal(strParam));
            }
        }
    }
}
