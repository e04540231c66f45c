/*
 * WPF binding converters. BooleanConverter<T> maps a boxed true to True and anything else (false,
 * null or non-bool) to False. Its ConvertBack returns true only for a T equal to True. The sealed
 * subclasses fix the pair to Visible/Collapsed, an inversion, or 1/0. ObjectToVisibilityConverter
 * shows or hides by a null check, optionally inverted.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Arm4
{
    public class BooleanConverter<T> : IValueConverter
    {
        public BooleanConverter(T trueValue, T falseValue) { True = trueValue; False = falseValue; }
        public T True { get; set; }
        public T False { get; set; }
        public virtual object Convert(object value, System.Type targetType, object parameter, CultureInfo culture) {return (value is bool && (bool)value) ? True : False; }
        public virtual object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture) { return value is T && EqualityComparer<T>.Default.Equals((T)value, True); }
    }
    public sealed class BooleanToVisibilityConverter : BooleanConverter<Visibility> { public BooleanToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed) { } }
    public sealed class BooleanInvertConverter : BooleanConverter<bool> { public BooleanInvertConverter() : base(false, true) { } }
    public sealed class BooleanToIntConverter : BooleanConverter<int> { public BooleanToIntConverter() : base(1, 0) { } }

    public sealed class ObjectToVisibilityConverter : IValueConverter
    {
        public bool IsInvert { get; set; }
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return IsInvert ? (value != null ? Visibility.Collapsed : Visibility.Visible) : (value != null ? Visibility.Visible : Visibility.Collapsed);
        }
        /// <summary>
        /// One-way only: ConvertBack always yields null.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture) { return null; }
    }
}
