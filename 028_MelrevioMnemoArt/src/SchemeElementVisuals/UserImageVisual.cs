/*
 * Shows a single user picture, starting with an empty UserImage that LoadImage replaces with a
 * file-based one. OnSchemeElementChanged takes the size, position and rotation from a
 * SchemeElementWithImage. ScaleChildrenOnResize moves and resizes this picture when its container
 * changes size.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using System.Windows.Media;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    class UserImageVisual : SchemeElementWithAssignedImageVisual
    {
        private float _elementWidth;
        private float _elementHeight;

        static UserImageVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UserImageVisual), new FrameworkPropertyMetadata(typeof(UserImageVisual)));
        }

        public UserImageVisual()
        {
            AssignImage(new UserImage());
        }

        public void LoadImage(string filepath)
        {
            AssignImage(new UserImage(filepath));
        }

        public void Refresh()
        {
            OnSchemeElementChanged();
        }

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

        public override void OnSchemeElementChanged()
        {
            // Scheme elements of any other type leave the visual unchanged.
            if (!(SchemeElement is SchemeElementWithImage)) return;
            var imgElement = (SchemeElementWithImage)SchemeElement;

            _elementWidth = imgElement.PreciseWidth;
            Width = imgElement.PreciseWidth;
            _elementHeight = imgElement.PreciseHeight;
            Height = imgElement.PreciseHeight;

            PosX = imgElement.PreciseX;
            PosY = imgElement.PreciseY;

            // Rotation is applied as a render transform, so it affects drawing but not the layout
            // size.
            RenderTransform = new RotateTransform(imgElement.RotationAngle);

            UpdateImage(true);
        }

        /// <summary>
        /// Scales the picture's centre by the container's ratios, then scales its size, then
        /// re-centres it. Example: a container going from 100×100 to 200×50, with PosX 10, PosY 10
        /// and size 20×20, moves the centre from (20,20) to (40,10). The size becomes 40×10 and the
        /// position (20,5). With saveAspectY the width uses the height ratio instead, giving width
        /// 10 and PosX 35. An old size of zero gives an infinite or NaN ratio under float division.
        /// </summary>
        public override void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight, bool saveAspectY = false)
        {
            var xaspect = newWidth / oldWidth;
            var yaspect = newHeight / oldHeight;

            var newXCenter = (PosX + ElementWidth / 2) * xaspect;
            var newYCenter = (PosY + ElementHeight / 2) * yaspect;

            ElementWidth = ElementWidth * (saveAspectY ? yaspect : xaspect);
            ElementHeight = ElementHeight * yaspect;

            PosX = newXCenter - ElementWidth / 2;
            PosY = newYCenter - ElementHeight / 2;
        }

        public void UpdateImageVisual()
        {
            UpdateImage(false);
        }
    }
}
