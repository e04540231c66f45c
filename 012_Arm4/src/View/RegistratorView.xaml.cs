/*
 * Code-behind for the registrator page, which splits its area between an event table and a diagram
 * and forwards most actions to the RegistratorPageViewModel taken from DataContext on Loaded.
 * Property changes from that view model drive two things: names containing "Visible" recompute the
 * row heights, and ScrollChangedProperty scrolls the grid back to the current event. The grid's
 * own scrolling feeds the other direction by setting CurrentDisplayedEvent from the last realized
 * row. _viewModel is assigned only in UserControl_Loaded, so the handlers that use it rely on
 * Loaded having run first.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Arm4.Model;
using Melrevio.Common;
using Melrevio.CzgServices;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public partial class RegistratorView
    {
        private RegistratorPageViewModel _viewModel;
        public RegistratorView()
        {
            InitializeComponent();
            // Hooked on the preview phase, so Home and End reach DataGridHomeEnd_KeyDown before
            // the grid's own key handling runs.
            DataGridEvents.PreviewKeyDown += DataGridHomeEnd_KeyDown;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = (RegistratorPageViewModel)DataContext;
            _viewModel.PropertyChanged += ViewModelOnPropertyChanged;
            // Unsubscribes when the control leaves the tree, so the view model stops calling into
            // a detached view.
            Unloaded += (o, args) =>
            {
                 _viewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            };
            // Applies the current checkbox state once, since no change event has been raised for
            // it yet.
            LayoutChanged();
        }


        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Matches by substring, so any property whose name contains Visible, such as
            // RelTimeColumnVisible, recomputes the layout.
            if (propertyChangedEventArgs.PropertyName.Contains("Visible"))
            {
                LayoutChanged();
            }

            else if (propertyChangedEventArgs.PropertyName.Equals("ScrollChangedProperty"))
            {
                // The grid keeps the current event in view. It scrolls to two rows above it (or the first row), so
                // the event sits a little below the top edge.
                if (_viewModel.CurrentDisplayedEvent == null) return;
                // Looks the event up by Index rather than by reference, so an instance that
                // differs from the one in DisplayedFilterEvents still matches; at position 10 the
                // grid scrolls to row 8, and at position 1 to row 0.
                var currentDispIndex = _viewModel.DisplayedFilterEvents
                    .FirstOrDefault(e => e.Index == _viewModel.CurrentDisplayedEvent.Index);
                if(currentDispIndex !=null)
                    DataGridEvents.ScrollIndexIntoView(
                    Math.Max(0, _viewModel.DisplayedFilterEvents.IndexOf(currentDispIndex) - 2));
            }
        }

        private void ScrollToEnd()
        {
            if (DataGridEvents.Items.Count <= 0) return;
            DataGridEvents.ScrollIndexIntoView(DataGridEvents.Items.Count - 1);
            DataGridEvents.SelectedItem = DataGridEvents.Items[DataGridEvents.Items.Count - 1];
        }
        private void LayoutChanged()
        {
            // Checking the diagram box collapses the table row, and checking the table box
            // collapses the diagram row. With neither box checked, both rows get equal star
            // heights; with both checked, both rows collapse.
            RowTable.Height = _viewModel.IsVisibleDiagramChecked ? new GridLength(0) : new GridLength(2, GridUnitType.Star);
            RowDiagram.Height = _viewModel.IsVisibleTableChecked ? new GridLength(0) : new GridLength(2, GridUnitType.Star);
        }

        private void SetTimeOriginClick(object sender, RoutedEventArgs e)
        {
            // Does nothing when no row is selected or the selected item is not an event.
            if (!(DataGridEvents.SelectedItem is RegEventViewModel selItem))
                return;

            _viewModel.RelTimeColumnVisible = false;
           _viewModel.SetTimeOriginClick(selItem);
        }

        private void ResetTimeOriginClick(object sender, RoutedEventArgs e)
        {
            // Only hides the relative time column; no origin is cleared here.
            _viewModel.RelTimeColumnVisible = false;
        }

        private void DataGridEvents_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Closes the group and journal drop-down menus whenever the selection changes.
            if (GroupsMenu.IsOpen)
                GroupsMenu.IsOpen = false;

            if (JournalsMenu.IsOpen)
                JournalsMenu.IsOpen = false;
        }

        private void SearchTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // On Enter the text is pushed into the bound property at once; a TextBox with no
                // binding on Text is left alone.
                var bindingExpression = ((TextBox)sender).GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression == null)
                {
                    return;
                }
                bindingExpression.UpdateSource();
            }
        }

        private void ExportExcelClick(object sender, RadRoutedEventArgs e)
        {
            // Queued at ContextIdle, so the export runs after the dispatcher has processed the
            // click and any menu closing.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                UtilityExports.ExportGridViewDataToExcel(DataGridEvents, null);
            }), DispatcherPriority.ContextIdle);
        }

        private void ExportHtmlClick(object sender, RadRoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                UtilityExports.ExportGridViewDataToHtml(DataGridEvents, null);
            }), DispatcherPriority.ContextIdle);
        }

        private void RadDropDownButton_LostFocus(object sender, RoutedEventArgs e)
        {
            // Focus moving to the button's own context menu or its items keeps it open; any other
            // focus loss closes it.
            if (e.OriginalSource is RadContextMenu) return;
            if (e.OriginalSource is RadMenuItem) return;
            ((RadDropDownButton)sender).IsOpen = false;
        }

        public static void DataGridHomeEnd_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var dg = (RadGridView)sender;
            // Only unmodified Home and End on a non-empty grid are acted on; e.Handled is not set,
            // so the grid still receives the key afterwards.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.None && dg.Items.Count != 0)
            {
                if (e.Key == System.Windows.Input.Key.End || e.Key == System.Windows.Input.Key.Home)
                {
                    if (e.Key == System.Windows.Input.Key.End)
                    {
                        dg.ScrollIndexIntoView(dg.Items.Count - 1);
                        dg.SelectedItem = dg.Items[dg.Items.Count - 1];
                    }
                    else
                    {
                        dg.ScrollIndexIntoView(0);
                        dg.SelectedItem = dg.Items[0];
                    }
                }
            }
        }

        private void ResetFilter(object sender, RoutedEventArgs e)
        {
            _viewModel.ResetFilter();
        }

        private void DataGridEvents_Scroll(object sender, ScrollChangedEventArgs e)
        {
            // Only vertical movement counts. The last realized row in the visual tree becomes the
            // current event, or null if there are no rows, and the ScrollChangedProperty handler
            // later uses it to restore the position.
            if (e.VerticalChange != 0)
                _viewModel.CurrentDisplayedEvent = (RegEventViewModel)DataGridEvents.ChildrenOfType<GridViewRow>().LastOrDefault()?.DataContext;
        }

        private void DataGridEvents_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var dep = e.OriginalSource as DependencyObject;
            if (dep != null)
            {
                // A right-click selects the row under the pointer and marks the event handled;
                // clicks outside any row pass through unchanged.
                var row = GetParent<GridViewRow>(dep);
                if (row != null)
                {
                    row.IsSelected = true;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree from child and returns child itself if it is already a T, or
        /// null after passing the root without a match.
        /// </summary>
        private T GetParent<T>(DependencyObject child) where T : DependencyObject
        {
            while (child != null)
            {
                var correctlyTyped = child as T;

                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                child = System.Windows.Media.VisualTreeHelper.GetParent(child);
            }

            return null;
        }
    }
}
