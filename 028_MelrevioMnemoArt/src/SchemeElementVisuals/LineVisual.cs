/*
 * Shows a line whose length is its vertical size, which is stored in the LineElement's integer
 * Height.
 */
using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using UserControl = System.Windows.Controls.UserControl;


namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для LineVisual.xaml
    /// предназначен для отображения Линии, которая используется на обычной мнемосхеме
    /// </summary>
    public class LineVisual : SchemeElementWithAssignedImageVisual<LineElement>
    {
        /// <summary>
        /// Keeps the unrounded length while ElementHeight gets it truncated: Length 10.9 leaves the
        /// getter at 10.9, but the element and WPF Height at 10.
        /// </summary>
        private double _length;
        public double Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
                ElementHeight = (int)_length;
            }
        }

        public override float ElementHeight
        {
            get
            {
                return SchemeElement.Height;
            }
            // The element's Height is an int, so the getter loses any fraction written here.
            set
            {
                SchemeElement.Height = (int)value;
                this.Height = value;
                UpdateImage(false);
                this.InvalidateVisual();
            }
        }

        static LineVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LineVisual), new FrameworkPropertyMetadata(typeof(LineVisual)));
        }

        /// <summary>
        /// Copies the loaded height into the field directly, bypassing the Length setter, so
        /// loading writes nothing back to the element.
        /// </summary>
        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();
            _length = SchemeElement.Height;
        }
    }
}
