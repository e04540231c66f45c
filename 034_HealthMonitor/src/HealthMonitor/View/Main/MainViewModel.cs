/*
 * Main view model that loads saved terminal connections into a terminal list, starts connecting
 * them, and keeps the saved connection list in step with later changes to that list. It exposes
 * commands to show the main window, shut down the application and open the manual and automatic
 * union dialogs. Each of those dialogs opens only when no open window already has its view model
 * as data context. The constructor publishes itself through the static Instance property that the
 * main window reads, so it has to run before those handlers.
 */
namespace HealthMonitor.View.Main
{
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;
    using ViewModel;

    /// <summary>
    /// Главная модель вида.
    /// </summary>
    internal class MainViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        #region Static methods

        #region Fields

        private ICommand _showWindowCommand;
        private ICommand _exitApplicationCommand;

        #endregion //Fields

        #region Static properties

        /// <summary>
        /// Holds the most recently constructed instance and stays null until the constructor runs.
        /// </summary>
        public static MainViewModel Instance { get; private set; }

        #endregion

        #region Static methods

        /// <summary>
        /// В режиме дизайнера?
        /// </summary>
        public static bool InDesignMode()
        {
            // True when the current application object is not an App, as under a designer host,
            // and also when Application.Current is null.
            return !(Application.Current is App);
        }

        #endregion //Static methods

        #endregion

        #region Properties

        /// <summary>
        /// Получить название приложения.
        /// </summary>
        public static string Title
        {
            get
            {
                return $"Health Monitor {Assembly.GetExecutingAssembly().GetName().Version}";
            }
        }

        /// <summary>
        /// Команда отображения главного окна.
        /// </summary>
        public ICommand ShowWindowCommand =>
            _showWindowCommand ?? (_showWindowCommand = new Telerik.Windows.Controls.DelegateCommand(o =>
            {
                var window = Application.Current.MainWindow;
                window?.Show();
            }));

        /// <summary>
        /// Команда выхода из приложения. 
        /// </summary>
        public ICommand ExitApplicationCommand =>
            _exitApplicationCommand ?? (_exitApplicationCommand = new Telerik.Windows.Controls.DelegateCommand(o =>
            {
                // вырубаем всю лавочку
                Application.Current.Shutdown();
            }));

        /// <summary>
        /// Отобразить окно ручного объединения.
        /// </summary>
        public ICommand ShowManualUnionCommand => new Telerik.Windows.Controls.DelegateCommand(o =>
        {
            // Guards against a second copy: if any open window's data context is a manual-union
            // view model, the command does nothing.
            if (!Application.Current.Windows.OfType<Window>().Any(x => x.DataContext 
                    is ViewModel.ManualUnionComtradeOscillsViewModel))
            {
                var dlg = new UnionOscills.ManualUnionSettingsView(ManualUnionComtradeOscillsSettings);
                Arm4.View.DialogService.ShowDialog(dlg);
                // The stored settings are replaced only when the dialog reports DlgResult as true.
                if (dlg.ViewModel.DlgResult)
                    ManualUnionComtradeOscillsSettings = dlg.ViewModel;
            }
        });
        /// <summary>
        /// Отобразить окно настроек автообъединения осциллограмм.
        /// </summary>
        public ICommand ShowAutoUnionOscillSettingsCommand => new Telerik.Windows.Controls.DelegateCommand(o =>
        {
            //if opened the window don't need show again
            if (!Application.Current.Windows.OfType<Window>().Any(x => x.DataContext is AutoUnionSettingsViewModel))
            {
                var dlg = new AutoUnionOscills.AutoUnionOscillSettingsView(HealthMonitorAutoUnionSettings.Inst.PatternSettings);
                // Value is read from the nullable dialog result. The patterns are rebuilt and
                // stored in the shared auto-union settings only on true.
                if (Arm4.View.DialogService.ShowDialog(dlg).Value)
                    HealthMonitorAutoUnionSettings.Inst.PatternSettings = dlg.ViewModel.UpdatePatterns();
            }
        });

        private bool _runAutoUnion;
        public bool RunAutoUnion
        {
            get => _runAutoUnion;
            set
            {
                // Returns early when the value is unchanged, so no notification fires. The user
                // setting is written only when it differs, and then the UI is notified.
                if (_runAutoUnion == value) return;
                _runAutoUnion = value;
                if (HealthMonitorUserSettings.Inst.AutoUnionOscillEnable != value)
                    HealthMonitorUserSettings.Inst.AutoUnionOscillEnable = value;
                OnPropertyChanged(nameof(RunAutoUnion));
            }
        }

        /// <summary>
        /// Модель списка терминалов.
        /// </summary>
        public HealthListTerminal ListTerminal { get; set; } = new HealthListTerminal();

        /// <summary>
        /// A single settings object passed to every manual-union dialog, so each dialog opens with
        /// the last accepted state.
        /// </summary>
        public ManualUnionComtradeOscillsViewModel ManualUnionComtradeOscillsSettings = new ManualUnionComtradeOscillsViewModel();

        #endregion

        #region Contructors

        /// <summary>
        /// Создание главной модели вида.
        /// </summary>
        public MainViewModel()
        {
            // Sets the backing field directly, so the setter's write-back and change notification
            // are skipped at start-up.
            _runAutoUnion = HealthMonitorUserSettings.Inst.AutoUnionOscillEnable;

            Instance = this;

            if (InDesignMode())
            {
                // Design mode shows one default terminal entry instead of reading saved
                // connections.
                ListTerminal.Add(new LineSettings());
            }
            else
            {
                foreach (var item in HealthMonitorUserSettings.Inst.Connections.Items)
                {
                    ListTerminal.Add(item);
                }

                // Called once, after every saved connection has been added.
                ListTerminal.FirstConnectAllTerminal();
            }

            //save terminal to settings if added or deleted
            ListTerminal.Terminals.CollectionChanged += (sender, args) =>
            {
                // Each add or remove rewrites the saved connections from the terminals' current
                // LineSettings. The handler is attached after the initial load, so that load does
                // not trigger it.
                HealthMonitorUserSettings.Inst.Connections.UpdateItems(ListTerminal.Terminals
                    .Select(t => t.LineSettings).ToList());
            };
        }

        /// <summary>
        /// Calls Update on each terminal. The main window does this after the settings dialog is
        /// accepted.
        /// </summary>
        public void UpdateTerminalsAll()
        {
            foreach (var proxyTerminal in ListTerminal.Terminals)
            {
                proxyTerminal.Update();
            }
        }

        public DataTerminal Add(LineSettings lineSettings)
        {
           return ListTerminal.Add(lineSettings);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Disposes the terminal list after the base cleanup.
            ListTerminal.Dispose();
        }
        #endregion
    }
}
