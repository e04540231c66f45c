/*
 * Shows a borderless rectangle whose size and position come from a SchemeElementWithImage. Width
 * and height are kept as floats in private fields, and the WPF Width and Height are set beside
 * them. Every size change calls UpdateImage(true) and then InvalidateVisual.
 * OnSchemeElementChanged loads the element's geometry, and ScaleChildrenOnResize rescales it
 * around its center.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using System.Windows;
using System.Windows.Controls;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для BorderlessRectangleVisual.xaml
    /// предназначен для отображения прямоугольника без рамки на мнемосхеме
    /// </summary>
    public class BorderlessRectangleVisual : RectangleVisual
    {
        static BorderlessRectangleVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BorderlessRectangleVisual), new FrameworkPropertyMetadata(typeof(BorderlessRectangleVisual)));
        }

        private float _elementWidth;
        public override float ElementWidth
        {
            get { return _elementWidth; }
            set
            {
                _elementWidth = value;
                this.Width = value;

                UpdateImage(true);

                this.InvalidateVisual();
            }
        }

        private float _elementHeight;
        public override float ElementHeight
        {
            get { return _elementHeight; }
            set
            {
                _elementHeight = value;
                this.Height = value;

                UpdateImage(true);

                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Returns without change when the element isn't a SchemeElementWithImage. The fields are
        /// assigned directly rather than through the ElementWidth and ElementHeight setters, so
        /// UpdateImage runs once at the end instead of once per dimension.
        /// </summary>
        public override void OnSchemeElementChanged()
        {
            SchemeElementWithImage se = SchemeElement as SchemeElementWithImage;
            if (se == null)
                return;

            _elementWidth = se.PreciseWidth;
            this.Width = se.Width;

            _elementHeight = se.PreciseHeight;
            this.Height = se.Height;

            PosX = se.PreciseX;
            PosY = se.PreciseY;

            UpdateImage(true);
        }

        /// <summary>
        /// Scales the center point, then the size, then places the box back around the new center.
        /// Example: PosX 10, width 20 and factorX 2 give center 40, width 40 and PosX 20. With
        /// saveAspectY the width is scaled by factorY too.
        /// </summary>
        public override void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight, bool saveAspectY = false)
        {
            float factorX = newWidth / oldWidth;
            float factorY = newHeight / oldHeight;

            float centerX = (PosX + ElementWidth / 2) * factorX;
            float centerY = (PosY + ElementHeight / 2) * factorY;

            ElementWidth = ElementWidth * (saveAspectY ? factorY : factorX);
            ElementHeight = ElementHeight * factorY;

            PosX = centerX - ElementWidth / 2;
            PosY = centerY - ElementHeight / 2;
        }
    }
}
