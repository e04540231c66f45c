/*
 * Modal dialog built in code that edits a role's numeric password. The text box starts with the
 * current value, OK is enabled only while the text parses, and Password takes the parsed value
 * only when the form closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using static HFTProtocols.Enums;

namespace HFTUIClasses.Forms
{
    /// <summary>
    /// Asks for a new password of a role. The password is a number from 0 to 65535; OK is enabled
    /// only while the text is such a number.
    /// </summary>
    public class RoleDialog : RadForm
    {
        private readonly RadTextBox tbPassword = new RadTextBox();
        private readonly RadButton btnOk = new RadButton { Text = "OK", DialogResult = DialogResult.OK };

        public ushort Password { get; private set; }

        public RoleDialog(UserRoles role, string prompt, ushort pass)
        {
            Text = role.ToString();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 110);
            var label = new RadLabel { Text = prompt, Location = new Point(10, 10) };
            tbPassword.SetBounds(10, 35, 280, 22);
            // Five characters are enough for 65535; larger five-digit numbers still fail the parse
            // check below.
            tbPassword.MaxLength = 5;
            tbPassword.Text = pass.ToString();
            // Subscribed after the initial text is set, so the handler has not run yet. OK starts
            // enabled, which matches the initial text being a valid ushort.
            tbPassword.TextChanged += (s, e) => btnOk.Enabled = ushort.TryParse(tbPassword.Text, out _);
            btnOk.SetBounds(130, 70, 75, 28);
            var btnCancel = new RadButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(215, 70, 75, 28);
            Controls.AddRange(new Control[] { label, tbPassword, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Preset so that Cancel, or closing the window, leaves the old password in place.
            Password = pass;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                Password = ushort.Parse(tbPassword.Text);
            base.OnFormClosing(e);
        }
    }
}
