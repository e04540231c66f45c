/*
 * Code-behind that passes the Add and Delete button clicks on to the ControlPermissionViewModel
 * held in the view's DataContext.
 */
using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for ControlPermissionView.xaml
    /// </summary>
    public partial class ControlPermissionView
    {
        private ControlPermissionViewModel ViewModel
        {
            // The cast runs on every access, so a click before DataContext holds a
            // ControlPermissionViewModel fails here.
            get => (ControlPermissionViewModel)DataContext;
        }

        public ControlPermissionView()
        {
            InitializeComponent();
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Add();
        }

        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Delete();
        }
    }
}
