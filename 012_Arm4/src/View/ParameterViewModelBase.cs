/*
 * Common display state for one parameter row: group labels, name, unit, description and string
 * format. Only Enabled raises PropertyChanged. The other properties notify nothing when set, so
 * changes made after binding are not announced by this class.
 */
using System.ComponentModel;
using Melrevio.CZGLib.CZG;

namespace Arm4.View
{
    abstract class ParameterViewModelBase : Telerik.Windows.Controls.ViewModelBase
    {
        /// <summary>
        /// Starts as true, so rows are enabled until told otherwise.
        /// </summary>
        bool _enabled { set; get; } = true;
        public string Group1 { get; set; }
        public string Group { get; set; }
        public NameParamViewModel Name { get; set; }
        public UnitViewModel Unit { get; set; }
        public string Desc { get; set; }
        public bool Enabled
        {
            set
            {
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
            get { return _enabled; }
        }

        public string StringFormat { get; set; } = null;
        public bool EnabledDescription { get; set; } = true;

        /// <summary>
        /// Returns Desc unless a subclass overrides it.
        /// </summary>
        public virtual string Description => Desc;
    }
}
