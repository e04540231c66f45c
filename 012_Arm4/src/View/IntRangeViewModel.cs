/*
 * Holds a text value edited in the UI and checks it as an integer within Min and Max inclusive.
 * The out-of-range message is reported through IDataErrorInfo.
 */
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class IntRangeViewModel : ViewModelBase, IDataErrorInfo
    {
        private string _value;
        public int Min { get; }
        public int Max { get; }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public bool IsValid => Validation(Value);

        /// <summary>
        /// int.Parse throws on null or non-numeric text, so check IsValid before reading this.
        /// </summary>
        public int ValueToUshort => int.Parse(Value);

        public string Error =>
            string.Format(Cfg.Properties.Resources.TheValueIsNotInTheValidRange01,
                Min, Max);

        /// <summary>
        /// A null Value reports no error, so an untouched field is not flagged, although IsValid is
        /// false for it.
        /// </summary>
        public string this[string columnName] =>
            columnName == nameof(Value) && Value != null && !Validation(Value) ? Error : string.Empty;

        public IntRangeViewModel(string defaultValue, int min, int max)
        {
            Value = defaultValue;
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Both bounds are inclusive: with Min 1 and Max 10, "10" passes, while "11" and "abc"
        /// fail.
        /// </summary>
        public bool Validation(string str) =>
            str != null && int.TryParse(str, out int result) && result >= Min && result <= Max;
    }
}
