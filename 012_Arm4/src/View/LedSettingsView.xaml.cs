/*
 * Code-behind for the LED grid. The constructor attaches collapse and multi-edit helpers to the
 * grid, loading adds clipboard support when the page model offers it, and the Space key cycles the
 * colour of the selected LED.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for LedSettingsView.xaml
    /// </summary>
    public partial class LedSettingsView
    {
        private LedsViewModelBase ViewModel => (LedsViewModelBase) DataContext;
        private int LedColumnIndex = 2;

        public LedSettingsView()
        {
            InitializeComponent();
            CollapseMenu.Attach(LedList);
            MultipleEdit.Attach(LedList);
        }

        private void LedSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is PageViewModelBase model && model.HasClipboard)
            {
                ClipboardRadGridViewSettings.Attach(LedList);
            }
        }

        private void Table_OnKeyDown(object sender, KeyEventArgs e)
        {
            GridViewCellInfo selectedCell = LedList.SelectedCells.FirstOrDefault();
            // With no selected cell the comparison yields null, which differs from the column
            // index, so the handler returns.
            if ((selectedCell?.Column.DisplayIndex != LedColumnIndex) || (e.Key != Key.Space))
                return;
            var led = (LedViewModel)selectedCell.Item;
            if (!led.Enabled)
                return;
            // Colours cycle through the enum values 0, 1 and 2, wrapping from 2 back to 0. The
            // Color setter may still store Green instead of Yellow when yellow is unsupported.
            led.Color = (IndicationBlockLedColor)(((int)led.Color + 1) % 3);
            // Refreshes the page from the configuration after the colour change.
            ViewModel.Update();
        }
    }
}
