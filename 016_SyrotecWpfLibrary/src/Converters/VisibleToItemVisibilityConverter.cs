/*
 * Shows an item when its bool is true and collapses it when false. Converting back parses the
 * Visibility name, and only Visible gives true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Syrotec.WpfLibrary.Converters
{
	[ValueConversion(typeof(bool), typeof(Visibility))]
	public class VisibleToItemVisibilityConverter : IValueConverter
	{
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
					return (bool)value ? Visibility.Visible : Visibility.Collapsed;
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
					// The value's text is parsed as a Visibility name, so "Hidden" and "Collapsed"
					// both give false.
					return (Visibility)Enum.Parse(typeof(Visibility), value.ToString()) == Visibility.Visible;
			}
	}
}
