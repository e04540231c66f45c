/*
 * Code-behind for the digital transmitter settings page, plus a grid column with a button that
 * edits a row's input link. The view keeps its own range view model for the transfer duration,
 * bound to that text box apart from the page DataContext. The Set button validates that value and
 * passes it on as a ushort. The column's button opens a modal dialog and, on confirmation, copies
 * the chosen block, bit and IMOS onto the row's signal.
 */
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Arm4.Model;
using Arm4.ViewModel;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Syrotec.AltFXtension;

namespace Arm4.View
{
    /// <summary>
    /// Вью параметров настроек цифровых сигналов
    /// </summary>
    public partial class UpaskDigitalTransmitterSettingsView : UserControl
    {
        #region Поля

        /// <summary>
        /// Holds the typed transfer duration, starting at the default and limited to the Min and
        /// Max of TransferDurationLimit.
        /// </summary>
        readonly IntRangeViewModel _transferDurationViewModel;

        #endregion

        #region Properties

        UpaskDigitalTransmitterSettingsViewModel ViewModel => (UpaskDigitalTransmitterSettingsViewModel)DataContext;

        #endregion

        #region Конструктор/Деструктор

        public UpaskDigitalTransmitterSettingsView()
        {
            InitializeComponent();
            _transferDurationViewModel = new IntRangeViewModel(
                UpaskStaticData.TransferDurationLimit.DefaultValue,
                (int)UpaskStaticData.TransferDurationLimit.Min,
                (int)UpaskStaticData.TransferDurationLimit.Max);
            // Only this text box gets the local view model; the rest of the view keeps the page
            // DataContext.
            TransferDurationTextBox.DataContext = _transferDurationViewModel;
            MultipleEdit.Attach(SignalsList);
            ClipboardRadGridViewSettings.Attach(SignalsList);
        }

        #endregion

        #region Методы

        #region Обработчики событий

        private void SetTransferDuration_OnClick(object sender, RoutedEventArgs e)
        {
            // An invalid entry only shows the error, and the page view model is left unchanged.
            if (!_transferDurationViewModel.IsValid)
            {
                Message.Error(_transferDurationViewModel.Error);
                return;
            }

            ViewModel.SetTransferDuration(_transferDurationViewModel.ValueToUshort);
        }

        #endregion

        #endregion
    }

    #region Ячейка DataGrid с кнопкой перехода на окно выбора связи с ИО/ИМОС

    public class InputDigitalLinkButtonColumn : Telerik.Windows.Controls.GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem) =>
            new RadButton {Content = "..."}.With(x => x.Click += Btn_Click);

        static void Btn_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            var item = btn.DataContext as UpaskDigitalTransmitterSignalItem;
            // A null item makes this lifted comparison false, so no dialog opens. Rows numbered
            // above the limit also do nothing; with a limit of 8, row 9 is ignored.
            if (item?.Number <= MainViewModel.T200Static.Config.UpaskDigitalSettings.DigitalProcessParams.MaxEnabledSignalsCount)
            {
                var vm = new UpaskBlockInputLinkViewModel(MainViewModel.T200Static.Config, item.Signal);
                var wnd = new UpaskBlockInputLinkDialog { Owner = Application.Current?.MainWindow, DataContext = vm };
                // Only an explicit true applies the choice; cancel or close leaves the signal as
                // it was.
                if (DialogService.ShowDialog(wnd) == true)
                {
                    item.Signal.LinkedBlock = vm.Block;
                    item.Signal.BlockBitIndex = vm.BlockBit;
                    item.Signal.LinkedImos = vm.Imos;
                    item.UpdateBlockOrImosLink();
                    item.Signal.Owner.SetRegistrationLinkSignal();
                }
            }
        }
    }

    #endregion
}
