/*
 * Accepts text that parses as a uint in the binding's culture with integer style; null, non-string
 * or out-of-range input fails with a message citing 0 and uint.MaxValue.
 */
using System.Globalization;
using System.Windows.Controls;
using Cfg.Properties;

namespace Arm4.View
{
    public class MemoryMapUIntValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            uint num;
            return uint.TryParse(value as string, System.Globalization.NumberStyles.Integer, cultureInfo, out num) ? ValidationResult.ValidResult : new ValidationResult(false, string.Format(Resources.PageViewModelBase_ValueNotIncludedInRange, 0, uint.MaxValue));
        }
    }
}
