/*
 * Asks how many data entries to add to an incoming GOOSE packet and accepts the number only within
 * a limit. When the configuration has a GOOSE size section, the limit is the smaller of the
 * caller's maximum and how many entries of the chosen data type still fit in the APDU. Otherwise
 * it is the caller's maximum alone. The label showing the limit is filled in the constructor and
 * refreshed on each data type change.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.ViewModels;
using Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Interaction logic for InGooseDataEntryAdditionView.xaml
    /// </summary>
    public partial class InGooseDataEntryAdditionView : Window
    {
        private InGooseDataEntryAdditionViewModel _viewModel;
        private int _maxCount;

        private CzgConfig2 _czgConfig;
        private InGoosePacketSettings currentGoose;

        public InGooseDataEntryAdditionViewModel ViewModel
        {
            get { return _viewModel; }
        }

        public int MaxCount
        {
            get
            {
                var lzgConfig = _czgConfig.LZGConfig.SizeGooseInOutMsg;
                // Per-entry byte size comes from the fixed table when the packet uses fixed
                // encoding, else from TypeSizeByteBix, keyed by the selected data type; a size of
                // 0 becomes 1 below so the division cannot fail.
                int typeSize = currentGoose.FixedEncoding ? lzgConfig.TypeSizeByteFix[_viewModel.DataType] : lzgConfig.TypeSizeByteBix[_viewModel.DataType];
                typeSize = typeSize != 0 ? typeSize : 1;
                // Free space is clamped at 0, so an already full packet yields 0 and every count
                // then fails validation. Example: limit 1500, current size 1200, entry size 4
                // gives 300 / 4 = 75, then capped by _maxCount.
                return Math.Min(Math.Max(lzgConfig.MaxGooseApduSizeOutMsg - currentGoose.GetSizeInGoose() , 0) / typeSize, _maxCount);
            }
        }

        public InGooseDataEntryAdditionView(CzgConfig2 config, int maxCount, InGoosePacketSettings goose)
        {
            InitializeComponent();
            _czgConfig = config;
            currentGoose = goose;
            // The view model is created before the label is filled, because MaxCount reads its
            // DataType.
            _viewModel = new InGooseDataEntryAdditionViewModel(config, maxCount, !goose.FixedEncoding);
            _maxCount = maxCount;
            DataContext = _viewModel;
            CountTextBlock.Text = String.Format(Properties.Resources.InGooseDataEntryAdditionView_MaxCount,
                config.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection ? MaxCount : _maxCount);
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            int countResult;
            var existsSizeSection = _czgConfig.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection;
            // Accepts only whole numbers from 1 up to the same limit the label shows; on failure
            // the dialog stays open.
            if (!Int32.TryParse(DataEntryCountTextBox.Text, out countResult) || countResult < 1
                || countResult >  (existsSizeSection ? MaxCount : _maxCount))
            {
                Common.Common.ShowError(Properties.Resources.InGooseDataEntryAdditionView_NumberItemsNotRange);
                return;
            }
            DialogResult = true;
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_czgConfig.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
            {
                _viewModel.DataType = ViewModel.AvailableDataTypes[Type.SelectedIndex];
                CountTextBlock.Text = String.Format(Properties.Resources.InGooseDataEntryAdditionView_MaxCount, MaxCount);
            }
        }
    }
}
