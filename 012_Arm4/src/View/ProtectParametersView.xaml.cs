/*
 * Code-behind for a tabbed view of protection and logic element parameters. On load it decides
 * which tab is visible, enabled and selected from flags of its ProtectParametersViewModel
 * DataContext.
 */
namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Представление параметров защит и логических элементов.
    /// </summary>
    public partial class ProtectParametersView : UserControl
    {
        public ProtectParametersView()
        {
            InitializeComponent();
        }

        private ProtectParametersViewModel ViewModel
        {
            // The DataContext is cast directly, so a DataContext of any other type throws
            // InvalidCastException.
            get { return (ProtectParametersViewModel)DataContext; }
        }

        private void ProtectParametersView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsSlowLogic)
            {
                // For slow logic the protection tab is hidden, and only the logic element tab is
                // shown and selected.
                ProtectSettingsTab.Visibility = Visibility.Collapsed;
                LogicElementSettingsTab.Visibility = Visibility.Visible;
                LogicElementSettingsTab.IsSelected = true;
            }
            else if (ViewModel.HasLogicElementSettings && !ViewModel.HasProtectSettings)
            {
                // When only logic element settings exist, the protection tab stays visible but
                // disabled. In all other cases the tabs keep their XAML state.
                ProtectSettingsTab.IsEnabled = false;
                LogicElementSettingsTab.IsSelected = true;
            }
        }
    }
}
