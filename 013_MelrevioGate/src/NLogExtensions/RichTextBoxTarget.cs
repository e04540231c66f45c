using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog;
using NLog.Targets;

namespace Melrevio.Gate.NLogExtensions.Targets
{
    /// <summary>
    /// NLog target that appends each log line to a RichTextBox (ControlName) on an open form
    /// (FormName), coloured by level when UseDefaultRowColoringRules is set, keeping at most
    /// MaxLines lines and scrolling to the end when AutoScroll is set. Lines logged while the form
    /// or the box is not there are dropped.
    /// </summary>
    [Target("RichTextBox")]
    public class RichTextBoxTarget : TargetWithLayout
    {
        public string FormName { get; set; }

        public string ControlName { get; set; }

        public bool AutoScroll { get; set; }

        public bool UseDefaultRowColoringRules { get; set; }

        /// <summary>0 - no limit.</summary>
        public int MaxLines { get; set; }

        protected override void Write(LogEventInfo logEvent)
        {
            var text = Layout.Render(logEvent);
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == FormName);
            var box = form?.Controls.Find(ControlName, true).OfType<RichTextBox>().FirstOrDefault();
            if (box == null || box.IsDisposed || !box.IsHandleCreated) return;
            box.BeginInvoke(new Action(() => Append(box, text, logEvent.Level)));
        }

        private void Append(RichTextBox box, string text, LogLevel level)
        {
            if (box.IsDisposed) return;
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            box.SelectionColor = UseDefaultRowColoringRules ? GetColor(level) : box.ForeColor;
            box.AppendText(text + Environment.NewLine);
            if (MaxLines > 0 && box.Lines.Length > MaxLines + 1)
            {
                box.SelectionStart = 0;
                box.SelectionLength = box.GetFirstCharIndexFromLine(box.Lines.Length - 1 - MaxLines);
                var readOnly = box.ReadOnly;
                box.ReadOnly = false;
                box.SelectedText = string.Empty;
                box.ReadOnly = readOnly;
            }
            if (AutoScroll)
            {
                box.SelectionStart = box.TextLength;
                box.ScrollToCaret();
            }
        }

        private static Color GetColor(LogLevel level)
        {
            if (level >= LogLevel.Fatal) return Color.DarkRed;
            if (level >= LogLevel.Error) return Color.Red;
            if (level >= LogLevel.Warn) return Color.DarkOrange;
            if (level >= LogLevel.Info) return Color.Black;
            return Color.Gray;
        }
    }
}
