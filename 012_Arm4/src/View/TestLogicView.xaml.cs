/*
 * Code-behind for the test-logic panel. The test-mode button click goes straight to ChangeTestMode
 * on the view model taken from DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Arm4.ViewModel;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для TestLogicView.xaml
    /// </summary>
    public partial class TestLogicView : UserControl
    {
        private TestLogicViewModel ViewModel
        {
            // DataContext must be a TestLogicViewModel for this cast to succeed.
            get { return (TestLogicViewModel)DataContext; }
        }

        public TestLogicView()
        {
            InitializeComponent();
        }

        private void TestMode_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeTestMode();
        }
    }
}
