/*
 * Code-behind for the protocols view: clicking a menu item passes that item's DataContext to
 * AddProtocol, or null if it is not a ProtocolViewModel.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Arm4.View
{
	public partial class ProtocolsView
    {
        private ProtocolsViewModel ViewModel
        {
            get { return (ProtocolsViewModel)DataContext; }
        }

        public ProtocolsView()
        {
            InitializeComponent();
        }

        private void AddClick(object sender, RadRoutedEventArgs e)
        {
            ViewModel.AddProtocol(((RadMenuItem) e.OriginalSource).DataContext as ProtocolViewModel);
        }
    }
}
