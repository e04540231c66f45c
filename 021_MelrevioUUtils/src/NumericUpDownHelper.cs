/*
 * Provides an event handler that moves the caret of a NumericUpDown's inner text box to the end of
 * its text.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.UUtils
{
    public static class NumericUpDownHelper
    {

        /// <summary>
        /// The signature matches EventHandler, so the method can be subscribed directly to a
        /// NumericUpDown event.
        /// </summary>
        public static void SetupCursorAtEnd(object sender, EventArgs e)
                        {
                            var numUpDown = sender as NumericUpDown;
                            if (numUpDown == null) return;
                            var parent = numUpDown.FindForm();
                            if (parent == null) return;
                            // The work is queued on the form's message loop instead of run at
                            // once, so it applies after the current event handling, which can
                            // still change the selection. Without a parent form, nothing happens.
                            parent.BeginInvoke(new Action(() =>
                            {
                                // The editable part is the first TextBox among the control's
                                // children. If there is none, nothing changes.
                                var txtBox = numUpDown.Controls.OfType<TextBox>().FirstOrDefault();
                                if (txtBox == null) return;
                                txtBox.SelectionStart = txtBox.Text.Length;
                                txtBox.SelectionLength = 0;
                            }));
        }
    }
}
