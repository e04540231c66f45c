/*
 * Shows a user element as a resizable container whose children come from the scheme element's
 * Elements list. Every change of ElementWidth or ElementHeight first scales those children from
 * the old size to the new one. UpdateSchemeElement, by contrast, copies the model's size into the
 * visual without scaling anything.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGWpfPresentation.Commands;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class UserElementVisual : ContainerSchemeElementVisual<UserElement>, IResizeableElementVisual
    {
        private float _elementWidth;
        private float _elementHeight;

        public float ElementWidth
        {
            get { return _elementWidth; }
            set
            {
                // Scaling here is unconditional, and it uses the old width before the field is
                // overwritten.
                ScaleChildrenOnResize(_elementWidth, _elementHeight, value, _elementHeight);
                _elementWidth = value;
                Width = value;
                UpdateImage();
            }
        }

        public float ElementHeight
        {
            get { return _elementHeight; }
            set
            {
                ScaleChildrenOnResize(_elementWidth, _elementHeight, _elementWidth, value);
                _elementHeight = value;
                Height = value;
                UpdateImage();
            }
        }

        static UserElementVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UserElementVisual), new FrameworkPropertyMetadata(typeof(UserElementVisual)));
        }

        public override void ApplyChanges(int newX = 0, int newY = 0, int oldWidth = 0, int oldHeight = 0)
        {
        }

        protected override IEnumerable<MnemoSchemeElement> GetImageElements()
        {
            return SchemeElement.Elements;
        }

        /// <summary>
        /// The size is taken from the model through the fields, so loading a scheme element never
        /// rescales its children; the element is then redrawn.
        /// </summary>
        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();
            UpdateSchemeElement();
            UpdateImage();
        }

        protected virtual void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight)
        {
            ScaleChildrenOnResize(SchemeElement.Elements, oldWidth, oldHeight, newWidth, newHeight);
        }

        protected void UpdateSchemeElement()
        {
            float width;
            _elementWidth = width = SchemeElement.Width;
            Width = width;
            // The local width variable is reused here to carry the height.
            _elementHeight = width = SchemeElement.Height;
            Height = width;
        }
    }
}
