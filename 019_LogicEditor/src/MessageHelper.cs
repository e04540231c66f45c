/*
 * Shows modal message boxes with resource titles: errors add the exception message on a new line
 * under the caller's text, and info shows the text alone.
 */
using System.Windows.Forms;
using LogicEditor.Properties;

namespace LogicEditor
{
    public class MessageHelper
    {
        public static void ShowError(System.Exception exc, string userTextInfo)
        {
            // A null exception leaves the second line empty.
            MessageBox.Show(userTextInfo + System.Environment.NewLine +
                (exc != null ? exc.Message : ""), 
                Resources.LogicErrorStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfo(string userTextInfo)
        {
            MessageBox.Show(userTextInfo, 
                Resources.LogicMessageStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
