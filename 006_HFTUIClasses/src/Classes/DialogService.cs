/*
 * Wraps Telerik RadMessageBox with fixed, resource-based captions and icons, giving callers one
 * static entry point for error, fatal-error, information and yes/no confirmation dialogs.
 */
using HFTUIClasses.Properties;
using System.Windows.Forms;
using Telerik.WinControls;

namespace HFTUIClasses.Classes
{
    public static class DialogService
    {
        public static void ShowErrorMessage(string message)
        {
            // A null or empty message shows nothing, so callers can pass an unchecked error text
            // without getting a blank box.
            if (!string.IsNullOrEmpty(message))
            {
                Telerik.WinControls.RadMessageBox.Show(message, Resources.MainForm_Error, MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        public static void ShowFatalErrorMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                Telerik.WinControls.RadMessageBox.Show(message, Resources.HFTMonitor_DialogService_FatalError, MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        public static void ShowInfoMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                Telerik.WinControls.RadMessageBox.Show(message, Resources.HFTMonitor_Information, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
        }
        /// <summary>
        /// Unlike the other methods, this has no empty-message guard and is owned by the given
        /// window; the caller reads Yes or No from the returned DialogResult.
        /// </summary>
        public static DialogResult ShowConfirmation(IWin32Window win32Window, string message)
        {
            return Telerik.WinControls.RadMessageBox.Show(win32Window, message, Resources.MainForm_Confirmation, MessageBoxButtons.YesNo);
        }
    }
}
