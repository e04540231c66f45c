/*
 * Modal choice dialog: each button stores its choice in Btn and sets DialogResult to true, which
 * closes a window shown with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrevio.ARM.ADCServices
{
    /// <summary>
    /// Interaction logic for SelectModeWindow.xaml
    /// </summary>
    public partial class SelectModeWindow
    {
        public SelectModeWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// 0 after the coefficients button, 1 after the zero-offsets button.
        /// </summary>
        public int Btn;
        private void ButtonCoeffsClick(object sender, RoutedEventArgs e)
        {
            Btn = 0;
            DialogResult = true;
        }

        private void ButtonZeroOffsetsClick(object sender, RoutedEventArgs e)
        {
            Btn = 1;
            DialogResult = true;
        }
    }
}
