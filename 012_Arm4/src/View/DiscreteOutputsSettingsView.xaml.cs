/*
 * Code-behind for the discrete-outputs grid. The constructor attaches the collapse menu and
 * multiple-edit behaviours to SignalsList. On load, clipboard support is attached only when the
 * bound page view model reports HasClipboard.
 */
using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для DiscreteOutputsSettingsView.xaml
    /// </summary>
    public partial class DiscreteOutputsSettingsView
    {
        private DiscreteOutputsViewModelBase ViewModel
        {
            get
            {
                return (DiscreteOutputsViewModelBase)DataContext;
            }
        }

        public DiscreteOutputsSettingsView()
        {
            InitializeComponent();

            CollapseMenu.Attach(SignalsList);
            MultipleEdit.Attach(SignalsList);
        }

        private void DiscreteOutputsSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            PageViewModelBase viewModel = DataContext as PageViewModelBase;
            if (viewModel != null && viewModel.HasClipboard)
                ClipboardRadGridViewSettings.Attach(SignalsList);
        }
    }
}
