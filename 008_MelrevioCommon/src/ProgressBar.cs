/*
 * Static holders that let any code update one toolbar progress bar and one status label after a
 * form registers them. Each setter does nothing until its Init method has run, and passes the
 * change to ControlUtils.InvokeControlAction with the registered control. The disposal check is
 * made inside that action.
 */
using System.Windows.Forms;
using Melrevio.UUtils;

namespace Melrevio.Common
{
    public class ProgressBar
    {
        private static ToolStripProgressBar _progressBar;
        private static Control _control;

        public static void InitProgressBar(Control form, ToolStripProgressBar pb)
        {
            _progressBar = pb;
            _control = form;
        }

        public static void SetProgress(int progress)
        {
            // Values outside 0 to 100 are dropped.
            if(progress > -1 && progress < 101 && _progressBar != null  && _control != null)
            ControlUtils.InvokeControlAction(_control, () =>
            {
                // Maps the percentage onto Minimum..Maximum, multiplying before dividing so
                // integer math keeps precision: with 0..200, 50 gives 100.
                if (!_progressBar.IsDisposed) _progressBar.Value = _progressBar.Minimum + (_progressBar.Maximum  - _progressBar.Minimum) * progress / 100;
            });
        }

        public static void SetVisible(bool visible)
        {
            if (_progressBar != null && _control != null)
                ControlUtils.InvokeControlAction(_control, () =>
                                                {
                                                    if(!_progressBar.IsDisposed) _progressBar.Visible = visible;
                                                });
        }
    }

    public class StatusLabel
    {
        /// <summary>
        /// The label has its own control, kept apart from the progress bar's, so both classes must
        /// be initialized separately.
        /// </summary>
        private static ToolStripStatusLabel _statusLabel;

        private static Control _control;

        public static void InitStatusLabel(Control form, ToolStripStatusLabel sl)
        {
            _statusLabel = sl;
            _control = form;
        }

        public static void SetStatusText(string text)
        {
            if (_statusLabel != null && _control != null)
                ControlUtils.InvokeControlAction(_control, () => {
                    if (!_statusLabel.IsDisposed) _statusLabel.Text = text;
                });
        }

        public static void SetVisible(bool visible)
        {
            if (_statusLabel != null && _control != null)
                ControlUtils.InvokeControlAction(_control, () => {
                    if (!_statusLabel.IsDisposed) _statusLabel.Visible = visible;
                });
        }
    }
}
