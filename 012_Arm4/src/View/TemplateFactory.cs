/*
 * Static helpers that build the pieces used to lay out Telerik grids in code: sealed cell and text
 * templates, cell and header styles, rotated column headers with optional drop-down menus, and a
 * layout scale bound to BaseUserSettings.MainScale. Header menus call AttachScaleControl, which
 * reads BaseUserSettings.Instance, so the settings must be loaded before any header with a menu is
 * built.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    internal class TemplateFactory
    {
        public static DataTemplate CreateTextTemplate(string text)
        {
            DataTemplate result = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(TextBlock)) };
            result.VisualTree.SetValue(TextBlock.TextProperty, text);
            result.VisualTree.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            // Sealing makes the template read-only, so later changes to its factory throw instead
            // of silently affecting cells that already use it.
            result.Seal();
            return result;
        }

        public static void ApplyBinding(DependencyObject control, DependencyProperty dp, object viewModel, string path)
        {
            // OneWay means changes flow only from the view model to the target; the target never
            // writes back.
            var binding = new Binding
            {
                Source = viewModel,
                Path = new PropertyPath(path),
                Mode = BindingMode.OneWay
            };
            BindingOperations.SetBinding(control, dp, binding);
        }

        public static DataTemplate CreateImosCellTemplate(string path, bool isReadonly = false)
        {
            DataTemplate result = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(CircleCheckBox)) };
            // A read-only column binds OneWay, which makes CircleCheckBox.IsReadonlyBinding true,
            // so its clicks and Space presses are ignored.
            result.VisualTree.SetBinding(CircleCheckBox.ValueProperty, new Binding(path) { Mode = isReadonly ? BindingMode.OneWay : BindingMode.TwoWay });
            result.Seal();
            return result;
        }

        public static DataTemplate CreateTextCellTemplate(string path, bool isReadonly = true, HorizontalAlignment alignment = HorizontalAlignment.Right)
        {
            DataTemplate result = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(TextBlock)) };
            // The default text cell is read-only and right-aligned.
            result.VisualTree.SetBinding(TextBlock.TextProperty, new Binding(path) { Mode = isReadonly ? BindingMode.OneWay : BindingMode.TwoWay });
            result.VisualTree.SetValue(FrameworkElement.HorizontalAlignmentProperty, alignment);
            result.Seal();
            return result;
        }

        public static Style CreateImosCellStyle(string path)
        {
            var result =
                new Style(typeof(GridViewCell)) { BasedOn = (Style)Application.Current.Resources["GridViewCellCoreStyle"] };
            result.Triggers.Add(new DataTrigger
            {
                Binding = new Binding(path),
                Value = true,
                Setters =
                {
                    new Setter
                    {
                        // When the bound value is true, the cell gets a light yellow background
                        // (RGB 255, 255, 128).
                        Property = Control.BackgroundProperty,
                        Value = new SolidColorBrush(Color.FromRgb(255, 255, 128)),
                    }
                }
            });
            return result;
        }


        /// <summary>
        /// Каждый элемент содержит ключ - имя ячейки, значение - команда для этой ячейки
        /// null значит что у заголовка нет выпадающего меню
        /// </summary>
        public static FrameworkElement GenerateVerticalHeader(string name, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Windows.Input.ICommand>> menuData = null, int indexColumn = -1)
        {
            // Row 0 holds the rotated name, and row 1 holds the drop-down button when there is a
            // menu.
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());

            // Выводим имя заголовка
            var gridText = new Grid();
            grid.Children.Add(gridText);
            Grid.SetRow(gridText, 0);
            gridText.HorizontalAlignment = HorizontalAlignment.Center;
            gridText.VerticalAlignment = VerticalAlignment.Stretch;
            gridText.Margin = new Thickness(0, 10, 0, 10);
            gridText.ToolTip = name;
            var textBlock = new TextBlock { Text = name, HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Top };
            // Rotating by 270 degrees makes the name read from bottom to top, and the tooltip
            // shows it in full when the header is narrow.
            textBlock.LayoutTransform = new RotateTransform(270);
            gridText.Children.Add(textBlock);
            gridText.Background = Brushes.Transparent;

            // Если есть выпадающее меню - делаем его
            if (menuData != null)
            {
                // With a menu, the bottom margin is removed so the button sits right under the
                // text.
                gridText.Margin = new Thickness(0, 10, 0, 0);

                var dropDownButton = new RadRibbonDropDownButton();
                grid.Children.Add(dropDownButton);
                Grid.SetRow(dropDownButton, 1);
                dropDownButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                dropDownButton.Content = " ";
                dropDownButton.DropDownPlacement = PlacementMode.Right;

                var contextMenu = new RadContextMenu();
                AttachScaleControl(contextMenu);
                // Each item passes indexColumn (default -1) as its command parameter. An empty
                // list still creates the button, with an empty menu.
                foreach (var item in menuData)
                    contextMenu.Items.Add(new RadMenuItem
                    {
                        Header = item.Key,
                        Command = item.Value,
                        CommandParameter = indexColumn
                    });

                dropDownButton.DropDownContent = contextMenu;

            }
            return grid;
        }

        public static void AttachScaleControl(FrameworkElement control)
        {
            var scaleTransform = new ScaleTransform();
            // The binding source is whatever Instance holds at this moment; an Instance replaced
            // later is not followed.
            ApplyBinding(scaleTransform, ScaleTransform.ScaleXProperty, BaseUserSettings.Instance,
                "MainScale");
            ApplyBinding(scaleTransform, ScaleTransform.ScaleYProperty, BaseUserSettings.Instance,
                "MainScale");
            control.LayoutTransform = scaleTransform;
        }

        public static Style CreateVerticalHeaderCellStyle(FrameworkElement frameworkElement)
        {
            // FindResource throws if GridViewHeaderCellStyle cannot be found from the given
            // element.
            var result = new Style(typeof(GridViewHeaderCell), (Style)frameworkElement.FindResource("GridViewHeaderCellStyle"));
            result.Setters.Add(new Setter(Control.VerticalContentAlignmentProperty,
                    VerticalAlignment.Bottom));
            return result;
        }
    }
}
