/*
 * Shows a terminal's per-range zero offsets in a grid backed by ZeroOffsetsViewModel. It is set up
 * like the coefficients window, but has no refresh timer. Calculating and writing run only when at
 * least one channel is selected. Select-all and reset act directly on the view model's Channels.
 * Closing is refused while the view model reports InProgress; otherwise Exit runs and
 * BaseTerminal.FormADCOpened is cleared.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.ADCParamCalc;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.Common;
using Microsoft.Win32;

namespace Melrevio.ARM.ADCServices {
    /// <summary>
    ///     Логика взаимодействия для ZeroOffsetsWindow.xaml
    /// </summary>
    public partial class ZeroOffsetsWindow : ITerminalSupport {
        private ZeroOffsetsViewModel _viewModel;

        public Terminal Term {
            get { return _viewModel.Term.Term; }
            set {
                // Null clears the DataContext and skips column building.
                _viewModel = value == null ? null : new ZeroOffsetsViewModel(value, false);
                DataContext = _viewModel;
                if (value == null) {
                    return;
                }
                _viewModel.PropertyChanged += VmPropertyChanged;
                InitColumns();
            }
        }

        /// <summary>
        /// Unsubscribes on the first "Access" notification, so the check runs once; a positive
        /// Access shows the error and queues Close on the dispatcher.
        /// </summary>
        private void VmPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName != "Access") {
                return;
            }
            _viewModel.PropertyChanged -= VmPropertyChanged;
            if (_viewModel.Access > 0) {
                MessageBox.Show(Properties.Resources.CoeffsWindow_AccessError);
                Dispatcher.BeginInvoke(new Action(Close));
            }
        }

        /// <summary>
        /// Casts the DataContext, which after Term is set is the same object as _viewModel; the
        /// handlers use the two interchangeably.
        /// </summary>
        private ZeroOffsetsViewModel ViewModel {
            get { return (ZeroOffsetsViewModel) DataContext; }
        }

        public ZeroOffsetsWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// Six ranges, i = 0..5. With rough values each range gets a rough and a precise offset
        /// column, 60 wide, 12 columns in all. Without them each range gets one precise column, 100
        /// wide, headed by its range number only, 6 columns in all.
        /// </summary>
        private void InitColumns() {
            Title = Properties.Resources.ZeroOffsetsWindow_InitColumns_Title + Term.GetCaption();

            for (int i = 0; i < 6; i++) {
                //грубые
                if (ViewModel.WeHaveRough) {
                    ChannelsList.Columns.Add(new DataGridTextColumn
                    {
                    Binding = new Binding(string.Format("OffsetR[{0}].Offset", i)) {
                                         ValidatesOnExceptions = true,
                                         NotifyOnValidationError = true
                                     },
                    Width = 60,
                    Header = string.Format(Properties.Resources.InitColumns_Д_0__Груб_, i + 1),
                    CellStyle = GetCellStyle(i, true)

                });
                }
                //точные

                // Use OffsetP
                ChannelsList.Columns.Add(new DataGridTextColumn {
                    Binding = new Binding(string.Format("OffsetP[{0}].Offset", i)) {
                        ValidatesOnExceptions = true,
                        NotifyOnValidationError = true
                    },
                    Width = (ViewModel.WeHaveRough) ? 60 : 100,

                    Header = ((ViewModel.WeHaveRough) ? string.Format(Properties.Resources.InitColumns_Д_0__Точн_, i + 1) : String.Format(Properties.Resources.InitColumns_Диапазон__0_, i+1)),
                    CellStyle = GetCellStyle(i, false)
                });
            }
        }

        /// <summary>
        /// Not based on NameCellStyle. Only rough cells bind IsEnabled, to the single row-level
        /// IsEnabledR, so precise cells stay enabled. The red trigger path for i = 3 precise is
        /// "OffsetP[3].IsRed".
        /// </summary>
        private Style GetCellStyle(int i, bool rough) {
            var style = new Style(typeof (DataGridCell));

            if (rough) {
                style.Setters.Add(new Setter(IsEnabledProperty, new Binding("IsEnabledR")));
            }

            string bindingPath = string.Format("Offset{0}[{1}].IsRed", rough ? "R" : "P", i);
            var trigger = new DataTrigger {
                Binding = new Binding(bindingPath) {Mode = BindingMode.OneWay},
                Value = true
            };
            trigger.Setters.Add(new Setter(BackgroundProperty, FindResource("RedBrush")));
            style.Triggers.Add(trigger);

            return style;
        }

        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig) {
        }

        /// <summary>
        /// Toggles: if every channel is selected, all are cleared; otherwise all are selected. An
        /// empty Channels list makes All true, and the loop changes nothing.
        /// </summary>
        private void CheckAll(object sender, RoutedEventArgs e) {
            var selectAll = ViewModel.Channels.All(c => c.IsSelected);
            foreach (var channel in ViewModel.Channels) {
                channel.IsSelected = !selectAll;
            }
        }

        private void ResetToDefaults(object sender, RoutedEventArgs e) {
            foreach (var channel in ViewModel.Channels) {
                channel.Reset();
            }
        }

        private void UndoClick(object sender, RoutedEventArgs e) {
            ViewModel.Undo();
        }

        private void WriteClick(object sender, RoutedEventArgs e)
        {

            // Without a selected channel, nothing is written and an error message is shown
            // instead.
            if (_viewModel.Channels.Any(c => c.IsSelected)) // Any - это аналог некоторого количества or
            {
                ViewModel.Write();
            }


            else
            {
                MessageBox.Show(Properties.Resources.ZeroOffsetsWindow_CalcClick_Err);
            }
        }

        /// <summary>
        /// Same selection guard as WriteClick, here in front of Calc.
        /// </summary>
        private void CalcClick(object sender, RoutedEventArgs e) {
            // Any - это аналог некоторого количества or
            if (_viewModel.Channels.Any(c => c.IsSelected))
            {
                ViewModel.Calc();

            }


            else
            {
                MessageBox.Show(Properties.Resources.ZeroOffsetsWindow_CalcClick_Err);
            }
        }

        private void ExportClick(object sender, RoutedEventArgs e) {
            try {
                var saveFileDialog = new SaveFileDialog {
                    Filter = "txt |*.txt", FileName = Properties.Resources.ButtonOffsetsContent + Term.GetCaption()
                };
                if (saveFileDialog.ShowDialog() != true) {
                    return;
                }
                // Accepts only paths starting with a drive root such as "C:\" or a UNC "\\"
                // prefix. Any other path shows the PathLong message and exports nothing.
                if (!Regex.IsMatch(saveFileDialog.FileName, "^(?:[A-Za-z]:\\\\|\\\\\\\\)"))
                {
                    MessageBox.Show(Common.Properties.Resources.PathLong);
                    return;
                }
                ViewModel.Export(saveFileDialog.FileName);
            }
            catch (Exception exception) {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Cancelling does nothing, and import errors are reported in a message box.
        /// </summary>
        private void ImportClick(object sender, RoutedEventArgs e) {
            try {
                var openFileDialog = new OpenFileDialog {Filter = "txt |*.txt"};
                if (openFileDialog.ShowDialog() != true) {
                    return;
                }
                ViewModel.Import(openFileDialog.FileName);
            }
            catch (Exception exception) {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// While InProgress, the close is cancelled and Exit is not called, so the view model stays
        /// active.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e) {
            
            if (_viewModel.InProgress) { // обработка закрытия окна по красному крестику
                e.Cancel = true;
                return;
            }
            _viewModel.Exit();
            BaseTerminal.FormADCOpened = false;
        }
    }
}
