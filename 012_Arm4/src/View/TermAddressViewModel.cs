/*
 * Holds a terminal address typed as text and accepts any unsigned 16-bit value from 0 to 65535.
 * The error is reported through IDataErrorInfo.
 */
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class TermAddressViewModel : ViewModelBase, IDataErrorInfo
    {
        private string _value;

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
        /// ushort.Parse throws on text that fails Validation, so check IsValid first.
        /// </summary>
        public ushort ValueToUshort => ushort.Parse(Value);

        public string Error => Cfg.Properties.Resources.ErrorValidationAddressTerminal;

        public string this[string columnName]
        {
            get
            {
                var error = string.Empty;
                // A null Value gives no message, although IsValid is false for it.
                if (columnName == "Value" && Value != null)
                { if (!Validation(Value)) error = Error; }
                return error;
            }
        }

        /// <summary>
        /// Unlike the port check, zero is accepted; "65536" or "-1" fail the parse.
        /// </summary>
        public bool Validation(string str) => str != null && ushort.TryParse(str, out ushort result);
    }
}
