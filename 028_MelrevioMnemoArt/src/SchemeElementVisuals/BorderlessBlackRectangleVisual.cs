/*
 * Draws a rectangle whose size and position come from a SchemeElementWithImage. Each size setter
 * keeps a backing field and the WPF Width or Height in step, then rebuilds the image and redraws.
 * A resize of the enclosing area scales the element about its own centre.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Size = System.Windows.Size;
using System.Windows.Controls;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class BorderlessBlackRectangleVisual : RectangleVisual
    {
        private float _elementWidth;
        /// <summary>
        /// Besides storing the value, the setter resizes the control and calls UpdateImage and
        /// InvalidateVisual, so every assignment costs a redraw.
        /// </summary>
        public override float ElementWidth
        {
            get { return _elementWidth; }
            set
            {
                _elementWidth = value;
                Width = value;
                UpdateImage(true);
                InvalidateVisual();
            }
        }


        private float _elementHeight;
        public override float ElementHeight
        {
            get { return _elementHeight; }
            set
            {
                _elementHeight = value;
                Height = value;
                UpdateImage(true);
                InvalidateVisual();
            }
        }

        static BorderlessBlackRectangleVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BorderlessBlackRectangleVisual),
                new FrameworkPropertyMetadata(typeof(BorderlessBlackRectangleVisual)));
        }

        /// <summary>
        /// Elements that are not SchemeElementWithImage leave the visual unchanged.
        /// </summary>
        public override void OnSchemeElementChanged()
        {
            SchemeElementWithImage element = SchemeElement as SchemeElementWithImage;
            if (element == null)
                return;

            // The backing fields are written directly rather than through ElementWidth and
            // ElementHeight, so the image is rebuilt once at the end instead of once per setter.
            _elementWidth = element.PreciseWidth;
            Width = element.PreciseWidth;

            _elementHeight = element.PreciseHeight;
            Height = element.PreciseHeight;

            PosX = element.PreciseX;
            PosY = element.PreciseY;

            UpdateImage(true);
        }

        /// <summary>
        /// The centre moves by the scale factors. Example: old 100x100, new 200x100, PosX 10, width
        /// 20 gives kx 2, centre 20 to 40, width 40, PosX 20. With saveAspectY the width is scaled
        /// by ky instead.
        /// </summary>
        public override void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight, bool saveAspectY = false)
        {
            var kx = newWidth / oldWidth;
            var ky = newHeight / oldHeight;

            var x = (PosX + ElementWidth / 2) * kx;
            var y = (PosY + ElementHeight / 2) * ky;

            ElementWidth = ElementWidth * (saveAspectY ? ky : kx);
            ElementHeight = ElementHeight * ky;
            // PosX and PosY are computed after the new size is set, because they subtract half of
            // the new width and height.
            PosX = x - ElementWidth / 2;
            PosY = y - ElementHeight / 2;
        }
    }
}
