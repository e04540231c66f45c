/*
 * Converts a bool binding value into a grid row height: true gives the configured height and
 * anything else collapses the row; conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Arm4.View
{
    [ValueConversion(typeof(bool), typeof(GridLength))]
    public class BoolToGridRowHeightConverter : IValueConverter
    {
        /// <summary>
        /// Until Length is set, a true value gives one star, a proportional share of the remaining
        /// space.
        /// </summary>
        private GridLength _length = new GridLength(1, GridUnitType.Star);

        public int Length
        {
            // Setting Length replaces the star default with a fixed pixel height; for example, 30
            // gives GridLength(30).
            set { _length = new GridLength(value); }
        }

        public object Convert(object value, Type targetType, object parameter, 
            CultureInfo culture)
        {
            // A null, a non-bool or false all give a zero-height row.
            return value is bool && (bool)value ?_length: new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, 
            CultureInfo culture)
        {
            return null;
        }
    }
}
