/*
 * Code-behind for a control bound to an OscStatisticViewModel that opens two kinds of child
 * windows on a left click: the oscillogram log and the list of downloaded oscillograms. Each
 * window is kept in a field, so a repeat click restores and focuses it instead of opening a second
 * one. Its Closed handler clears the field and removes it from the view model's OpenWindows, which
 * the view model uses to close them all. A third click forwards to the owning terminal's
 * ResetOscillDateTime.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace HealthMonitor.View
{
    /// <summary>
    /// Логика взаимодействия для OscStatisticControl.xaml
    /// </summary>
    public partial class OscStatisticControl : UserControl
    {
        public OscStatisticControl()
        {
            InitializeComponent();
        }

        private OscLoggingView _oscLoggingView;

        private void ShowLog_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_oscLoggingView != null)
            {
                // A minimized window is restored first so that activation brings it into view.
                if (_oscLoggingView.WindowState == WindowState.Minimized)
                    _oscLoggingView.WindowState = WindowState.Normal;
                _oscLoggingView.Activate();
                _oscLoggingView.Focus();
                return;
            }

            // The clicked TextBlock's DataContext must be the OscStatisticViewModel, or the cast
            // throws.
            var oscStatistic = (OscStatisticViewModel)((TextBlock)sender).DataContext;
            var oscLogging = oscStatistic.Owner.OscLogging;

            // The log window is bound to the owner's OscLogging rather than to this view model,
            // and its size comes from saved user settings.
            _oscLoggingView = new OscLoggingView(oscStatistic.Owner.ConnectionName)
            {
                DataContext = oscLogging,
                Owner = Application.Current?.MainWindow,
                Width = HealthMonitorUserSettings.Inst.OscLoggingWindowSettings.Width,
                Height = HealthMonitorUserSettings.Inst.OscLoggingWindowSettings.Height
            };
            _oscLoggingView.Closed += (s, args) =>
            {
                oscStatistic.OpenWindows.Remove(_oscLoggingView);
                // Clearing the field lets the next click build a fresh window.
                _oscLoggingView = null;
            };

            oscStatistic.OpenWindows.Add(_oscLoggingView);
            _oscLoggingView.Show();
        }

        private DownloadedOscListView _downloadedOscListView;

        private void DownloadAllShow_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Queued at ContextIdle, so the window is created only after the current mouse event
            // and pending higher-priority work have been handled.
            Dispatcher.BeginInvoke(new Action(() =>
            {
            if (_downloadedOscListView != null)
                {
                    if (_downloadedOscListView.WindowState == WindowState.Minimized)
                        _downloadedOscListView.WindowState = WindowState.Normal;
                    _downloadedOscListView.Activate();
                    _downloadedOscListView.Focus();
                    return;
                }

                var oscStatistic = (OscStatisticViewModel) ((TextBlock) sender).DataContext;
                // Nothing opens while no downloaded oscillograms are listed.
                if (!oscStatistic.HasDownloadAll) return;
                // Unlike the log window, this one is bound to the view model itself.
                _downloadedOscListView = new DownloadedOscListView(oscStatistic.Owner.ConnectionName)
                {
                    DataContext = oscStatistic,
                    Owner = Application.Current?.MainWindow,
                    Width = HealthMonitorUserSettings.Inst.DownloadedOscListWindowSettings.Width,
                    Height = HealthMonitorUserSettings.Inst.DownloadedOscListWindowSettings.Height
                };
                _downloadedOscListView.Closed += (o, args) =>
                {
                    oscStatistic.OpenWindows.Remove(_downloadedOscListView);
                    _downloadedOscListView = null;
                };

                oscStatistic.OpenWindows.Add(_downloadedOscListView);
                _downloadedOscListView.Show();
            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        private void ForceStartAutoDownloadOscill_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var oscStatistic = (OscStatisticViewModel)((TextBlock)sender).DataContext;

            // The reset belongs to the owning terminal, not to this view model.
            oscStatistic.Owner.ResetOscillDateTime();
        }
    }
}
