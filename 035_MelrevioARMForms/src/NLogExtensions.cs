/*
 * Extends NLog with two layout renderers and a target. appFolder writes the folder from
 * Common.ApplicationData(false), and archiveDateTime writes the local time as
 * year_month_day_hour_minute_second. OutputWindow shows each rendered event as a line in a
 * ListBox.
 */
using System;
using System.Linq;
using System.Text;
using NLog.LayoutRenderers;
using NLog;
using NLog.Config;
using NLog.Targets;
using System.Windows.Forms;
using Melrevio.Common;

namespace Melrevio.ARMForms
{
    /// <summary>
    /// Директория установки программы
    /// </summary>
    [LayoutRenderer("appFolder")]
    public sealed class AppFolderLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            string appDir = Common.Common.ApplicationData(false);
            builder.Append(appDir);
        }
    }

    /// <summary>
    /// Текущая дата-время YYYY_MM_DD_HH_mm_ss
    /// </summary>
    [LayoutRenderer("archiveDateTime")]
    public sealed class ArchiveDateTimeLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            string archiveTime = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            builder.Append(archiveTime);
        }
    }

    /// <summary>
    /// Отображение лога в окне формы
    /// </summary>
    [Target("OutputWindow")]
    public class OutputWindowTarget : TargetWithLayout
    {
        private readonly ListBox _outputForm;
        private const int EventLogMessageMaxCount = 1000;

        public OutputWindowTarget(ListBox outputForm)
        {
            _outputForm = outputForm;
        }
        
        protected override void Write(LogEventInfo logEvent)
        {
            // NLog may write from any thread, but the ListBox may only be touched on its UI
            // thread; BeginInvoke queues the update there without blocking the logging thread.
            if (_outputForm.InvokeRequired)
            {
                _outputForm.BeginInvoke(new Action(() => Append(logEvent)));
            }
            else
            {
                Append(logEvent);
            }
        }

        private void Append(LogEventInfo logEvent)
        {
            string log = Layout.Render(logEvent);
            // Trailing carriage returns and line feeds from the layout are removed so each event
            // fills one list line.
            string line = log.TrimEnd(Environment.NewLine.ToCharArray());

            _outputForm.Items.Add(line);
            // Selecting the last item scrolls the list to the newest message.
            _outputForm.SelectedItem = _outputForm.Items[_outputForm.Items.Count - 1];

            // Oldest lines are removed from the top until at most 1000 remain.
            while (_outputForm.Items.Count > EventLogMessageMaxCount)
                _outputForm.Items.RemoveAt(0);
        }
    }
}
