/*
 * Dialog that asks how many GOOSE data entries to add. Its view model is built from the packet,
 * the limit and the flag. OK accepts only a whole number from 1 to ViewModel.MaxCount; any other
 * input shows an error and leaves the dialog open.
 */
using System.Windows;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Iec61850;
namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для InGooseDataEntryAdditionView.xaml
    /// </summary>
    public partial class InGooseDataEntryAdditionView : Window
    {
        public Arm4.View.Settings.System.InGooseDataEntryAdditionViewModel ViewModel { get; }

        private readonly int _maxCount;
        public InGooseDataEntryAdditionView(InGoosePacketSettings inGoosePacket, int maxCount, bool allowNoneType)
        {
            InitializeComponent();
            _maxCount = maxCount;
            this.ViewModel = new Arm4.View.Settings.System.InGooseDataEntryAdditionViewModel(inGoosePacket, maxCount, allowNoneType);
            DataContext = ViewModel;
            // Both dimensions are scaled by the user's main scale setting.
            this.Width *= BaseUserSettings.Instance.MainScale;
            this.Height *= BaseUserSettings.Instance.MainScale;
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            int itemsCount;
            // Rejects text that does not parse, such as "abc", and values outside the range: with
            // MaxCount 8, the value 8 passes while 0 and 9 do not.
            if (int.TryParse(DataEntryCountTextBox.Text, out itemsCount) && itemsCount >=1
                && itemsCount <= ViewModel.MaxCount)
            {
                DialogResult = true;
                Close();
            }
            else
            {
                // The error names the accepted range and is shown over this dialog.
                Message.Error(string.Format(Cfg.Properties.Resources.NumberOfElementsAddedOutOfRange, 1,
                    ViewModel.MaxCount), this);
            }
        }
    }
}
