/*
 * Unit label for a parameter that holds any object as its Value, and a string converts implicitly
 * into one. UnitComboboxViewModel adds a Values list that only subclasses can assign.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class UnitViewModel : ViewModelBase
    {
        /// <summary>
        /// Public field that no constructor here sets, so it stays null unless assigned elsewhere.
        /// </summary>
        public ParameterViewModel Owner;

        public UnitViewModel()
        {

        }
        public UnitViewModel(string text)
        {
            Value = text;
        }

        public virtual object Value { get; set; }

        public static implicit operator UnitViewModel(string text)
        {
            return new UnitViewModel(text);
        }
    }

    class UnitComboboxViewModel : UnitViewModel
    {
        public UnitComboboxViewModel() { }
        public System.Collections.IEnumerable Values { get; protected set; }
    }
}
