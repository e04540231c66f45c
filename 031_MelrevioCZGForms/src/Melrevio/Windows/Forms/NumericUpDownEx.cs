/*
 * A NumericUpDown whose mouse-wheel stepping can be turned off through InterceptMouseWheel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Melrevio.Windows.Forms
{
    public class NumericUpDownEx : NumericUpDown
    {
        private bool m_InterceptMouseWheel = true;

        [Category("Behavior")]
        public bool InterceptMouseWheel
        {
            get { return m_InterceptMouseWheel; }
            set { m_InterceptMouseWheel = value; }
        }

        /// <summary>
        /// When interception is off, the wheel args reach the base marked as Handled, so UpDownBase
        /// leaves the value unchanged.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!InterceptMouseWheel)
            {
                var handledArgs = e as HandledMouseEventArgs;
                if (handledArgs != null)
                {
                    if (!handledArgs.Handled)
                        handledArgs.Handled = true;
                }
                else
                {
                    // Plain MouseEventArgs are wrapped in new args created already handled.
                    handledArgs = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, true);
                }
                e = handledArgs;
            }
            base.OnMouseWheel(e);
        }
    }
}
