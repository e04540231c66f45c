/*
 * Code-behind for the user impedance list. The add and remove buttons forward to the bound
 * UserZViewModel, which also updates the saved settings.
 */
using System.Windows;

namespace Arm4.View
{
    public partial class UserZView
    {
        private UserZViewModel ViewModel => (UserZViewModel)DataContext;

        public UserZView()
        {
            InitializeComponent();
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Add();
        }

        private void RemoveClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Remove();
        }
    }
}
