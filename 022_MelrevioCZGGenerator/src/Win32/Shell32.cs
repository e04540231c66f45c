/*
 * Declares SHChangeNotify from shell32.dll. The two enums carry only the association-changed event
 * and the ID-list flag, under their Win32 names.
 */
using System;
using System.Runtime.InteropServices;

namespace Melrevio.CZGGenerator.Win32
{
    /// <summary>
    /// Уведомление оболочки Windows об изменениях (сопоставления файлов и т.п.).
    /// </summary>
    internal static class Shell32
    {
        [Flags]
        public enum HChangeNotifyEventID : uint
        {
            SHCNE_ASSOCCHANGED = 0x08000000
        }

        [Flags]
        public enum HChangeNotifyFlags : uint
        {
            SHCNF_IDLIST = 0x0000
        }

        [DllImport("shell32.dll")]
        public static extern void SHChangeNotify(HChangeNotifyEventID wEventId, HChangeNotifyFlags uFlags, IntPtr dwItem1, IntPtr dwItem2);
    }
}
