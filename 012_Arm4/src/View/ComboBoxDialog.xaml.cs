/*
 * Modal dialog, owned by the main window and sized by the user's MainScale, that lists strings in
 * a combo box; the caller reads SelectedIndex after the dialog closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для ComboBoxDialog.xaml
    /// </summary>
    public partial class ComboBoxDialog
    {
        public List<string> StringItems
        {
            set
            {
                ComboBox.ItemsSource = value;
                // The first item is preselected when the list isn't empty. Focus is queued on the
                // dispatcher, so it is set after the current work finishes.
                if (value.Any()) 
                    ComboBox.SelectedIndex = 0;
                Dispatcher.BeginInvoke(new ThreadStart(() => ComboBox.Focus()));
            }
        }

        public int SelectedIndex => ComboBox.SelectedIndex;

        public ComboBoxDialog(string title)
        {
            InitializeComponent();
            Width *= BaseUserSettings.Instance.MainScale;
            Height *= BaseUserSettings.Instance.MainScale;
            Title = title;
            Owner = Application.Current.MainWindow;
        }

        private void OkCkick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
