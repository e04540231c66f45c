using System.Drawing;
using System.Windows.Forms;

namespace HFTUIClasses.Forms
{
    /// <summary>
    /// One small borderless window with a message, shown while a command to the terminal runs and
    /// hidden by the command's callback. Show replaces the message of a window already shown.
    /// </summary>
    public static class WaitingForm
    {
        private static Form form;
        private static Label label;

        public static void Show(string message)
        {
            if (form == null || form.IsDisposed)
            {
                label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                form = new Form
                {
                    FormBorderStyle = FormBorderStyle.FixedSingle,
                    ControlBox = false,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.CenterScreen,
                    TopMost = true,
                    Size = new Size(320, 90)
                };
                form.Controls.Add(label);
            }
            label.Text = message;
            form.Show();
            form.Refresh();
        }

        public static void Hide()
        {
            if (form != null && !form.IsDisposed)
                form.Hide();
        }
    }
}
