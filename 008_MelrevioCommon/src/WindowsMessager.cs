/*
 * Wraps user32 messaging calls and posts two registered, string-named messages to every top-level
 * window; a receiver must compare incoming message ids with the same registered values.
 */
using System.Runtime.InteropServices;

namespace Melrevio.Common
{
    public static class WindowsMessager
    {
        public const int HWND_BROADCAST = 0xffff;
        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string in every process, so
        /// sender and receiver agree without a fixed number; it runs during static initialization.
        /// </summary>
        public static readonly int WM_ACTIVATEAPP =
            RegisterWindowMessage("WM_ACTIVATEAPP"); // Активировать программу WM_ACTIVATEAPP
        public static readonly int WM_ACTIVATEAPP_UPDATER =
            RegisterWindowMessage("WM_ACTIVATEAPP_UPDATER"); // Активировать программу обновления WM_ACTIVATEAPP_UPDATER
        public static readonly int WM_USER = 0x0400;
        public static readonly uint WM_SIZE = 0x0005; // Изменение размера окна

        [DllImport("user32", EntryPoint="PostMessage")]
        public static extern bool PostMessage(System.IntPtr hwnd, int msg, System.IntPtr wparam, System.IntPtr lparam);

        [DllImport("user32", EntryPoint="RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern System.IntPtr SendMessage(System.IntPtr hWnd, uint Msg, System.IntPtr wParam, System.IntPtr lParam);

        public static void SendActivateSingletonWindow()
        {
            // PostMessage queues the message and returns without waiting for any window to handle
            // it.
            PostMessage((System.IntPtr)HWND_BROADCAST, WM_ACTIVATEAPP, System.IntPtr.Zero, System.IntPtr.Zero);
        }

        public static void SendActivateUpdaterWindow()
        {
            PostMessage((System.IntPtr)HWND_BROADCAST, WM_ACTIVATEAPP_UPDATER, System.IntPtr.Zero, System.IntPtr.Zero);
        }
    }
}
