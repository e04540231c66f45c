/*
 * Code-behind for the terminal state panel, bound to a ListTerminal. It restores and saves layout
 * settings, the name column width and the label font size, through HealthMonitorUserSettings. On
 * each layout pass it fits the row height to the number of visible terminals. Its click handlers
 * start an external monitor process for one terminal or call ResetOscillDateTime on every health
 * terminal in the list.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Arm4.Model;
using Arm4.View;
using Cfg.Modbus;
using Cfg.Properties;
using Telerik.Windows.Controls;

namespace HealthMonitor.View
{
    /// <summary>
    /// Логика взаимодействия для TerminalStatesView.xaml
    /// </summary>
    public partial class TerminalStatesView : UserControl
    {
        private const int MinRowHeight = 70;
        private const int MaxRowHeight = 200;
        private const int MaxNameColumnWidth = 470;

        private ListTerminal ViewModel => (ListTerminal) DataContext;

        public TerminalStatesView()
        {
            InitializeComponent();
            NameColumnDefinition.Width = new GridLength(HealthMonitorUserSettings.Inst.StateNameColumnWidth, GridUnitType.Pixel);
            Resources["StateLabelFontSize"] = HealthMonitorUserSettings.Inst.StateLabelFontSize;
            FontSizeSlider.Value = HealthMonitorUserSettings.Inst.StateLabelFontSize;
        }

        private void MainScrollViewer_OnLayoutUpdated(object sender, EventArgs e)
        {
            if (ViewModel?.Terminals?.Any() == true)
            {
                // Three pixels are taken off the viewer height before it is split into rows.
                var viewportHeight = StateLedScrollViewer.ActualHeight - 3;
                var activeRow = ViewModel.Terminals.Count(t => t.State.VisibleInPanel);
                // Height per visible row is clamped to 70..200: 900 pixels for 6 rows gives 150,
                // and for 20 rows the 45 becomes 70. With no visible rows the division yields
                // infinity, so the result is 200.
                var rowHeight = Math.Min(MaxRowHeight, Math.Max(MinRowHeight, viewportHeight / activeRow));
                Resources["RowHeight"] = rowHeight;
            }
        }

        private void RadSlider_OnDragDelta(object sender, RadDragDeltaEventArgs e)
        {
            // Updates the shared font-size resource while dragging and saves it as the setting the
            // constructor restores.
            Resources["StateLabelFontSize"] = e.Value;
            HealthMonitorUserSettings.Inst.StateLabelFontSize = e.Value;
        }

        private void StateGrid_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The name column may grow to the larger of 470 and the grid width minus 470: a width
            // of 1200 gives 730, and 800 gives 470.
            NameColumnDefinition.MaxWidth = Math.Max(MaxNameColumnWidth, StateGrid.ActualWidth - MaxNameColumnWidth);
        }

        private void OpenSmartMonitor_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var dataTerminal = (DataTerminal)((Image)sender).DataContext;

            // Terminals without a connection do nothing.
            if (dataTerminal.Terminal?.IConnection == null) return;

            ProgressView.Execute(Cfg.Properties.Resources.Wait, () =>
            {
                // When Process.Start returns null the wait is skipped. Otherwise the action waits
                // until the new process is idle for input, then five more seconds.
                var process = Process.Start(EcmcspParam.CreateParam(dataTerminal.Terminal.Connection.Description));
                if (process != null)
                {
                    process.WaitForInputIdle();
                    Thread.Sleep(5 * 1000);
                }
            });
        }

        private void ForceStartingAutoDownloadOscill_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var terminalList = (HealthListTerminal)((Image)sender).DataContext;

            // Only HealthDataTerminal entries are reset; other terminal types in the list are
            // skipped.
            foreach (var dataTerminal in terminalList.Terminals.OfType<HealthDataTerminal>())
            {
                dataTerminal.ResetOscillDateTime();
            }
        }

        private void NameScrollViewer_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Saves the width read from StateLedScrollViewer as the name column setting that the
            // constructor restores.
            HealthMonitorUserSettings.Inst.StateNameColumnWidth = StateLedScrollViewer.ActualWidth;
        }
    }
}
