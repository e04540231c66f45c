using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Melrevio.MnemoArt.SchemeElementVisuals.Decorators
{
    /// <summary>
    /// Adorner with one canvas over the whole adorned element; what is put on the canvas is placed
    /// with Canvas.Left and Canvas.Top in the element's coordinates.
    /// </summary>
    public class CanvasAdorner : Adorner
    {
        private readonly VisualCollection _visuals;

        public Canvas Canvas { get; private set; }

        public CanvasAdorner(UIElement adornedElement) : base(adornedElement)
        {
            Canvas = new Canvas();
            _visuals = new VisualCollection(this) { Canvas };
        }

        protected override int VisualChildrenCount
        {
            get { return _visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Canvas.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
