/*
 * Code-behind for a list-and-detail page whose DataContext is an ItemListViewModel. The add and
 * delete buttons call Add or Delete on the view model, then AfterAdd or AfterDelete. A selection
 * change re-sets the detail content host to the selected item. On load, the row layout and which
 * add button is visible are chosen from the view model's concrete type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for ItemsView.xaml
    /// </summary>
    public partial class ItemsView
    {
        private ItemListViewModel ViewModel
        {
            get { return (ItemListViewModel)DataContext; }
        }
        public ItemsView()
        {
            InitializeComponent();
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Add(null);
            ViewModel.AfterAdd();
        }
        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Delete();
            ViewModel.AfterDelete();
        }

        private void ItemsListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the content first and reassigning it at ContextIdle priority, after pending
            // layout and input work, makes the host rebuild its content for the new selection; the
            // ?. covers a DataContext that has gone by then.
            ContentControl.Content = null;
            Dispatcher.BeginInvoke(new System.Action(() => ContentControl.Content = ViewModel?.SelectedItem), DispatcherPriority.ContextIdle);
        }

        private void AddClick(object sender, RadRoutedEventArgs e)
        {
            // The menu variant passes the clicked RadMenuItem's DataContext to Add as the item to
            // add, whereas the plain button passes null.
            ViewModel.Add((e.OriginalSource as Telerik.Windows.Controls.RadMenuItem).DataContext);
            ViewModel.AfterAdd();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Report-blocks pages give row 2 all remaining space and collapse row 3 to zero
            // height.
            bool isReportBlocksPage = ViewModel is Iec61850ReportBlocksViewModel;
            if (isReportBlocksPage)
            {
                RowHeight2.Height = new GridLength(1, GridUnitType.Star);
                RowHeight3.Height = new GridLength(0);
            }
            
            // Data-sets pages show the drop-down add button and hide the plain one; every other
            // page gets the reverse.
            RadDropDownBtn.Visibility = ViewModel is Iec61850DataSetsViewModel ? Visibility.Visible : Visibility.Collapsed;
            RadBtn.Visibility = ViewModel is Iec61850DataSetsViewModel ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
