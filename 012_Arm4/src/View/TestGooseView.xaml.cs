/*
 * Forwards the test-mode button to the GOOSE view model, cast from DataContext, so DataContext
 * must hold a TestGooseViewModel or the click throws.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public partial class TestGooseView : UserControl
    {
        private TestGooseViewModel ViewModel => (TestGooseViewModel)DataContext;

        public TestGooseView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeTestMode();
        }
    }
}
