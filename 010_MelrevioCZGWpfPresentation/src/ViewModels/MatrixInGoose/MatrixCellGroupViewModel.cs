using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    /// <summary>
    /// Class contains the group of cells with the same name.
    /// </summary>
    public class MatrixCellGroupViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts false, so the group is switched off until it is set.
        /// </summary>
        private bool _value;

        /// <summary>
        /// Group name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Group switch on/off status.
        /// </summary>
        public bool Value
        {
            get { return _value; }

            set
            {
                _value = value;
                // Raised on every set, even when the value does not change.
                NotifyPropertyChanged("Value");
            }
        }

        public MatrixCellGroupViewModel(string name)
        {
            Name = name;
        }
    }
}
