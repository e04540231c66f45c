using System;
using System.Linq;
using System.Windows.Forms;
using NLog;

namespace Melrevio.Gate.Forms
{
    /// <summary>
    /// Chooses the log levels shown in the main window's log box: the checked levels are kept in
    /// CommonSettings.LogLevel as a ';'-separated list (e.g. "Info;Error;"), which LogUtil reads.
    /// </summary>
    public class LogsDetailSettingsForm : Form
    {
        private readonly Settings _settings;
        private readonly CheckedListBox _levels = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public LogsDetailSettingsForm(Settings settings)
        {
            _settings = settings;
            Text = settings.CommonSettingsObj.LogLevel.Name;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(240, 200);
            var selected = settings.CommonSettingsObj.LogLevel.Value.Split(';');
            foreach (var level in LogLevel.AllLoggingLevels)
                _levels.Items.Add(level.Name, selected.Contains(level.Name));
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(_levels);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += OkClick;
        }

        private void OkClick(object sender, EventArgs e)
        {
            _settings.CommonSettingsObj.LogLevel.Value = string.Concat(_levels.CheckedItems.Cast<string>().Select(level => level + ";"));
        }
    }
}
