/*
 * Greys out its owner window while it is shown and enables it again on close. Owner must be set
 * before the window is shown, because both handlers use it directly.
 */
using System;
using System.Windows;

namespace Syrotec.WpfLibrary.Views
{
    /// <summary>
    /// Interaction logic for WaitView.xaml
    /// </summary>
    public partial class WaitView
    {
        public WaitView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Owner.IsEnabled = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Owner.IsEnabled = true;
        }
    }
}
