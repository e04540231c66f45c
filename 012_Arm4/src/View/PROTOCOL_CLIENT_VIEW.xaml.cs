/*
 * Code-behind for the protocol client view; once loaded, it attaches the checkbox-column clipboard
 * correction to the servers grid.
 */
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public partial class ProtocolClientView
    {
        public ProtocolClientView()
        {
            InitializeComponent();
        }

        private void ProtocolClientView_OnLoaded(object sender, RoutedEventArgs e)
        {
            ClipboardRadGridViewSettings.AttachCorrectionCheckboxColumn(ServersList);
        }
    }
}
