/*
 * Holds a TCP port typed as text and checks that it is a whole number from 1 to 65535. The error
 * is reported through IDataErrorInfo.
 */
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class TcpPortViewModel : ViewModelBase, IDataErrorInfo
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

        public string Error => Cfg.Properties.Resources.ErrorValidationPort;

        public string this[string columnName]
        {
            get
            {
                var error = string.Empty;
                if (columnName == "Value" && Value != null)
                { if (!Validation(Value)) error = Error; }
                return error;
            }
        }

        /// <summary>
        /// ushort.TryParse rejects negatives and values above 65535, such as "70000"; zero is then
        /// rejected separately.
        /// </summary>
        public static bool Validation(string str) => str != null && ushort.TryParse(str, out ushort result) && result != 0;
    }
}
