/*
 * Code-behind for the transmitter settings view. It keeps its own IntRangeViewModel for the
 * transfer duration box, with default and bounds taken from TransferDurationLimit, and enables
 * multi-edit and clipboard support on the signals grid. The set button passes the value to the
 * page view model only when it is valid and shows the error otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using Arm4.View;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.UPASK;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для UpaskTransmitterSettingsView.xaml
    /// </summary>
    public partial class UpaskTransmitterSettingsView : UserControl
    {
        readonly IntRangeViewModel _transferDurationViewModel;

        private UpaskTransmitterSettingsViewModel ViewModel
        {
            // The cast throws InvalidCastException when DataContext holds another type and gives
            // null when DataContext is unset.
            get { return (UpaskTransmitterSettingsViewModel)DataContext; }
        }

        public UpaskTransmitterSettingsView()
        {
            InitializeComponent();

            _transferDurationViewModel = new IntRangeViewModel(
                UpaskStaticData.TransferDurationLimit.DefaultValue,
                (int)UpaskStaticData.TransferDurationLimit.Min,
                (int)UpaskStaticData.TransferDurationLimit.Max
            );

            // Setting this DataContext directly binds the text box to the local range model
            // instead of the page view model it would inherit.
            TransferDurationTextBox.DataContext = _transferDurationViewModel;

            MultipleEdit.Attach(SignalsList);
            ClipboardRadGridViewSettings.Attach(SignalsList);
        }

        private void SetTransferDuration_OnClick(object sender, RoutedEventArgs e)
        {
            if (!_transferDurationViewModel.IsValid)
            {
                Message.Error(_transferDurationViewModel.Error);
            }
            else
            {
                this.ViewModel.SetTransferDuration(_transferDurationViewModel.ValueToUshort);
            }
        }
    }
}
