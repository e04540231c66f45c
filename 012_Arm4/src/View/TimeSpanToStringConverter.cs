/*
 * Formats a TimeSpan for one-way binding with an explicit sign, e.g. minus 90 seconds gives
 * -0.00:01:30.000. Values that are not a TimeSpan give an empty string, and ConvertBack returns
 * null.
 */
using System;
using System.Windows.Data;

namespace Arm4.View
{
    internal class TimeSpanToStringConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var ts = (value as TimeSpan?) ?? new TimeSpan();
            return (value is TimeSpan ? ts.ToString((ts < TimeSpan.Zero ? @"\-" : @"\+") + @"d\.hh\:mm\:ss\.fff") : string.Empty);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
