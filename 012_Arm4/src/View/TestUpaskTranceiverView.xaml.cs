/*
 * Code-behind for the UPASK test page that forwards the receiver and transmitter buttons to the
 * ChangeTestMode of the matching child view model.
 */
using System.Windows;
using System.Windows.Controls;
using Cfg.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для TestUpaskTranceiverView.xaml
    /// </summary>
    public partial class TestUpaskTranceiverView : UserControl
    {
        private TestUpaskTranceiverViewModel ViewModel => (TestUpaskTranceiverViewModel) DataContext;

        public TestUpaskTranceiverView()
        {
            InitializeComponent();
        }

        private void ReceiverButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.TestReceiver.ChangeTestMode();
        }

        private void TransmitterButton_Click(object sender, RoutedEventArgs e)
        {
            // The notice appears only before enabling, and ChangeTestMode still runs after it is
            // dismissed.
            if (!ViewModel.TestTransmitter.TestMode) Message.Info(Cfg.Properties.Resources.ChengeTerminalToTestMode);
            ViewModel.TestTransmitter.ChangeTestMode();
        }

        private void SignalsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // Commits as soon as a check-box cell enters edit, so one click applies the value
            // instead of waiting for the cell to lose focus.
            if (e.Column is GridViewCheckBoxColumn) ((RadGridView)sender).CommitEdit();
        }
    }
}
