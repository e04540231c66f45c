/*
 * Code-behind for two grid views of protection function settings that both use a grid named
 * FnList. Each constructor attaches multi-row editing to the grid. On load, clipboard support is
 * attached only when the DataContext is a PageViewModelBase reporting HasClipboard.
 */
using Arm4.Model;
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for ProtectInternalCircuitsSettingsView.xaml
    /// </summary>
    public partial class ProtectInternalCircuitsSettingsView : UserControl
    {
        public ProtectInternalCircuitsSettingsView()
        {
            InitializeComponent();
            MultipleEdit.Attach(FnList);
        }

        private void ProtectCalcFnsSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
           var vm = DataContext as PageViewModelBase;

            // The DataContext is checked at load rather than in the constructor, since bindings
            // usually set it after construction.
            if (vm != null && vm.HasClipboard) ClipboardRadGridViewSettings.Attach(FnList);
        }
    }


    /// <summary>
    /// Interaction logic for ProtectCalcFnsSettingsView.xaml
    /// </summary>
    public partial class ProtectCalcFnsSettingsView : UserControl
    {
        public ProtectCalcFnsSettingsView()
        {
            InitializeComponent();
            MultipleEdit.Attach(FnList);
        }

        private void ProtectCalcFnsSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as PageViewModelBase;
       
            if (vm != null && vm.HasClipboard) ClipboardRadGridViewSettings.Attach(FnList);
        }
    }
}
