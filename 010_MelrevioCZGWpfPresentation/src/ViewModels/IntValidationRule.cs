/*
 * Validates a binding's value as an int only when ValidationTypeName contains "INT" in any letter
 * case, for example "UINT16". A null or other type name accepts every value.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IntValidationRule : ValidationRule
    {
        public string ValidationTypeName { get; set; } = null;
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            try
            {
                if (ValidationTypeName != null && ValidationTypeName.ToUpper().IndexOf("INT", System.StringComparison.Ordinal) != -1)
                {
                    // Any exception, including one for a value that is not a string, becomes an
                    // invalid result carrying the exception message.
                    int.Parse((string)value);
                }
            }
            catch (System.Exception ex)
            {
                return new ValidationResult(false, ex.Message);
            }
            return new ValidationResult(true, null);
        }
    }
}
