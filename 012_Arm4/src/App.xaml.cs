/*
 * Sets up the process before any window exists: depending on the command line it either only
 * stores a '#'-wrapped argument and marks the app to close, or runs the full startup. The full
 * startup installs a crash handler, loads user and profile settings, reports a one-time install
 * statistic, and applies the chosen language to threads, the localization manager and WPF
 * elements. It also turns off Telerik automation, animation and touch, then loads App.xaml and the
 * theme. The constructor runs before OnStartup, which reads the shared needToClose flag to either
 * shut down or open the main window.
 */
using Arm4.Utilites;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using ToolsAndServices;
using Arm4.Model;
using Arm4.View;
using Cfg.Properties;
using Melrevio.Base;
using Melrevio.Common;
using HFTProtocols;
using HFTUIClasses;
using NLog;
using NLog.Config;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Animation;
using Telerik.Windows.Input.Touch;
using Logging = Arm4.Model.Logging;

namespace Arm4
{
  public partial class App
  {
    /// <summary>
    /// Set in the constructor and read in OnStartup, which runs later, so the storage-only mode
    /// exits without showing a window.
    /// </summary>
    static bool needToClose = false;

    public App()
    {
      var args = Environment.GetCommandLineArgs();
      // args[0] is the executable path, so exactly one user argument is needed, and it must both
      // start and end with '#'.
      if (args.Length == 2 && args[1].StartsWith("#") && args[1].EndsWith("#"))
      {
        //записать закодированный код в файлик
        Common.WritePassToHiddenStorage(args[1]);
        needToClose = true;
      }
      else
      {
        // Case-insensitive substring match, so any argument containing "-wine" sets the flag.
        if (args.Length > 0 && args.Any(x => x.ToLower().Contains("-wine")))
          Common.IsWineSystem = true;

        Common.ReadPassFromHiddenStorage();

        AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
        {
          Logging.Fatal("CurrentDomain.UnhandledException" + Environment.NewLine + e.ExceptionObject.ToString());
          SendServer.Send((Exception)e.ExceptionObject);
          // The exception is logged and sent before being rethrown.
          throw (Exception)e.ExceptionObject;
        };
        ServiceFuncManager.InitKeys();
        ConfigurationItemFactory.Default.LayoutRenderers.RegisterDefinition("Encrypt", typeof(EncryptLayoutRendererWrapper));
        Arm4UserSettings.Load();

        ProfileSettings.Load();

        ProgramSettings.AppName = "SmartMonitor";
        SendServer.LoggingErrorAction = Logging.Error;

        SendServer.IsSubmitStatistics = Arm4UserSettings.Inst.IsSubmitStatistics;
        // The install report is sent at most once; the flag is set only when sending reports
        // success, so a failed attempt is retried on a later start.
        if (Arm4UserSettings.Inst.IsSubmitStatistics && !Arm4UserSettings.Inst.IsInstallSubmit)
        {
          if (SendServer.SubmitStatisticsInstall())
            Arm4UserSettings.Inst.IsInstallSubmit = true;
        }

        var cultureInfo = CultureInfo.GetCultureInfo(Arm4UserSettings.Inst.Language);
        LocalizationManager.DefaultCulture = cultureInfo;
        Thread.CurrentThread.CurrentCulture = cultureInfo;
        Thread.CurrentThread.CurrentUICulture = cultureInfo;
        LocalizationManager.Manager = new CustomLocalizationManager();
        Logging.InfoVisible(string.Format(Cfg.Properties.Resources.ProgramStartVersion, Assembly.GetExecutingAssembly().GetName().Version), new string('-', 100));
        // Done before InitializeComponent and before any window is created, so every
        // FrameworkElement defaults to the selected language for formatting.
        FrameworkElement.LanguageProperty.OverrideMetadata(
          typeof(FrameworkElement),
          new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(cultureInfo.IetfLanguageTag)));

        AutomationManager.AutomationMode = AutomationMode.Disabled;
        AnimationManager.IsGlobalAnimationEnabled = false;
        TouchManager.IsTouchEnabled = false;

        System.Diagnostics.PresentationTraceSources.DataBindingSource.Switch.Level = System.Diagnostics.SourceLevels.Error;

        InitializeComponent();

        ThemeEkra.Activate();

        ToolsAndServices.Logging.Init(Logging.Log);
      }
    }

    protected override void OnStartup(StartupEventArgs e)
    {
      base.OnStartup(e);
      if (needToClose)
      {
        // Exit code 1 marks the storage-only run.
        Current.Shutdown(1);
        return;
      }

      // Set only after the close check, so the main window is opened only in a normal run.
      StartupUri = new Uri("View/MainWindow.xaml", UriKind.Relative);
      ThemeEkra.ActivateFonts();
    }
  }
}
