/*
 * Maps a bool to a grid row height: true gives one star, so the row takes its share of the free
 * space, and false gives a zero-height row that hides its content.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Syrotec.WpfLibrary.Converters
{
    [ValueConversion(typeof(bool), typeof(GridLength))]
    public class BoolToGridRowHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the numeric Value of the GridLength as a double, for example 1 for a
            // one-star row.
            return ((GridLength)value).Value;
        }
    }
}
