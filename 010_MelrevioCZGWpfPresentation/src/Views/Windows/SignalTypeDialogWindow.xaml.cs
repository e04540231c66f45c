/*
 * The code-behind of a dialog window; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrevio.CZGWpfPresentation.Views.Windows
{
    /// <summary>
    /// Логика взаимодействия для SignalTypeDialogWindow.xaml
    /// </summary>
    public partial class SignalTypeDialogWindow : Window
    {
        public SignalTypeDialogWindow()
        {
            InitializeComponent();
        }
    }
}
