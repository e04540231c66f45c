/*
 * Shows a window for choosing indication measurings over the given view model and closes with a
 * true or false result from its OK and Cancel buttons. Space toggles the Enabled state of a
 * selected root tree node.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Логика взаимодействия для SelectIndicationMeasuringsView.xaml
    /// </summary>
    public partial class SelectIndicationMeasuringsView : Window
    {
        public SelectIndicationMeasuringsView(IndicationMeasuringsViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void EventSetter_OnHandler(object sender, KeyEventArgs e)
        {
            // Key events also route through parent tree items, so the IsSelected check keeps Space
            // from acting on any item except the selected one.
            if (e.Key == Key.Space && sender is TreeViewItem && ((TreeViewItem)sender).IsSelected)
            {
                var selectedItem = ((TreeViewItem)sender).DataContext;
                var buttonRootTreeNode = selectedItem as ButtonRootTreeNode;
                if (buttonRootTreeNode != null)
                    buttonRootTreeNode.Enabled = buttonRootTreeNode.Enabled == false;
            }
        }
    }
}
