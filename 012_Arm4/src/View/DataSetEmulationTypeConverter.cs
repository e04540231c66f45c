/*
 * Binds the emulation type to a boolean in both directions: Inputs becomes true, and any other
 * value, null included, becomes false.
 */
using System;
using System.Windows.Data;

namespace Arm4.View
{
    public sealed class DataSetEmulationTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is DataSetEmulationType && (DataSetEmulationType)value == DataSetEmulationType.Inputs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything other than a boolean true, null included, converts back to Imos.
            return value is bool && (bool)value ? DataSetEmulationType.Inputs : DataSetEmulationType.Imos;
        }
    }
}
