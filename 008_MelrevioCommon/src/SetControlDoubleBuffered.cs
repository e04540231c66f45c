using System.Reflection;
using System.Windows.Forms;

namespace Melrevio.Common
{
    /// <summary>
    /// Switches the protected DoubleBuffered property of a control (grids and lists that are
    /// refreshed often).
    /// </summary>
    public static class SetControlDoubleBuffered
    {
        public static void SetDoubleBufferedValue(Control control, bool value)
        {
            if (control == null) return;
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                           .SetValue(control, value, null);
        }

        public static void SetDoubleBufferedValue(Control[] controls, bool value)
        {
            foreach (var control in controls)
                SetDoubleBufferedValue(control, value);
        }
    }
}
