/*
 * Collects a user's error report and mails it. The constructor builds a BugReport from the given
 * list and the app-data path inside a progress wait, then sets it as DataContext. The checkbox and
 * text handlers keep the send button in step with what is selected. The send handler turns the
 * checkboxes into flags, packs the report fields and an attachment path, and sends them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Cfg.Properties;
using Melrevio.CzgServices.Reports;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для SendErrorView.xaml
    /// </summary>
    public partial class SendErrorView : Window
    {
        private BugReport ViewModel => (BugReport)DataContext;

        public SendErrorView(List<string> list)
        {
            InitializeComponent();
            Model.Utility.ResizeWindow(this);
            // Send stays off until the BugReport exists, so ButtonSendClick does not run before a
            // ViewModel is set.
            btnSend?.SetValue(IsEnabledProperty, false);

            string appDirectory = Model.Utility.GetAppDataPath();

            // Runs inside ProgressView.Execute, and each UI change is pushed through a Dispatcher,
            // so this work need not run on the UI thread.
            void Func()
            {
                var bugReport = new BugReport(list, appDirectory);
                Dispatcher?.Invoke(DispatcherPriority.Normal, (Action) (() => DataContext = bugReport));
                btnSend?.Dispatcher?.Invoke(DispatcherPriority.Normal, (Action)(() => btnSend.IsEnabled = true));
                // With an empty list there is no project to attach, so the project box is both
                // unchecked and disabled.
                checkBoxProject.Dispatcher?.Invoke(DispatcherPriority.Normal, (Action) (() => checkBoxProject.IsChecked = checkBoxProject.IsEnabled = list.Any()));
            }

            
            ProgressView.Execute(Cfg.Properties.Resources.Wait, Func, false, false);
        }

        

        /// <summary>
        /// Enables send if the description has non-blank text or any box is checked, and a checked
        /// project box counts only while it is enabled. With no report built yet, send stays off
        /// whatever else holds. Example: blank text, only the log box checked and a loaded report
        /// make send enabled.
        /// </summary>
        private void CheckbuttonsendEnabled()
        {
            btnSend.IsEnabled = (string.IsNullOrWhiteSpace(textBoxDesc.Text) == false || checkBoxLog.IsChecked.Value
                                || checkBoxSysInfo.IsChecked.Value || checkBoxScreenshot.IsChecked.Value
                                || checkBoxProject.IsEnabled && checkBoxProject.IsChecked.Value) && ViewModel != null;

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

        private void ButtonSendClick(object sender, RoutedEventArgs e)
        {
            // Each checked box ORs in its flag, so with none checked the flags stay None.
            var flag = BugReport.BugReportFlags.None;
            if (checkBoxLog.IsChecked.Value) flag |= BugReport.BugReportFlags.Log;
            if (checkBoxSysInfo.IsChecked.Value) flag |= BugReport.BugReportFlags.SysInfo;
            if (checkBoxScreenshot.IsChecked.Value) flag |= BugReport.BugReportFlags.Screenshot;
            if (checkBoxProject.IsChecked.Value) flag |= BugReport.BugReportFlags.Project;

            // The Path entry carries the attachment file compiled from the chosen flags.
            var dictionary = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Author", this.ViewModel.Author),
                new KeyValuePair<string, string>("Email", this.ViewModel.Email),
                new KeyValuePair<string, string>("Desc", this.ViewModel.Desc),
                new KeyValuePair<string, string>("Type", this.ViewModel.Type),
                new KeyValuePair<string, string>("Path", this.ViewModel.CompileAttachmentFile(flag))
            };
            // A success message is shown only when sending succeeds, and the window closes either
            // way.
            if (Utilites.SendServer.SendMail(dictionary)) Message.Info(Cfg.Properties.Resources.SendErrorView_ReportSentSuccessfully);
            Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TextBoxDesc_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CheckbuttonsendEnabled();
        }
    }
}
