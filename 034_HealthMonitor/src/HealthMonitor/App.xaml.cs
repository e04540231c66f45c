using System.Windows;

namespace HealthMonitor
{
    /// <summary>
    /// Start of HealthMonitor: opens the main window (the terminal list with its tray icon); the
    /// window hides on close and the tray's Exit command ends the application.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            HealthMonitorUserSettings.Load();
            base.OnStartup(e);
        }
    }
}
