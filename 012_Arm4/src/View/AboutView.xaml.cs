/*
 * Shows an About window with the given product name, scaled by the user's main scale, and opens a
 * website when the website element is clicked.
 */
using System.Windows;
using System.Diagnostics;


namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для AboutView.xaml
    /// </summary>
    public partial class AboutView : Window
    {
        public AboutView(string productName)
        {
            InitializeComponent();
            // The size set in XAML is multiplied after InitializeComponent, so a scale of 1.5
            // turns a width of 400 into 600.
            Width *= BaseUserSettings.Instance.MainScale;
            Height *= BaseUserSettings.Instance.MainScale;
            ProductName.Text = productName;
        }

        private void Website_MouseDown(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.vendor.example");
        }
    }
}
