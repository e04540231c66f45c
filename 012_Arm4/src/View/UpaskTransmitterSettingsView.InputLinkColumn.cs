/*
 * Defines a grid column whose cells each hold a "..." button that opens the input link dialog for
 * the transmitter signal in that row. When the dialog is confirmed, the chosen block, bit index
 * and Imos are copied onto the signal, and the row refreshes its link display.
 */
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2.Blocks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public class InputLinkButtonColumn : Telerik.Windows.Controls.GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // A new button and a new subscription to the shared static handler are made for each
            // cell element.
            var btn = new RadButton() { Content = "..." };
            btn.Click += Btn_Click;
            return btn;
        }

        static void Btn_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            // The row's data item reaches the button through its DataContext; rows that are not a
            // UpaskTransmitterSignalItem are ignored.
            var signal = btn.DataContext as UpaskTransmitterSignalItem;

            if (signal != null)
            {
                var viewModel = new UpaskBlockInputLinkViewModel(MainViewModel.T200Static.Config,
                    signal.Signal);

                var dialog =
                    new UpaskBlockInputLinkDialog
                    {
                        Owner = Application.Current?.MainWindow,
                        DataContext = viewModel,
                    };

                if (DialogService.ShowDialog(dialog) ?? false)
                {
                    // The three link fields are assigned in turn, and UpdateBlockOrImosLink runs
                    // only after all of them are set.
                    signal.Signal.LinkedBlock = (CzgBlock2)viewModel.Block;
                    signal.Signal.BlockBitIndex = viewModel.BlockBit;
                    signal.Signal.LinkedImos = viewModel.Imos;

                    signal.UpdateBlockOrImosLink();
                }
            }
        }
    }
}
