// Stand-in for Telerik UI for WinForms (not served by any registry): RadMessageBox shows the
// WinForms MessageBox.
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum RadMessageIcon
    {
        None,
        Info,
        Question,
        Exclamation,
        Error
    }

    public static class RadMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, ToIcon(icon));
        }

        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(parent, text, caption, buttons);
        }

        private static MessageBoxIcon ToIcon(RadMessageIcon icon)
        {
            switch (icon)
            {
                case RadMessageIcon.Info: return MessageBoxIcon.Information;
                case RadMessageIcon.Question: return MessageBoxIcon.Question;
                case RadMessageIcon.Exclamation: return MessageBoxIcon.Exclamation;
                case RadMessageIcon.Error: return MessageBoxIcon.Error;
                default: return MessageBoxIcon.None;
            }
        }
    }
}
