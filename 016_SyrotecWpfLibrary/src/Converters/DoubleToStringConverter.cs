/*
 * Formats a value with a format string for a multi-binding: values[0] is the format and values[1]
 * is the value to insert into it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Syrotec.WpfLibrary.Converters
{
    public class DoubleToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty or non-string format, or a null value, gives an empty string instead of a
            // formatting error.
            if (string.IsNullOrEmpty(values[0] as string) || values[1] == null)
                return string.Empty;
            return string.Format((string)values[0], values[1]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The displayed text is split at each space, so "1.5 kV" gives two parts, "1.5" and
            // "kV".
            var splitted = ((string)value).Split(' ');
            return splitted;
        }
    }
}
