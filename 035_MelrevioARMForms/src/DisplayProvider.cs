/*
 * Maps the primary screen's exact pixel size to a DisplayMode; only 1024x768 and 1280x1024 are
 * recognised, and any other size gives DisplayMode.None.
 */
using System.Windows.Forms;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMForms
{
    public class DisplayProvider
    {
        public static DisplayMode GetDisplayMode()
        {
            if (Screen.PrimaryScreen.Bounds.Width == 1024 && Screen.PrimaryScreen.Bounds.Height == 768) return DisplayMode.Mode_1024_768;
            else if (Screen.PrimaryScreen.Bounds.Width == 1280 && Screen.PrimaryScreen.Bounds.Height == 1024) return DisplayMode.Mode_1280_1024;
            else return DisplayMode.None;
        }
    }
}
