/*
 * Code-behind for the line-interface commands view. It attaches multiple editing to the first
 * signal list. On load it binds the two transfer-duration boxes to the view model's delay models,
 * labels them for interfaces 1 and 2, and limits both lists' height.
 */
namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;
    using View.DigitalInterfaceUnit;
    using Cfg.Properties;
    using Telerik.Windows.Controls;

    public partial class UpaskLineInterfaceCommandsView
    {
        private UpaskLineInterfaceCommandsViewModel ViewModel
        {
            // Throws InvalidCastException when DataContext is of another type.
            get { return (UpaskLineInterfaceCommandsViewModel)DataContext; }
        }

        public UpaskLineInterfaceCommandsView()
        {
            InitializeComponent();
            MultipleEdit.Attach(SignalsList);
        }

        private void UpaskLineInterfaceCommands_OnLoaded(object sender, RoutedEventArgs e)
        {
            TransferDurationTextBox.DataContext = ViewModel.TransferFirstDelayViewModel;
            TransferDurationTextBox2.DataContext = ViewModel.TransferSecondDelayViewModel;
            FirstLabel.Content = string.Format(Cfg.Properties.Resources.SetTransferingDurationForAllLiCommandsMs, 1);
            SecondLabel.Content = string.Format(Cfg.Properties.Resources.SetTransferingDurationForAllLiCommandsMs, 2);
            // Each list gets half the screen height left after 390 pixels, e.g. a 1080-pixel
            // screen gives (1080 - 390) / 2 = 345.
            SignalsList.MaxHeight = SignalsList2.MaxHeight = (SystemParameters.PrimaryScreenHeight - 390) / 2;
        }
    }
}
