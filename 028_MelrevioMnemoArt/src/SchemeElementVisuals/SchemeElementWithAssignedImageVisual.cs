using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Element visual that draws an assigned element image: the shapes of the image's current state,
    /// as WPF geometry, with the image's padding and each shape's offset, as the GDI painter does.
    /// </summary>
    public class SchemeElementWithAssignedImageVisual : SchemeElementVisual, IResizeableElementVisual
    {
        private SchemeElementImage _image;
        private Geometry _geometry = Geometry.Empty;

        public SchemeElementImage Image
        {
            get { return _image; }
        }

        /// <summary>
        /// Assigns the image and draws it (see UpdateImage for fitToSize).
        /// </summary>
        public void AssignImage(SchemeElementImage image, bool fitToSize = true)
        {
            _image = image;
            UpdateImage(fitToSize);
        }

        /// <summary>
        /// Rebuilds the drawn geometry. With fitToSize the image is fitted to the visual's size
        /// (ElementWidth, ElementHeight), else to the size stored in the element; with no size yet
        /// it is drawn at its own size.
        /// </summary>
        public void UpdateImage(bool fitToSize)
        {
            var geometry = new GeometryGroup();
            if (_image != null)
            {
                int width = fitToSize ? (int)ElementWidth : SchemeElement?.Width ?? 0;
                int height = fitToSize ? (int)ElementHeight : SchemeElement?.Height ?? 0;
                var image = width > 0 && height > 0 ? _image.GetFittedToSize(width, height) : _image;
                foreach (var shape in image.Shapes.Where(item => item.StrokeThickness > 0))
                {
                    var shapeGeometry = new PathGeometry();
                    var painter = new WpfGeometryMnemoSchemeFigurePainter(shapeGeometry);
                    foreach (var figure in shape.Figures)
                        figure.Paint(painter);
                    shapeGeometry.Transform = new TranslateTransform(image.Padding.Left + shape.Offset.X, image.Padding.Top + shape.Offset.Y);
                    geometry.Children.Add(shapeGeometry);
                }
            }
            _geometry = geometry;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            drawingContext.DrawGeometry(null, new Pen(Foreground ?? Brushes.Black, 1), _geometry);
        }
    }

    public abstract class SchemeElementWithAssignedImageVisual<TSchemeElement> : SchemeElementWithAssignedImageVisual where TSchemeElement : MnemoSchemeElement
    {
        public new TSchemeElement SchemeElement
        {
            get { return (TSchemeElement)base.SchemeElement; }
            set { base.SchemeElement = value; }
        }
    }
}
