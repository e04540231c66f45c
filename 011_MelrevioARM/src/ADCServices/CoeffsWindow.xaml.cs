/*
 * Shows a terminal's per-range coefficients in an editable grid and keeps them refreshed while the
 * window is open. Setting Term builds a CoeffsViewModel, makes it the DataContext, listens for its
 * Access change and builds the grid columns. Building the columns also starts a one-shot timer.
 * Each tick calls OnUpdateTimer and re-arms the timer, until the terminal's socket disappears or
 * the window closes. Button handlers forward to the view model, and closing disposes the timer,
 * calls Exit and clears BaseTerminal.FormADCOpened.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.ADCParamCalc;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Microsoft.Win32;
using NLog;

namespace Melrevio.ARM.ADCServices {
    /// <summary>
    ///     Interaction logic for CoeffsWindow.xaml
    /// </summary>
    public partial class CoeffsWindow : ITerminalSupport {
        /// <summary>
        /// Used only by OnTimer, to log a failed timer re-arm at Info level.
        /// </summary>
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");
        /// <summary>
        /// Null until Term is set with a non-null value, so the Term getter, InitColumns, OnTimer
        /// and every handler need Term assigned first.
        /// </summary>
        private CoeffsViewModel _viewModel;
        /// <summary>
        /// One-shot timer: created with period -1, so it fires once per Change call rather than
        /// periodically.
        /// </summary>
        private Timer _timer;

        /// <summary>
        ///     Задание терминала
        /// </summary>
        public Terminal Term {
            get { return _viewModel.Term.Term; }
            set {
                _viewModel = value == null ? null : new CoeffsViewModel(value, false);
                DataContext = _viewModel;
                // A null terminal leaves the DataContext empty, with no handler, columns or timer.
                if (value == null) {
                    return;
                }

                _viewModel.PropertyChanged += VmPropertyChanged;
                InitColumns();
            }
        }

        /// <summary>
        /// Reacts only to the first "Access" notification, because it unsubscribes before checking.
        /// Any positive Access shows the error and closes, and zero or negative keeps the window
        /// open.
        /// </summary>
        private void VmPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName != "Access") {
                return;
            }
            // проверяем доступ, если не == 0, то закрываемся
            _viewModel.PropertyChanged -= VmPropertyChanged;
            if (_viewModel.Access > 0) {
                MessageBox.Show(Properties.Resources.CoeffsWindow_AccessError);
                // Close is queued on the window's dispatcher rather than called inside the
                // property-change notification.
                Dispatcher.BeginInvoke(new Action(Close));
            }
        }

        /// <summary>
        /// Adds columns for six ranges, i = 0..5, with headers numbered 1..6. With rough values
        /// each range gets four columns (rough value, rough fix, precise value, precise fix), 24 in
        /// all; otherwise it gets two, 12 in all. A second call appends another set and starts
        /// another timer.
        /// </summary>
        public void InitColumns() {
            Title = Properties.Resources.CoeffsWindow_InitColumns_Title + Term.GetCaption();

            // One centring style is shared by every check-box column.
            var chckStyle = new Style(typeof (System.Windows.Controls.CheckBox));
            chckStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center));

            for (int i = 0; i < 6; i++) {
                Style pointsStyle = GetCellStyle(i, false);

                if (_viewModel.WeHaveRough) {
                    Style roughPointsStyle = GetCellStyle(i, true);

                    ChannelsList.Columns.Add(new DataGridTextColumn
                    {
                        Binding = new Binding(string.Format("DiapasonsR[{0}].Coeff", i)) {
                            ValidatesOnExceptions = true,
                            NotifyOnValidationError = true
                        },
                        Width = 60,
                        Header = String.Format(Properties.Resources.InitColumns_Д_0__Груб_, i + 1),
                        CellStyle = roughPointsStyle
                    });

                    // PropertyChanged pushes each tick to the view model at once instead of
                    // waiting for the cell edit to commit.
                    ChannelsList.Columns.Add(new System.Windows.Controls.DataGridCheckBoxColumn
                    {
                        Binding = new Binding(string.Format("DiapasonsR[{0}].Fix", i)) {
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                        },
                        Width = 25,
                        Header = "",
                        CellStyle = roughPointsStyle,
                        ElementStyle = chckStyle
                    });
                }
                
                // Setter exceptions show up as cell validation errors, and the precise value is
                // written only when the cell loses focus.
                ChannelsList.Columns.Add(new DataGridTextColumn
                {
                    Binding = new Binding(string.Format("DiapasonsP[{0}].Coeff", i)) {
                        ValidatesOnExceptions = true,
                        NotifyOnValidationError = true,
                        UpdateSourceTrigger = UpdateSourceTrigger.LostFocus
                    },
                    Width = 60,
                    Header = String.Format(Properties.Resources.InitColumns_Д_0__Точн_, i + 1),
                    CellStyle = pointsStyle
                });

                ChannelsList.Columns.Add(new System.Windows.Controls.DataGridCheckBoxColumn() {
                    Binding =
                        new Binding(string.Format("DiapasonsP[{0}].Fix", i)) {
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                        },
                    Width = 25,
                    Header = "",
                    ElementStyle = chckStyle,
                    CellStyle = pointsStyle
                });
            }
            // По таймеру будем получать коэффициенты
            _timer = new Timer(OnTimer, null, 1000, -1);
        }

        /// <summary>
        /// Builds a DataGridCell style on top of the NameCellStyle resource. IsEnabled is bound to
        /// the range's Enabled flag, and two triggers colour the background. For example, i = 2
        /// with rough gives paths under "DiapasonsR[2].", such as "DiapasonsR[2].IsRed".
        /// </summary>
        private Style GetCellStyle(int i, bool rough) {
            // Задание стиля ячейки
            var style = new Style(typeof (DataGridCell)) {
                BasedOn = (Style) FindResource("NameCellStyle")
            };

            // Префикс для биндингов
            // Он будет DiapasonsR[i]. или DiapasonsP[i].
            string bindingPrefix = string.Format("Diapasons{0}[{1}].", rough ? "R" : "P", i);

            // Свойство параметра
            style.Setters.Add(new Setter(IsEnabledProperty, new Binding(bindingPrefix + "Enabled")));

            // OneWay, because the cell only reads the flag.
            var trigger = new DataTrigger
                              {
                                  Binding = new Binding(bindingPrefix + "IsRed") { Mode = BindingMode.OneWay },
                                  Value = true
                              };

            trigger.Setters.Add(new Setter(BackgroundProperty, FindResource("RedBrush")));
            style.Triggers.Add(trigger);

            // When IsRed and IsGreen are both true, this later trigger wins, since WPF applies the
            // last matching trigger for the same property.
            trigger = new DataTrigger
                              {
                                  Binding = new Binding(bindingPrefix + "IsGreen") { Mode = BindingMode.OneWay },
                                  Value = true
                              };

            trigger.Setters.Add(new Setter(BackgroundProperty, FindResource("GreenBrush")));
            style.Triggers.Add(trigger);
            return style;
        }

        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig) {
        }

        /// <summary>
        /// Runs on a thread-pool thread. Re-arming only after OnUpdateTimer returns measures the
        /// one-second gap from the end of each update, so ticks never overlap.
        /// </summary>
        private void OnTimer(object state) {
            _viewModel.OnUpdateTimer();
            try {
                _timer.Change(1000, -1);
            }
            catch (Exception ex) {
                _log.Info(ex.Message);
            }
            if (Term.TcpConnection.tcpClient.Client == null) {
                // Disposing the timer and closing are marshalled to the UI thread, since the
                // window can only be closed from its own dispatcher.
                Dispatcher.BeginInvoke((Action) (() => {
                    if (_timer != null)
                        _timer.Dispose();
                    Close();
                }));
            }
        }

        public CoeffsWindow() {
            InitializeComponent();
        }

        private void CalcClick(object sender, RoutedEventArgs e) {
            _viewModel.StartCalibration();
        }

        private void WriteClick(object sender, RoutedEventArgs e) {
            _viewModel.Write();
        }

        private void UndoClick(object sender, RoutedEventArgs e) {
            _viewModel.Undo();
        }

        /// <summary>
        /// Cancelling the dialog exports nothing, and any exception from the dialog or Export is
        /// shown in a message box.
        /// </summary>
        private void ExportClick(object sender, RoutedEventArgs e) {
            try {
                var saveFileDialog = new SaveFileDialog() {
                    Filter = "txt |*.txt",
                    FileName = Properties.Resources.CoeffsWindow_ExportClick_Коэффициенты_АЦП_v7_ + Term.GetCaption()
                };
                if (saveFileDialog.ShowDialog() != true) {
                    return;
                }
                _viewModel.Export(saveFileDialog.FileName);
            }
            catch (Exception exception) {
                MessageBox.Show(exception.Message);
            }
        }

        private void ImportClick(object sender, RoutedEventArgs e) {
            var openFileDialog = new OpenFileDialog() {Filter = "txt |*.txt"};
            if (openFileDialog.ShowDialog() != true) {
                return;
            }
            string fileName = openFileDialog.FileName;
            _viewModel.Import(fileName);
        }

        private void ResetToDefaults(object sender, RoutedEventArgs e) {
            _viewModel.ResetToDefaults();
        }

        /// <summary>
        /// Disposing the timer stops further ticks. A tick already running may still call Change
        /// and hit the logged exception.
        /// </summary>
        private void Window_Closing(object sender, EventArgs e) {
            if (_timer != null)
                _timer.Dispose();
            _viewModel.Exit();
            BaseTerminal.FormADCOpened = false; 
        }

        private void CheckAll(object sender, RoutedEventArgs e) {
            _viewModel.CheckAll();
        }
    }
}
