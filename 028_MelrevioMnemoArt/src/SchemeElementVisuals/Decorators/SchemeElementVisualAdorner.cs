/*
 * Draws the selection decoration for one scheme element. A single Grid is the adorner's only
 * visual child. It always holds a default decorator and, for a few element kinds, a second,
 * kind-specific decorator picked in GetCustomDecorator. A binding to the adorned element's
 * Selector.IsSelected keeps the adorner visible only while that element is selected. On layout,
 * the grid is stretched over the whole adorner area so every decorator spans it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Documents;
using Syrotec.AltFXtension;

namespace Melrevio.MnemoArt.SchemeElementVisuals.Decorators
{
    public class SchemeElementVisualAdorner : Adorner
    {
        private readonly VisualCollection _visualColection;
        private readonly Grid _grid;

        public SchemeElementVisualAdorner(UIElement adornedElement) : base(adornedElement)
        {
            _grid = new Grid();
            // VisualCollection(this) parents the grid to the adorner. VisualChildrenCount and
            // GetVisualChild read this collection, and without it WPF would never render the grid.
            _visualColection = new VisualCollection(this) {_grid};
            // Added before any custom decorator, so in the Grid it draws underneath that
            // decorator.
            AddDecorator(new DefaultDecorator());

            // GetCustomDecorator returns null for kinds with no specific decorator, leaving just
            // the default one.
            GetCustomDecorator(adornedElement).IfNotNull(AddDecorator);

            // One-way display rule: when IsSelected is true the adorner is Visible; otherwise it
            // is Collapsed, so it neither draws nor takes layout space.
            this.SetBinding(UIElement.VisibilityProperty,
                            new Binding
                                {
                                    Source = adornedElement,
                                    Path = new PropertyPath(Selector.IsSelectedProperty),
                                    Converter = new SelectedToVisibilityConverter()
                                });
        }

        /// <summary>
        /// The type tests run top to bottom and the first match wins, so a subtype must be tested
        /// before any listed base type. An unlisted kind yields null.
        /// </summary>
        private static UIElement GetCustomDecorator(UIElement adornedElement)
        {
            if (adornedElement is LineVisual)
            {
                return new LineVisualDecorator {DecoratedVisual = (LineVisual) adornedElement};
            }
            else if (adornedElement is BusVisual)
            {
                return new BusVisualDecorator {DecoratedVisual = (BusVisual) adornedElement};
            }
            else if (adornedElement is LabelVisual)
            {
                return new LabelVisualDecorator {DecoratedElement = (LabelVisual) adornedElement};
            }
            else if (adornedElement is UserDynamicElementVisual)
            {
                var userDynamicElementVisual = ((UserDynamicElementVisual) adornedElement);
                var resizeableVisualDecorator = new ResizeableVisualDecorator<UserDynamicElementVisual>
                                                    {
                                                        DecoratedVisual = userDynamicElementVisual,
                                                    };
                return resizeableVisualDecorator;
            }
            else if (adornedElement is UserElementVisual)
            {
                return
                    new ResizeableVisualDecorator
                        <UserElementVisual>
                        {
                            DecoratedVisual = (UserElementVisual) adornedElement
                        };
            }
            else if (adornedElement is RectangleVisual)
            {
                return new ResizeableVisualDecorator<RectangleVisual> { DecoratedVisual = (RectangleVisual)adornedElement };
            }
            else if (adornedElement is SchemeElementWithAssignedImageVisual)
            {
                return
                    new ResizeableVisualDecorator
                        <SchemeElementWithAssignedImageVisual>
                        {
                            DecoratedVisual = (SchemeElementWithAssignedImageVisual) adornedElement
                        };
            }
            return null;
        }

        private void AddDecorator(UIElement decorator)
        {
            _grid.Children.Add(decorator);
        }


        /// <summary>
        /// Always 1 here, since the collection only ever holds the grid.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _visualColection.Count; }
        }

        /// <summary>
        /// Valid indexes are 0 to VisualChildrenCount - 1, and index 0 is the grid.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _visualColection[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Arranges the grid at the origin with the adorner's final size, so it and its stacked
            // decorators cover the full area.
            _grid.Arrange(new Rect(finalSize));
            return finalSize;
        }

        #region Nested type: SelectedToVisibilityConverter

        private class SelectedToVisibilityConverter : IValueConverter
        {
            #region IValueConverter Members

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Unboxes the bound IsSelected value, so a null or non-bool value would throw
                // instead of converting.
                return (bool) value ? Visibility.Visible : Visibility.Collapsed;
            }

            public object ConvertBack(object value, Type targetType, object parameter,
                                      System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }

            #endregion
        }

        #endregion
    }
}
