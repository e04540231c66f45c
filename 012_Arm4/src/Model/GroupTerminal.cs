/*
 * A group read from the terminal, with permissions attached by AclBuffer. It is admin when its
 * name equals Features.AdminGroup and save-enabled when any permission is S_Save.
 */
using Melrevio.CZGLib;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.Model
{
    internal class GroupTerminal
    {
        public string Name;
        public bool IsAdmin { get => Name == Features.AdminGroup; }

        public List<PermissionTerminal> Permissions = new List<PermissionTerminal>();

        public GroupTerminal(string name) { Name = name; }

        public bool SavePermissionEnabled => Permissions.Any(p => p.IsSave);
    }
}
