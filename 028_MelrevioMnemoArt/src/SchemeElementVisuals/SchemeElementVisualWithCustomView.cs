/*
 * Lets a visual draw its own child visuals instead of a template. The children live in
 * VisualCollection and are exposed to WPF through VisualChildrenCount and GetVisualChild.
 * Measuring takes the largest child, at least 5x5, and arranging stacks every child over the full
 * area. The generic subclass adds a typed SchemeElement.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public abstract class SchemeElementVisualWithCustomView : SchemeElementVisual
    {
        protected VisualCollection VisualCollection { get; private set; }

        protected override int VisualChildrenCount
        {
            get { return VisualCollection.Count; }
        }

        protected SchemeElementVisualWithCustomView()
        {
            // Created in the constructor because the overrides below index it; the collection
            // makes added visuals children of this control.
            VisualCollection = new VisualCollection(this);
        }

        protected override Visual GetVisualChild(int index)
        {
            return VisualCollection[index];
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // An empty collection still measures as 5x5.
            double maxWidth = 5, maxHeight = 5;
            foreach (UIElement visual in VisualCollection)
            {
                visual.Measure(availableSize);
                Size size = visual.DesiredSize;
                maxWidth = Math.Max(maxWidth, size.Width);
                maxHeight = Math.Max(maxHeight, size.Height);
            }
            return new Size(maxWidth, maxHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Every child gets the whole area at the origin, so children overlap.
            Rect rect = new Rect(finalSize);
            foreach (UIElement visual in VisualCollection)
                visual.Arrange(rect);
            return finalSize;
        }
    }

    public abstract class SchemeElementVisualWithCustomView<TSchemeElement> : SchemeElementVisualWithCustomView
        where TSchemeElement : Melrevio.CZGLib.CZG2.MnemoScheme.Elements.MnemoSchemeElement
    {
        public new TSchemeElement SchemeElement
        {
            // The cast throws InvalidCastException when the stored element is of another type.
            get { return (TSchemeElement)base.SchemeElement; }
            set { base.SchemeElement = value; }
        }
    }
}
