/*
 * Main window code-behind that routes user actions to the shared main view model and to persisted
 * user settings. The add button opens the connection dialog. On the TCP/IP tab it builds a
 * LineSettings for each selected terminal that is not already saved; otherwise it adds the single
 * LineSettings the dialog generates. Closing only hides the window unless exit-on-close is set. A
 * real close saves the union pattern settings and user settings before disposing the view model.
 */
namespace HealthMonitor.View;

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Main;
using Arm4.Model;
using Arm4.View;
using Cfg.IO;
using Cfg.Properties;
using Hardcodet.Wpf.TaskbarNotification;
using Modals;
using ViewModel;
using MainViewModel = Main.MainViewModel;

public partial class MainWindow
{
    /// <summary>
    /// Reads the static instance on each use, so every handler depends on MainViewModel having been
    /// constructed first.
    /// </summary>
    private static MainViewModel ViewModel => MainViewModel.Instance;

    public MainWindow()
    {
        InitializeComponent();
        // Installs the dialog manager used by every DialogService.ShowDialog call in the handlers
        // below.
        DialogService.DialogManager = new DialogManager();
        CustomGridViewStyle.Setup();
    }

    private void ButtonPlusClick(object sender, RoutedEventArgs e)
    {
        var dlg = new ConnectPanelView {Owner = this};
        DialogService.ShowDialog(dlg);
        if (!dlg.ViewModel.DialogResult) return;
        if (dlg.ViewModel.Model.TabTcpIpIsSelected)
        {
            foreach (var ipTerminalsTerminal in dlg.ViewModel.IpTerminalsFilter)
            {
                // Unselected rows are skipped. A terminal with a gateway is a duplicate only if
                // both its address and gateway address match a saved connection; without a
                // gateway, the address alone decides.
                if (!ipTerminalsTerminal.IsSelected) continue;
                //если такой терминал уже добавлен, то не добавляем его
                if (ipTerminalsTerminal.TermDesc.HasGate &&
                    HealthMonitorUserSettings.Inst.Connections.Items
                        .Any(x => x.TermConnectionData.Address.Equals(ipTerminalsTerminal.TermDesc.Address) &&
                                  x.TermConnectionData.GateIpAddress.Equals(ipTerminalsTerminal.TermDesc.GateIpAddress))
                    ||
                    !ipTerminalsTerminal.TermDesc.HasGate &&
                    HealthMonitorUserSettings.Inst.Connections.Items
                        .Any(x => x.TermConnectionData.Address.Equals(ipTerminalsTerminal.TermDesc.Address)))
                    continue;
                var item = ipTerminalsTerminal.TermDesc;
                var line = new LineSettings
                {
                    DownloadedOscillograms = new DownloadedOscillPathList(),
                    OscillSettings = new TermConnectionOscillSettings
                    {
                    },
                    TermConnectionData = new TermConnectionData
                    {
                        Address = item.Address,
                        Port = (ushort) item.Port,
                        GatePort = item.GatePort,
                        HasGate = item.HasGate,
                        GateIpAddress = item.GateIpAddress,
                        ConnectionType = item.ConnectionType,
                        ComSpeed = item.ComSpeed,
                        ModbusAddress = item.TermAddr,
                        Name = item.Name,
                    },
                };
                // Adds the new terminal to the view model's list and starts connecting it straight
                // away.
                ViewModel.Add(line).Connecting();
            }
        }
        else
        {
            var terminal = ViewModel.Add(dlg.ViewModel.GenerateNewLineSettings());
            terminal.Connecting();
        }

        // Once the dialog is accepted, the discovered terminal list and the display option are
        // saved even if nothing new was added.
        HealthMonitorUserSettings.Inst.Terminals =
            dlg.ViewModel.Model.IpTerminals.Terminals.Select(x => x.TermDesc).ToList();

        HealthMonitorUserSettings.Inst.DoNotDisplayConnectedConnections = dlg.ViewModel.DoNotDisplayConnectedTerm;
    }

    private void MainWindow_OnClosing(object sender, CancelEventArgs e)
    {
        // Cancelling the close keeps the application running behind its tray icon. The balloon tip
        // appears only on the first such hide, and then its flag is cleared.
        if (!HealthMonitorUserSettings.Inst.ExitOnClose)
        {
            e.Cancel = true;
            this.Hide();
            if (HealthMonitorUserSettings.Inst.ShowFirstCloseInfo)
            {
                MyNotifyIcon.ShowBalloonTip(Utility.AppName, Cfg.Properties.Resources.WindowHideButProgrammContinueRun,
                    BalloonIcon.Info);
                HealthMonitorUserSettings.Inst.ShowFirstCloseInfo = false;
            }
        }
    }

    private void MainWindow_OnClosed(object sender, EventArgs e)
    {
        // Runs only on a real close. It removes the tray icon, writes the pattern settings to
        // their file, saves user settings, and finally disposes the view model along with its
        // terminals.
        MyNotifyIcon.Dispose();
        Serializer.Save(HealthMonitorAutoUnionSettings.Inst.PatternSettings,
            AutoUnionSettingsViewModel.GetFileNameUnionSettings());
        BaseUserSettings.Save();
        ViewModel.Dispose();
    }

    private void ButtonSettingsClick(object sender, RoutedEventArgs e)
    {
        Logging.TraceUserMethod();
        var dlg = new SettingsView {Owner = this};
        // ShowDialog returns a nullable bool, so only an explicit true reapplies auto-run and
        // refreshes every terminal.
        if (DialogService.ShowDialog(dlg) == true)
        {
            HealthMonitorUserSettings.Inst.CheckAutoRun();
            ViewModel.UpdateTerminalsAll();
            Logging.TraceUserMethod("ok");
        }
    }

    private void ButtonManualUnionSettingsClick(object sender, RoutedEventArgs e)
    {
        var dlg = new UnionOscills.ManualUnionSettingsView(MainViewModel.Instance.ManualUnionComtradeOscillsSettings)
        {
            Owner = this
        };
        DialogService.ShowDialog(dlg);
        // The shared settings object is replaced only when the dialog reports DlgResult as true.
        if (dlg.ViewModel.DlgResult) 
            MainViewModel.Instance.ManualUnionComtradeOscillsSettings = dlg.ViewModel;
    }
}
