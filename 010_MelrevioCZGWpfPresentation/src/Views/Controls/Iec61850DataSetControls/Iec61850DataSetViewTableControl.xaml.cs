/*
 * Lets the user move data set signals between SourceListView and DestListView, and reorder
 * DestListView, by drag-and-drop or by keys, with an Iec61850DataSetViewModel as DataContext. A
 * left press on an already selected row records _startPoint and starts a blocking Move drag that
 * carries the pressed ListView. DragOver refuses drops of SourceListView onto itself. Drop either
 * reorders DestListView through SwapSignals or passes the dragged items to MoveSignals. Delete and
 * Space also go through MoveSignals, and every change is followed by viewModel.Update() before the
 * selection is restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Syrotec.AltFXtension;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views.Controls.Iec61850DataSetControls
{
    public partial class Iec61850DataSetViewTableControl : UserControl
    {
        /// <summary>
        /// Точка центра контрола на момент удержания <see cref="Drag"/> <see cref="DragDrop"/>
        /// </summary>
        private Point _startPoint;

        public Iec61850DataSetViewTableControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The drop is ignored unless the view model has Iec61850Settings, the sender is a
        /// ListView, the effect is Move and the payload holds a ListView.
        /// </summary>
        private void ListBox_Drop(object sender, DragEventArgs e)
        {
            ListView destination;
            ListView source;

            if (DataContext is Iec61850DataSetViewModel viewModel)
                if (viewModel.CzgConfig?.Iec61850Settings != null)
                    if (!((destination = sender as ListView) == null || e.Effects != DragDropEffects.Move) &&
                        !((source = e.Data.GetData(typeof(ListView)) as ListView) == null))
                    {
                        // The dragged items are copied to a list here, because both lists'
                        // selections are cleared later in this handler.
                        var items = source.SelectedItems.Cast<IDataSetViewModel>().ToList();

                        var currentPoint = e.GetPosition(destination);

                        // Cancels a drop of SourceListView onto itself, and also any drop that
                        // moved less than the system minimum in both axes from _startPoint, so a
                        // press and release counts as a click. For example, with both minimums at
                        // 4, a 2×3 shift cancels while a 5×0 shift proceeds. The && operators bind
                        // before ||.
                        if (
                            destination.Equals(SourceListView) && destination.Equals(source) ||
                            Math.Abs(currentPoint.X - _startPoint.X) <
                            SystemParameters.MinimumHorizontalDragDistance &&
                            Math.Abs(currentPoint.Y - _startPoint.Y) < SystemParameters.MinimumVerticalDragDistance
                        )
                        {
                            e.Effects = DragDropEffects.None;
                            e.Handled = true;
                        }
                        else
                        {
                            // Reordering branch: the drag started and ended in DestListView.
                            if (destination.Equals(DestListView) && destination.Equals(source))
                            {
                                var destItems = destination.Items.Cast<IDataSetViewModel>().ToArray();
                                // Stays -1 when no realized row is found under the pointer, and
                                // goes to SwapSignals as it is.
                                int destPosition = -1;
                                foreach (var destItem in destItems)
                                {
                                    // Returns the first row whose bottom-right corner lies at or
                                    // past the pointer. With 20-pixel rows and the pointer at
                                    // y=50, rows 0 and 1 give Y=50 and 30, both over 20, so row 2
                                    // (Y=10) wins. Rows without a generated container are skipped.
                                    if (destination.ItemContainerGenerator.ContainerFromItem(destItem) is ListViewItem
                                        container)
                                    {
                                        Point point = e.GetPosition(container);
                                        if (point.X <= container.ActualWidth && point.Y <= container.ActualHeight)
                                        {
                                            destPosition = destination.ItemContainerGenerator.IndexFromContainer(container);
                                            break;
                                        }
                                    }
                                }

                                // Collects the current indices of the dragged rows in display
                                // order. For example, dragging rows 1 and 3 of five gives [1, 3].
                                var list = new List<int>();
                                for (int i = 0; i < destination.Items.Count; i++)
                                {
                                    if (destination.Items[i].In(items.OfType<object>()))
                                        list.Add(i);
                                }

                                viewModel.CurrentDataSetItem.DataSet.SwapSignals(destPosition, list);
                                viewModel.Update();

                                // The selection is restored by Title match after Update. Every row
                                // whose Title equals that of a dragged item gets selected.
                                var updatedItems = new List<IDataSetViewModel>();
                                foreach (var svViewModel in items)
                                {
                                    foreach (var dataSetItems in destination.Items)
                                        if (((IDataSetViewModel)dataSetItems).Title == svViewModel.Title)
                                            updatedItems.Add((IDataSetViewModel)dataSetItems);
                                }

                                destination.SelectedItems.Clear();
                                foreach (var updatedItem in updatedItems)
                                    destination.SelectedItems.Add(updatedItem);
                            }
                            else
                            {
                                // Cross-list move: both selections are cleared first. After
                                // MoveSignals, each item's Selected flag decides which list
                                // reselects it.
                                DestListView.SelectedItems.Clear();
                                SourceListView.SelectedItems.Clear();
                                viewModel.CurrentDataSetSettings.MoveSignals(items);

                                foreach (var svViewModel in items)
                                {
                                    if (svViewModel.Selected)
                                        DestListView.SelectedItems.Add(svViewModel);
                                    else
                                        SourceListView.SelectedItems.Add(svViewModel);
                                }

                                // Keyboard focus goes to the list that received the drop.
                                destination.Focus();
                            }

                            viewModel.Update();
                        }
                    }
        }

        /// <summary>
        /// A payload-less drag shows no drop. A drag from SourceListView over itself is refused.
        /// Anything else keeps its default effects.
        /// </summary>
        private void ListBox_DragOver(object sender, DragEventArgs e)
        {
            if (sender is ListView destination)
            {
                if (e.Data == null)
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
                else
                {
                    if (!(e.Data.GetData(typeof(ListView)) is ListView source))
                        return;

                    if (destination.Equals(SourceListView) && destination.Equals(source))
                    {
                        e.Effects = DragDropEffects.None;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a drag only on a row that is already selected and only while no Ctrl or Shift key
        /// is held, so clicks with modifiers still change the selection normally.
        /// </summary>
        private void ListBoxPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject dependencyObject = e.OriginalSource as DependencyObject;
            // Content elements such as text runs are not Visuals, and VisualTreeHelper.GetParent
            // rejects them, so the walk climbs the logical tree first.
            while (dependencyObject is ContentElement)
            {
                dependencyObject = LogicalTreeHelper.GetParent(dependencyObject);
            }

            // Walks up to the containing row. The result ends as null when the press was not
            // inside a row.
            while (dependencyObject != null && !(dependencyObject is ListViewItem))
            {
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }

            var container = dependencyObject as ListViewItem;
            if (container != null && container.IsSelected &&
                (Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) != KeyStates.Down &&
                (Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) != KeyStates.Down &&
                (Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) != KeyStates.Down &&
                (Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) != KeyStates.Down)
            {
                if (sender is ListView listView)
                {
                    // The start point is taken relative to this list and is compared in Drop with
                    // the drop position.
                    _startPoint = e.GetPosition(listView);
                    listView.Focus();
                    // DoDragDrop blocks until the drag ends. The DataObject wraps the list so that
                    // DragOver and Drop can read it back with GetData(typeof(ListView)).
                    DragDrop.DoDragDrop(
                        dependencyObject,
                        new DataObject(listView),
                        DragDropEffects.Move
                    );
                }
            }
        }

        /// <summary>
        /// Delete in DestListView passes every selected item to MoveSignals and then refreshes the
        /// view model.
        /// </summary>
        private void DestListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(DataContext is Iec61850DataSetViewModel viewModel) || viewModel.CzgConfig?.Iec61850Settings == null)
                return;

            // Обработка события клавиатуры на каопию активного списка (удаление)
            if (e.Key == Key.Delete
            && DestListView.SelectedItems is var result)
            {
                var items = result.Cast<IDataSetViewModel>().ToList();

                viewModel.CurrentDataSetSettings.MoveSignals(items);

                viewModel.Update();
            }
        }

        private void ListView_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is ListView listView))
                return;

            // Left and Right are swallowed while more than one row is selected.
            if (listView.SelectedItems.Count > 1 && (e.Key == Key.Right || e.Key == Key.Left))
            {
                e.Handled = true;
                return;
            }

            // Shift+Down is stopped when the last row is already selected, and Shift+Up when the
            // first row is, so the selection cannot run past the ends.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift &&
                (e.Key == Key.Down || e.Key == Key.Up))
            {
                foreach (var item in listView.SelectedItems)
                {
                    if ((item.Equals(listView.Items[listView.Items.Count - 1]) && e.Key == Key.Down) ||
                        (item.Equals(listView.Items[0]) && e.Key == Key.Up))
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }

            // Space moves the selected signals and then reselects a row near the old position.
            if (e.Key == Key.Space &&
            DataContext is Iec61850DataSetViewModel viewModel &&
                viewModel.CzgConfig?.Iec61850Settings != null)
            {
                var items = listView.SelectedItems.OfType<IDataSetViewModel>().ToList();
                if (items.IsEmpty())
                    return;

                e.Handled = true;

                // Index of the first selected item, taken before the selection is cleared.
                var oldIndex = listView.Items.IndexOf(items.FirstOrDefault());
                listView.SelectedItems.Clear();

                viewModel.CurrentDataSetSettings.MoveSignals(items);
                viewModel.Update();

                if (listView.Items.IsEmpty)
                    return;

                // Clamps the index to the new bounds. For example, 5 with three rows left becomes
                // 2, and -1 becomes 0.
                oldIndex = Math.Max(0, Math.Min(oldIndex, listView.Items.Count - 1));

                listView.SelectedItems.Add(listView.Items[oldIndex]);

                listView.ScrollIntoView(listView.Items[oldIndex]);
                // Forces the scrolled-to row's container to be generated so that ContainerFromItem
                // can return it. When it still returns null, the Focus call is skipped.
                listView.UpdateLayout();
                var listBoxItem =
                    (ListBoxItem)listView.ItemContainerGenerator.ContainerFromItem(listView.SelectedItem);
                listBoxItem?.Focus();
            }
        }
    }
}
