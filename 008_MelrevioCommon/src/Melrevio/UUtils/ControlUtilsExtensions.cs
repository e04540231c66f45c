using System;
using System.Windows.Forms;

namespace Melrevio.UUtils
{
    /// <summary>
    /// ControlUtils' invoke helpers called as extension methods (control.InvokeControlAction(...)),
    /// as the ARM's forms and status panels call them.
    /// </summary>
    public static class ControlUtilsExtensions
    {
        public static void InvokeControlAction<T>(this T control, Action<T> action) where T : Control
        {
            ControlUtils.InvokeControlAction(control, action);
        }

        public static void InvokeControlAction<T>(this T control, Action action) where T : Control
        {
            ControlUtils.InvokeControlAction(control, action);
        }
    }
}
