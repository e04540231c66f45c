/*
 * Code-behind that moves signals between a source list (SourceList) and a data set list (DsList).
 * Each button or key handler reads the selected items of one list, casts them to
 * Iec61850DataSetSignalViewModel and passes them to the view model held in DataContext, which
 * performs the Add, Insert, Remove or Move. The handlers then adjust scrolling or selection so the
 * user keeps sight of the affected signals. On load, the source list is grouped by signal group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melrevio.Base;
using Telerik.Windows.Data;

namespace Arm4.View
{
    public partial class Iec61850DataSetSignalsView
    {
        /// <summary>
        /// The cast throws if DataContext is set to any other type, so every handler relies on the
        /// view model being assigned before the user can click.
        /// </summary>
        private Iec61850DataSetViewModel ViewModel
        {
            get { return (Iec61850DataSetViewModel)DataContext; }
        }

        public Iec61850DataSetSignalsView()
        {
            InitializeComponent();
            CollapseMenu.Attach(SourceList);
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            if (!SourceList.SelectedItems.Any()) return;
            var signals = SourceList.SelectedItems.OfType<Iec61850DataSetSignalViewModel>().ToList();
            ViewModel.Add(signals);
            // Scrolling is queued on the Dispatcher so it runs after this handler returns, once
            // DsList has had a chance to take in the added items; the last signal is the one
            // brought into view.
            Dispatcher.BeginInvoke(new Action(() => DsList.ScrollIntoView(signals.Last())), new object[] { });
        }

        private void InsertClick(object sender, RoutedEventArgs e)
        {
            // The selected data set item is the anchor for the insertion, so nothing happens
            // without one.
            if (!SourceList.SelectedItems.Any() || DsList.SelectedItem == null) return;
            var signals = SourceList.SelectedItems.OfType<Iec61850DataSetSignalViewModel>().ToList();
            ViewModel.Insert(signals, (Iec61850DataSetSignalViewModel)DsList.SelectedItem);
            Dispatcher.BeginInvoke(new Action(() => DsList.ScrollIntoView(signals.Last())), new object[] { });
        }

        private void RemoveClick(object sender, RoutedEventArgs e)
        {
            if (!DsList.SelectedItems.Any()) return;
            var signals = DsList.SelectedItems.OfType<Iec61850DataSetSignalViewModel>().ToList();
            ViewModel.Remove(signals);
        }

        private void AddAllClick(object sender, RoutedEventArgs e)
        {
            // Adds every signal ordered by TypeIndex, then Group, then GroupIndex.
            ViewModel.Add(ViewModel.Signals.OrderBy(s => s.TypeIndex).ThenBy(s => s.Group).ThenBy(s => s.GroupIndex).ToList());
        }

        private void RemoveAllClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Remove(ViewModel.DsSignals.ToList());
        }

        private void Move(int delta)
        {
            if (!DsList.SelectedItems.Any()) return;
            var signals = DsList.SelectedItems.OfType<Iec61850DataSetSignalViewModel>().ToList();
            ViewModel.Move(signals, delta);
            // Re-selects the moved signals so that repeated clicks keep moving the same block.
            foreach (var signal in signals) DsList.SelectedItems.Add(signal);
        }

        private void MoveUpFastClick(object sender, RoutedEventArgs e)
        {
            // The fast buttons shift by 10 positions instead of 1.
            Move(-10);
        }

        private void MoveUpClick(object sender, RoutedEventArgs e)
        {
            Move(-1);
        }

        private void MoveDownClick(object sender, RoutedEventArgs e)
        {
            Move(1);
        }

        private void MoveDownFastClick(object sender, RoutedEventArgs e)
        {
            Move(10);
        }

        private void DsList_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(!e.Key.Equals(Key.Delete) || !DsList.SelectedItems.Any()) return;
            var signals = DsList.SelectedItems.OfType<Iec61850DataSetSignalViewModel>().ToList();
            ViewModel.Remove(signals);
        }

        private void Iec61850DataSetSignalsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            SourceList.GroupDescriptors.Add(
                new GroupDescriptor<Iec61850DataSetSignalViewModel, string, int>()
                    {
                        GroupingExpression = o => o.Group,
                        GroupSortingExpression = group => group.ElementAt(0).TypeIndex,
                        SortDirection = System.ComponentModel.ListSortDirection.Ascending                                                                           
                    }
            );
        }
    }
}
