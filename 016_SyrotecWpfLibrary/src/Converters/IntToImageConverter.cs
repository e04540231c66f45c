/*
 * Picks one of two image URIs from a numeric or string value: 0 selects Image0 and 1 selects
 * Image1. The two URIs are plain settable properties, so the caller supplies both.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Syrotec.WpfLibrary.Converters
{
    public class IntToImageConverter : IValueConverter
    {
        /// <summary>
        /// Returned when the value's invariant-culture string form is exactly "0". It can be null
        /// if the property is never set.
        /// </summary>
        public Uri Image0 { get; set; }
        public Uri Image1 { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is converted to its string form; anything other than "0" or
            // "1" gives no image.
            switch (System.Convert.ToString(value, CultureInfo.InvariantCulture))
            {
                case "0":
                    return Image0;
                case "1":
                    return Image1;
                default:
                    return null;
            }
        }

        /// <summary>
        /// An image cannot be turned back into a number, so conversion back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
