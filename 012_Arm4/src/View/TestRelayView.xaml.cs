/*
 * Code-behind that casts DataContext to TestRelayViewModel and forwards the test-mode button to
 * ChangeTestMode and both reset buttons to Reset.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public partial class TestRelayView : UserControl
    {
        private TestRelayViewModel ViewModel => (TestRelayViewModel)DataContext;

        public TestRelayView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeTestMode();
        }

        private void Table_OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // Only SetBtn passes true, so it fills every relay bit with ones and any other sender
            // fills zeros.
            ViewModel.Reset(sender == SetBtn);
        }
    }
}
