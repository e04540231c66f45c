/*
 * A row for one user function. It exposes the function's name and the permission name built from
 * it, plus one GroupOfFunctionLink per group. Those links are rebuilt by UpdateLink.
 */
using Melrevio.CZGLib.CZG2;

namespace Arm4.View.Modals
{
    internal class UserFunctionViewModel : ViewModelBase<UserAdministrationViewModel>
    {
        public CzgUserFunction Function;
        public string Name => Function.FunctionName;
        /// <summary>
        /// The permission name is the reserved prefix plus the one-based index, e.g. index 0 gives
        /// prefix followed by "1".
        /// </summary>
        public string FunctionName 
            => $"{Owner.ReservedPrefix}{Function.Index + 1}";

        public GroupOfFunctionLink[] GroupsValue { get; set; }

        public UserFunctionViewModel(UserAdministrationViewModel owner, CzgUserFunction function) : base(owner)
        {
            Function = function;

            UpdateLink();
        }

        /// <summary>
        /// Each new link looks up this function's permission in the AclBuffer and adds it there if
        /// missing.
        /// </summary>
        public void UpdateLink()
        {
            GroupsValue = new GroupOfFunctionLink[Owner.Groups.Count];

            for(int i = 0; i < GroupsValue.Length; i++)
            {
                GroupsValue[i] = new GroupOfFunctionLink(Owner, Owner.Groups[i], this);
            }

            OnPropertyChanged("GroupsValue");
        }
    }
}
