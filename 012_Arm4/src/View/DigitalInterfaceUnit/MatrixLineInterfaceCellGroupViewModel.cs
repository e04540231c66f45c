/*
 * Holds a display name and a boolean flag for one bindable group entry, and assigning the flag
 * raises a change notification.
 */
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
    internal class MatrixLineInterfaceCellGroupViewModel : ViewModelBase
    {
        private bool _value;
        public string Name { get; set; }

        public bool Value
        {
            get { return _value; }
            set
            {
                // There is no equality check, so bound views are notified on every assignment,
                // even one that leaves the value unchanged.
                _value = value;
                OnPropertyChanged("Value");
            }
        }


        public MatrixLineInterfaceCellGroupViewModel(string name)
        {
            Name = name;
        }
    }
}
