/*
 * Holds one row of a measurement table: a numbered name, primary, secondary and relative
 * magnitude, angle, frequency and row index. It also carries Visible, Selected and IsBase flags
 * for display. Every setter raises PropertyChanged with the property's name, so bound views
 * refresh. Selected and IsBase depend on each other: a row marked as base is never selected.
 */
using System.ComponentModel;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class AnalogueMeasureValueDataModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Display text such as "3. Ua", built by the view model from a running number and a
        /// description name.
        /// </summary>
        private string _name;
        private double _primary;
        private double _secondary;
        private double _relative;
        private double _angle;
        private double _frequency;
        /// <summary>
        /// Row position in the owning list; stored as a double although it is filled from an int
        /// counter.
        /// </summary>
        private double _index;
        private bool _visible;
        private bool _selected;
        private bool _isBase;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public double Primary
        {
            get
            {
                return _primary;
            }
            set
            {
                _primary = value;
                NotifyPropertyChanged("Primary");
            }
        }

        public double Secondary
        {
            get
            {
                return _secondary;
            }
            set
            {
                _secondary = value;
                NotifyPropertyChanged("Secondary");
            }
        }

        public double Relative
        {
            get
            {
                return _relative;
            }
            set
            {
                _relative = value;
                NotifyPropertyChanged("Relative");
            }
        }

        public double Angle
        {
            get
            {
                return _angle;
            }
            set
            {
                _angle = value;
                NotifyPropertyChanged("Angle");
            }
        }

        public double Frequency
        {
            get
            {
                return _frequency;
            }
            set
            {
                _frequency = value;
                NotifyPropertyChanged("Frequency");
            }
        }

        public double Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                NotifyPropertyChanged("Index");
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                NotifyPropertyChanged("Visible");
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // Selecting a base row is ignored silently, with no change event. Clearing the
                // selection, or selecting a non-base row, always stores the value and notifies,
                // even when the value is unchanged.
                if (value && IsBase)
                    return;
                _selected = value;
                NotifyPropertyChanged("Selected");
            }
        }

        public bool IsBase
        {
            get
            {
                return _isBase;
            }
            set
            {
                // The field is stored before Selected is touched, so the Selected setter below
                // already sees the row as base.
                _isBase = value;

                // Making a selected row the base first clears Selected, which raises its own
                // "Selected" event, and only then raises "IsBase". Setting IsBase to false leaves
                // Selected as it was.
                if (_isBase && Selected)
                    Selected = false;
                NotifyPropertyChanged("IsBase");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            // With no subscriber attached nothing is raised, so setters can run before any view
            // binds.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
