/*
 * Converts bool to Visibility and back for WPF bindings, optionally inverted; ProvideValue returns
 * the converter itself so XAML can use it inline as a markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class BoolToVisConverter : MarkupExtension, IValueConverter
    {
        public bool Invert { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true counts; null or other values, even the string "True", give
            // Collapsed unless Invert is set.
            var val = true.Equals(value);
            if (Invert)
                val = !val;

            return val ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = Visibility.Visible.Equals(value);
            if (Invert)
                val = !val;

            return val;
        }
    }
}
