/*
 * Holds an IP address typed as text and checks that it parses as an IPv4 or IPv6 address. The
 * error is reported through IDataErrorInfo only for non-null values.
 */
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class IpAddressViewModel : ViewModelBase, IDataErrorInfo
    {
        private string _value;
        public string Value { get { return _value; } set { _value = value; OnPropertyChanged("Value"); } }

        public bool IsValid => Validation(Value);

        public string Error => Cfg.Properties.Resources.ErrorValidationIpAddress;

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
        /// Null or empty text fails at once.
        /// </summary>
        public static bool Validation(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            IPAddress address;
            return IPAddress.TryParse(Regex.Replace(str, "0*([0-9]+)", "${1}"), out address)
                && (address.AddressFamily != AddressFamily.InterNetwork || str.Split('.').Length == 4);
        }
    }
}
