/*
 * Dialog for choosing which indication measurings are enabled, bound to an
 * IndicationMeasuringsViewModel passed in by the caller. Ok applies the choices with
 * ApplyEnableTempButtons and closes with DialogResult true, while Cancel only sets DialogResult to
 * false. Space or Return on a selected ButtonRootTreeNode row flips its Enabled value.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for SelectIndicationMeasuringsView.xaml
    /// </summary>
    public partial class SelectIndicationMeasuringsView
    {
        private IndicationMeasuringsViewModel ViewModel
        {
            get => (IndicationMeasuringsViewModel)DataContext;
        }
        
        internal SelectIndicationMeasuringsView(IndicationMeasuringsViewModel model)
        {
            InitializeComponent();
            // This runs before DataContext is assigned, so the first binding pass already sees the
            // refreshed values.
            model.RefreshEnableTempButtons();
            DataContext = model;
         }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            ViewModel.ApplyEnableTempButtons();
            DialogResult = true;
            Close();
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, so no explicit Close is
            // needed here.
            DialogResult = false;
        }

        private void PreviewKeyDown_OnHandler(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The handler acts only on the selected tree item whose data is a ButtonRootTreeNode,
            // so keys on other rows pass through unchanged.
            if ((e.Key == System.Windows.Input.Key.Space || e.Key == System.Windows.Input.Key.Return)
                && sender is RadTreeViewItem treeItem && treeItem.IsSelected
                && treeItem.DataContext is ButtonRootTreeNode node) 
            {
                node.Enabled = node.Enabled == false;
            }
        }
    }
}
