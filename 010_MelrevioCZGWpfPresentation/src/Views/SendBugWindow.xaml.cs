/*
 * A dialog for sending a bug report. It builds the BugReport on a background task so that the
 * window opens at once. The Send button stays disabled until that task has set the DataContext and
 * re-enabled Send. After that, each checkbox click recalculates whether Send may be enabled. Send
 * turns the checked boxes into BugReport flags, and closing the window in any way cleans up the
 * report if one was built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Melrevio.Common;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для SendBugWindow.xaml
    /// </summary>
    public partial class SendBugWindow : Window
    {
        private BugReport _bugReport;

        public SendBugWindow(string projectFileName)
        {
            InitializeComponent();
            buttonSend.IsEnabled = false;
            // The UI culture is captured here and set on the worker thread, so anything the
            // BugReport builds there uses the same language as the window.
            var cultureInfo = Thread.CurrentThread.CurrentUICulture;
            (new Task(() =>
                {
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    // Working data lives in a fixed subfolder of the user's roaming
                    // ApplicationData folder.
                    string appData =
                        Path.Combine(
                            System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                            "SYBENOR", "Melrevio.CZGGenerator");
                    _bugReport = new BugReport(new List<string> {projectFileName}, appData);
                    _bugReport.CommonPath = Common.Common.GetCommonPath();
                    // WPF elements can be touched only on their dispatcher thread, so the
                    // DataContext and the button state are set through synchronous Invoke calls
                    // from the worker.
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                        {
                            DataContext = _bugReport;
                        }));
                    (buttonSend).Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                        {
                            (buttonSend).IsEnabled = true;
                        }));
                })).Start();
            // Runs on the UI thread, usually before the task finishes. The project option is
            // available and pre-checked only when a project file name was given. projectFileName
            // must not be null, because Equals is called on it.
            checkBoxProject.IsChecked = (checkBoxProject.IsEnabled = !projectFileName.Equals(string.Empty));
        }

        /// <summary>
        /// Send needs at least one checked attachment, and the project box counts only while
        /// enabled. It also needs the finished report, so clicks made before the background task
        /// ends keep Send disabled.
        /// </summary>
        private void CheckbuttonsendEnabled()
        {
            (buttonSend).IsEnabled = (((checkBoxLog.IsChecked.Value) ||
                                       (checkBoxSysInfo.IsChecked.Value) ||
                                       (checkBoxScreenshot.IsChecked.Value) ||
                                       ((checkBoxProject.IsEnabled) &&
                                        (checkBoxProject.IsChecked.Value))) && (_bugReport != null));
        }

        private void ButtonSendClick(object sender, RoutedEventArgs e)
        {
            // Flags start at zero and collect one bit for each checked box, for example Log plus
            // Screenshot gives AttachLog | AttachScreenShot.
            BugReport.BugReportFlags bugReportFlags = 0;
            if (checkBoxLog.IsChecked.Value) bugReportFlags |= BugReport.BugReportFlags.AttachLog;
            if (checkBoxSysInfo.IsChecked.Value) bugReportFlags |= BugReport.BugReportFlags.AttachSystemInfo;
            if (checkBoxScreenshot.IsChecked.Value) bugReportFlags |= BugReport.BugReportFlags.AttachScreenShot;
            if (checkBoxProject.IsChecked.Value) bugReportFlags |= BugReport.BugReportFlags.AttachProjectFile;
            _bugReport.Send(bugReportFlags);
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // _bugReport is null if the window closes before the background task has built it, so
            // cleanup is skipped then.
            if (_bugReport != null)
            {
                _bugReport.Cleanup();
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void checkBoxSysInfo_Click(object sender, RoutedEventArgs e)
        {
            CheckbuttonsendEnabled();
        }

        private void checkBoxScreenshot_Click(object sender, RoutedEventArgs e)
        {
            CheckbuttonsendEnabled();
        }

        private void checkBoxProject_Click(object sender, RoutedEventArgs e)
        {
            CheckbuttonsendEnabled();
        }

        private void checkBoxLog_Click(object sender, RoutedEventArgs e)
        {
            CheckbuttonsendEnabled();
        }


    }
}
