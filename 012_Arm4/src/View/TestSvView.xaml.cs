/*
 * Forwards the test-mode button through IChangeTestMode cast from DataContext, so any view model
 * implementing that interface can back this view.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для TestSvView.xaml
    /// </summary>
    public partial class TestSvView : UserControl
    {
        private IChangeTestMode ViewModel => (IChangeTestMode) DataContext;

        public TestSvView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeTestMode();
        }
    }
}
