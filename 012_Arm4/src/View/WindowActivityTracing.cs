/*
 * Records the time of the last mouse movement over the windows it is attached to, so that idle
 * time can be measured from LastActivityDateTime.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Arm4.View
{
    internal static class WindowActivityTracing
    {
        public static DateTime LastActivityDateTime { get; private set; } = DateTime.Now;

        public static void Attach(ContentControl window)
        {
            // Unsubscribing first means calling Attach twice on a window still leaves only one
            // handler.
            window.PreviewMouseMove -= WindowOnPreviewMouseMove;
            window.PreviewMouseMove += WindowOnPreviewMouseMove;
        }

        public static void Unbind(ContentControl window)
        {
            window.PreviewMouseMove -= WindowOnPreviewMouseMove;
        }

        private static void WindowOnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            Reset();
        }

        public static void Reset()
        {
            // Reset can also be called directly to count some other action as activity.
            LastActivityDateTime = DateTime.Now;
        }
    }
}
