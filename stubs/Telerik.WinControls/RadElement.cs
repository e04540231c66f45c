// Stand-in for Telerik UI for WinForms (not served by any registry): the element tree is reduced to
// the root element of each control, whose Enabled reaches the control itself.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public class RadElement
    {
        private readonly Control owner;
        private bool enabled = true;

        public RadElement(Control owner = null)
        {
            this.owner = owner;
        }

        public bool Enabled
        {
            get { return owner?.Enabled ?? enabled; }
            set { enabled = value; if (owner != null) owner.Enabled = value; }
        }

        /// <summary>
        /// Bounds the designer recorded for the control (location in its parent and size); setting
        /// them places the control there.
        /// </summary>
        public Rectangle ControlBounds
        {
            get { return controlBounds; }
            set
            {
                controlBounds = value;
                if (owner != null && !value.IsEmpty) owner.Bounds = value;
            }
        }
        private Rectangle controlBounds;
        public bool StretchHorizontally { get; set; }
        public bool EnableBorderHighlight { get; set; }
        public bool EnableElementShadow { get; set; }
        public bool ApplyShapeToControl { get; set; }
    }
}
