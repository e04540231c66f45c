/*
 * Mirrors the grid's SelectedItems into the SelectedItemsList dependency property on each
 * selection change, so a multi-selection can be bound from XAML, which the plain SelectedItems
 * property does not allow.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class CustomDataGrid : DataGrid
    {
        public CustomDataGrid()
        {
            SelectionChanged += CustomDataGrid_SelectionChanged;
        }

        void CustomDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Assigns the grid's own collection reference, not a snapshot of it.
            SelectedItemsList = this.SelectedItems;
        }

        public System.Collections.IList SelectedItemsList
        {
            get { return (IList)GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemsListProperty =
            DependencyProperty.Register("SelectedItemsList", typeof(IList), typeof(CustomDataGrid), new PropertyMetadata(null));
    }
}
