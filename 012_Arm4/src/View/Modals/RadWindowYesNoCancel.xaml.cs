/*
 * Shows a message with three buttons and closes. GetResult reads 1 for Ok, 2 for No and 0 for
 * Cancel; closing the window any other way leaves the default 0, which is the same as Cancel.
 */
using System.Windows;

namespace Arm4.View.Modals
{
    /// <summary>
    /// Логика взаимодействия для RadWindowYesNoCancel.xaml
    /// </summary>
    public partial class RadWindowYesNoCancel : Window
    {
        public short GetResult { get; private set; }

        public RadWindowYesNoCancel(string message)
        {
            InitializeComponent();
            MessageLabel.Content = message;
		}

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            GetResult = 1;
            Close();
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            GetResult = 2;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            GetResult = 0;
            Close();
        }
	}
}
