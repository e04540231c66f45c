/*
 * Dialog window for a block input link; the OK button sets DialogResult to true, which closes the
 * window and makes ShowDialog return true.
 */
using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для UpaskBlockInputLinkDialog.xaml
    /// </summary>
    public partial class UpaskBlockInputLinkDialog : Window
    {
        public UpaskBlockInputLinkDialog()
        {
            InitializeComponent();
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
