/*
 * Base for visuals that draw other scheme elements on a private Canvas. Subclasses supply those
 * elements through GetImageElements, and UpdateImage rebuilds the canvas from them.
 * ScaleChildrenOnResize passes a resize on to each child's visual, using
 * SchemeElementVisualSelector to find or create it.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public abstract class ContainerSchemeElementVisual<TSchemeElement> : SchemeElementVisualWithCustomView<TSchemeElement>
        where TSchemeElement : MnemoSchemeElement
    {
        /// <summary>
        /// The canvas is the only child put in VisualCollection, so the base class measures and
        /// arranges it.
        /// </summary>
        private readonly Canvas
            _canvas;

        protected ContainerSchemeElementVisual()
        {
            _canvas = new Canvas();
            VisualCollection.Add(_canvas);
        }

        protected virtual IEnumerable<MnemoSchemeElement> GetImageElements()
        {
            // By default nothing is yielded, so UpdateImage leaves an empty canvas.
            yield break;
        }

        public virtual void UpdateImage()
        {
            // The canvas is cleared first, so repeated calls do not stack children. The selector
            // returns the visual cached on each element, so the same instances are added again.
            _canvas.Children.Clear();
            foreach (MnemoSchemeElement container in GetImageElements())
            {
                SchemeElementVisual visual = SchemeElementVisualSelector.GetSchemeElementVisual(container);

                // Elements whose type has no matching visual class are skipped.
                if (visual == null)
                    continue;

                _canvas.Children.Add(visual);
                Canvas.SetLeft(visual, visual.PosX);
                Canvas.SetTop(visual, visual.PosY);
            }

            InvalidateVisual();
        }

        protected virtual void ScaleChildrenOnResize(IEnumerable<MnemoSchemeElement> elements, float oldWidth, float oldHeight, float newWidth, float newHeight, bool saveAspectY = false)
        {
            // ToList enumerates the source once, before any child is scaled or reassigned.
            foreach (var item in elements.ToList())
            {
                var visual = SchemeElementVisualSelector.GetSchemeElementVisual(item);

                if (visual == null)
                    continue;

                visual.ScaleChildrenOnResize(oldWidth, oldHeight, newWidth, newHeight, saveAspectY);
                // The element keeps a reference to the scaled visual, so later lookups return this
                // same instance.
                item.ElementVisualScheme = visual;
            }
        }


    }
}
