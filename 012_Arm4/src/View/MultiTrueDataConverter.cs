/*
 * Multi-binding converter that gives true only when every bound value is a boxed true. An empty
 * array also gives true, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Arm4.View
{
    public class MultiTrueDataConverter : IMultiValueConverter
    {
        public object Convert(object[] values,Type targetType,object parameter,CultureInfo culture)
        {
            return values.All(v => v is bool && (bool)v);
        }
 
        public object[] ConvertBack(object value, Type[] targetTypes,object parameter,System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
