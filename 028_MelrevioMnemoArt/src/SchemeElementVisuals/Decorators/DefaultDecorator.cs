using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Melrevio.MnemoArt.SchemeElementVisuals.Decorators
{
    /// <summary>
    /// Decorator every selected element gets: a dashed frame around the element.
    /// </summary>
    public class DefaultDecorator : UserControl
    {
        public DefaultDecorator()
        {
            IsHitTestVisible = false;
            Content = new Rectangle
            {
                Stroke = Brushes.DodgerBlue,
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection { 2, 2 }
            };
        }
    }

    /// <summary>
    /// Decorator of a bus: the corner handles that resize it, as for other elements with an image.
    /// </summary>
    public class BusVisualDecorator : ResizeableVisualDecorator<BusVisual>
    {
    }
}
