/*
 * A panel that sends mouse wheel input to a public delegate field.
 */
using System.Windows.Forms;

namespace LogicEditor
{
    public class ScrolledPanel : Panel
    {
        #region Variables
        public MouseEventHandler MouseWheel;
        #endregion

        /// <summary>
        /// Wheel input goes only to the delegate, and the base handler is not called.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseWheel != null)
            {
                MouseWheel(this, e);
            }
        }
    }
}
