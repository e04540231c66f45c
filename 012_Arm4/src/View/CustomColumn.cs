/*
 * Builds a grid cell style for a custom column, based on the application's default GridViewCell
 * style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    internal static class CustomColumn
    {
        /// <summary>
        /// Создает стиль ячейки с кастомным цветом текста
        /// </summary>
        /// <param name="column">колонка</param>
        /// <param name="brush">кисть окрашивания текста кастомной ячейки</param>
        /// <returns>стиль ячейки</returns>
        public static Style GetCustomColumnStyle(this ICustomColumn column, Brush brush)
        {
            var style = new Style(typeof(GridViewCell),(Style)System.Windows.Application.Current.Resources[typeof(GridViewCell)]);
            // When the row's property named by ChangedPropertyName is true, the text takes the
            // given brush. An empty name adds no trigger, and an empty EnabledPropertyName leaves
            // IsEnabled unbound.
            if (!string.IsNullOrEmpty(column.ChangedPropertyName))
                style.Triggers.Add(new DataTrigger() { Binding = new Binding(column.ChangedPropertyName), Value = true, Setters = { new Setter() { Property = Control.ForegroundProperty, Value = brush } } });
            if (!string.IsNullOrEmpty(column.EnabledPropertyName))
                style.Setters.Add(new Setter(UIElement.IsEnabledProperty, new Binding(column.EnabledPropertyName)));
            return style;
        }
    }
}
