/*
 * A row in the permission grid. Its display name comes from the user function it belongs to, or
 * else from the system permission list. It also holds one GroupOfPermissionLink per group, in the
 * same order as Owner.Groups.
 */
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.LZG2;
using System.Linq;

namespace Arm4.View.Modals
{
    internal class PermissionTerminalViewModel : ViewModelBase<UserAdministrationViewModel>
    {
        public PermissionTerminal PermissionTerminal;
        UserFunctionViewModel _function;

        /// <summary>
        /// Looks up the name in the configured system permission list: an empty name gives an empty
        /// string, a match gives its Description, and an unknown name is returned as is.
        /// </summary>
        public static string GetDescByName(string termName)
        {
            if(string.IsNullOrEmpty(termName))
                return string.Empty;

            var list = MainViewModel.T200Static.Config.LZGConfig.SystemPermissionsList;
            var entry = list.FirstOrDefault(p => p.Name == termName);

            return entry?.Description ?? termName;
        }

        public string Name
        {
            get
            {
                // A permission that belongs to a user function shows the function's own name.
                if(_function != null)
                    return _function.Name;

                return GetDescByName(PermissionTerminal.Name);
            }
        }

        public GroupOfPermissionLink[] GroupsValue { get; set; }

        public PermissionTerminalViewModel(UserAdministrationViewModel owner, PermissionTerminal permissionTerminal,
            UserFunctionViewModel function = null) : base(owner)
        {
            PermissionTerminal = permissionTerminal;
            _function = function;

            UpdateLink();
        }

        /// <summary>
        /// Rebuilds the links so that index i matches Owner.Groups[i]; it must run again after the
        /// group list changes.
        /// </summary>
        public void UpdateLink()
        {
            GroupsValue = new GroupOfPermissionLink[Owner.Groups.Count];

            for(int i = 0; i < GroupsValue.Length; i++)
            {
                GroupsValue[i] = new GroupOfPermissionLink(Owner.Groups[i], this);
            }

            OnPropertyChanged("GroupsValue");
        }
    }
}
