/*
 * Offers MessageBox.Show-style static calls, each building an ArmMessage through its matching
 * constructor, showing it modally and returning the DialogResult of the clicked button; the using
 * block disposes the form afterwards. Closing from the title bar returns Cancel, as with any
 * ShowDialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melrevio.Common.Dialogs
{
    public static class ArmMessageBox
    {
        /// <summary>
        /// With no description the title bar is set to an empty string.
        /// </summary>
        public static DialogResult Show(string message)
        {
            using (var msg = new ArmMessage(message, string.Empty, MessageBoxButtons.OK))
            {
                return msg.ShowDialog();
            }
        }

        public static DialogResult Show(string message, string description)
        {
            using (var msg = new ArmMessage(message, description, MessageBoxButtons.OK))
            {
                return msg.ShowDialog();
            }
        }

        public static DialogResult Show(string message, string description, MessageBoxButtons buttons)
        {
            using (var msg = new ArmMessage(message, description, buttons))
            {
                return msg.ShowDialog();
            }
        }

        public static DialogResult Show(string message, string description, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var msg = new ArmMessage(message, description, buttons, icon))
            {
                return msg.ShowDialog();
            }
        }

        /// <summary>
        /// btnDesc replaces the standard button captions in button order; extra entries are
        /// ignored.
        /// </summary>
        public static DialogResult Show(string message, string description, MessageBoxButtons buttons, MessageBoxIcon icon, IList<string> btnDesc)
        {
            using (var msg = new ArmMessage(message, description, buttons, icon, btnDesc))
            {
                return msg.ShowDialog();
            }
        }

        /// <summary>
        /// A default button past the last button falls back to the first one.
        /// </summary>
        public static DialogResult Show(string message, string description, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (var msg = new ArmMessage(message, description, buttons, icon, defaultButton))
            {
                return msg.ShowDialog();
            }
        }
    }
}
