/*
 * Code-behind for a view that edits the data entries of an incoming GOOSE packet: a Telerik grid
 * lists the entries, and a scrolling pane beside it draws them as 20-unit cells. The grid's scroll
 * viewer is found only after Loaded, and from then on the grid's and the pane's vertical offsets
 * are kept in step, with the pane snapped to whole rows. Mouse positions on the pane become row
 * and column numbers for the view model's selection box and clicks. Copy, paste and replace share
 * one static list of copied entries across every instance of the view, and paste and replace check
 * entry count and message size before the view model changes the packet.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Melrevio.CZGLib.CZG2.Iec61850;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

#endregion

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850InGooseDataView.xaml
    /// </summary>
    public partial class Iec61850InGooseDataView
    {
        /// <summary>
        /// Static, so entries copied in one instance of the view can be pasted into another; it
        /// starts empty, which keeps paste and replace disabled until a copy is made.
        /// </summary>
        private static List<InGoosePacketDataEntry> _copiedInGoosePacketDataEntry = new List<InGoosePacketDataEntry>();

        /// <summary>
        /// Stays null until the Loaded handler finds it, so every use goes through ?. and the grid
        /// simply does not follow the pane before that.
        /// </summary>
        private GridViewScrollViewer _dataGridScrollViewer;

        /// <summary>
        /// Last row-aligned vertical offset of the pane, kept so MainScrollChanged can tell which
        /// way the user is scrolling.
        /// </summary>
        private double mainScrollVerticalOffsetOld;

        /// <summary>
        /// The hard cast throws if DataContext holds any other type; a null DataContext gives null,
        /// which the mouse handlers guard against with ?. and null checks.
        /// </summary>
        private Iec61850InGoosePacketViewModel ViewModel => (Iec61850InGoosePacketViewModel)DataContext;

        public Iec61850InGooseDataView()
        {
            InitializeComponent();

            DataGrid.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged));
        }

        private void Iec61850InGooseDataView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The scroll viewer is part of the grid's template, so it can only be found once the
            // control is loaded; if none is found, the pane never follows the grid.
            _dataGridScrollViewer = DataGrid.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();

            if (_dataGridScrollViewer != null) _dataGridScrollViewer.ScrollChanged += OnScrollChanged;
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollView = (ScrollViewer)sender;
            // Copies the grid's vertical offset to the pane so the cell rows stay beside their
            // grid rows.
            ScrollPane.ScrollToVerticalOffset(scrollView.VerticalOffset);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                // Commits a pending cell edit only when an item was deselected, so an edit is not
                // left open on a row that is no longer selected.
                DataGrid.CommitEdit();
            }
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            // Free slots left in the packet, for example a maximum of 64 with 60 entries gives 4.
            int count = ViewModel.Packet.MaxDataEntryCount - ViewModel.Packet.DataEntries.Count;
            InGooseDataEntryAdditionView window = new InGooseDataEntryAdditionView(ViewModel.Packet, count, !ViewModel.Packet.FixedEncoding) { Owner = Application.Current?.MainWindow };
            var res = DialogService.ShowDialog(window);

            // Entries are added only if both the dialog service and the window itself report true.
            if (res == true && window.DialogResult == true) ViewModel.Add(window.ViewModel.DataType, window.ViewModel.DataEntryCount);
        }

        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Delete();
        }

        private void MainScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer pane = sender as ScrollViewer;

            if (pane is null) return;

            double horizontalOffset = pane.HorizontalOffset;
            double verticalOffset = pane.VerticalOffset;
            // The 20-unit size serves as both row height and column width here.
            int cellHeight = 20;

            ScrollColumns.ScrollToHorizontalOffset(horizontalOffset);
            // Number of columns up to the right edge of the view, for example width 400 at offset
            // 100 gives 500 / 20 + 1 = 26.
            ViewModel.ColumnManager.UpdateShowColumn((int)((ScrollColumns.ActualWidth + horizontalOffset) / cellHeight) + 1);

            // When less than one row of content is left below the viewport, and the pane is not at
            // the top, both views jump to the end; for example RowsHeight 400, viewport 200 and
            // offset 185 leave 15.
            if (ViewModel.RowsHeight - (verticalOffset + pane.ViewportHeight) < cellHeight && Math.Abs(verticalOffset) > double.Epsilon)
            {
                ScrollPane.ScrollToVerticalOffset(ViewModel.RowsHeight);
                _dataGridScrollViewer?.ScrollToVerticalOffset(ViewModel.RowsHeight);
            }
            else if (Math.Abs(verticalOffset % cellHeight) > double.Epsilon)
            {
                // Direction is measured against the last aligned offset, not against the previous
                // raw offset.
                double delta = verticalOffset - mainScrollVerticalOffsetOld;
                int intPart = (int)(verticalOffset / cellHeight);
                // Snaps a partial offset to a row boundary in the direction of travel: 47 reached
                // from 40 gives (2 + 1) * 20 = 60, reached from 60 gives 2 * 20 = 40. No
                // movement, or a jump of more than one row, rounds down to 40.
                mainScrollVerticalOffsetOld = (intPart + (Math.Abs(delta) < double.Epsilon || Math.Abs(delta) > cellHeight ? 0 : Math.Max(0, Math.Sign(delta)))) * cellHeight;

                // Only the pane moves here; the grid is moved in the last branch, once the offset
                // is a whole number of rows.
                ScrollPane.ScrollToVerticalOffset(mainScrollVerticalOffsetOld);
            }
            else
            {
                // The offset is already row-aligned, so it is recorded as the new reference and
                // the grid is moved to match it.
                mainScrollVerticalOffsetOld = verticalOffset;
                _dataGridScrollViewer?.ScrollToVerticalOffset(verticalOffset);
            }
        }

        private void Pane_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = (Grid)sender;
            Point point = e.GetPosition(grid);

            // Maps the click to a 20-unit cell, for example the point (45, 61) gives row 3 and
            // column 2.
            int row = (int)(point.Y / 20);
            int column = (int)(point.X / 20);

            ViewModel?.Click(row, column);
            // Gives the grid keyboard focus so that key input after the click goes to the pane.
            Keyboard.Focus(grid);
        }

        private void Pane_MouseEnter(object sender, MouseEventArgs e)
        {
            if (ViewModel != null) ViewModel.SelBoxVisible = true;
        }

        private void Pane_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ViewModel != null) ViewModel.SelBoxVisible = false;
        }

        private void Pane_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = e.GetPosition((UIElement)sender);

            double topSelRowDiff = 0;

            // Part of a row hidden above the top of the view: offset 47 gives 47 - 40 = 7, and an
            // aligned offset gives 0.
            if (Math.Abs(ScrollPane.VerticalOffset % 20) > double.Epsilon) topSelRowDiff = ScrollPane.VerticalOffset - (int)(ScrollPane.VerticalOffset / 20) * 20;

            // Passes the cell under the pointer, then the row counted from the visible top, for
            // example Y 130 at offset 47 gives (130 + 7 - 47) / 20 = 4, then the partial-row shift
            // plus one.
            ViewModel?.SetSelPos((int)(point.Y / 20), (int)(point.X / 20), (int)((point.Y + topSelRowDiff - ScrollPane.VerticalOffset) / 20), topSelRowDiff + 1);
        }

        private void ScrollPane_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = (ScrollViewer)sender;

            // With a vertical scroll bar shown and Shift not held, the wheel keeps its normal
            // vertical scrolling; otherwise it scrolls sideways, and marking the event handled
            // stops the default vertical scroll.
            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible && !(Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))) return;

            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - e.Delta);

            e.Handled = true;
        }

        private void DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            ViewModel.IsDefaultValueVisible = !ViewModel.IsDefaultValueVisible;
        }

        private void EditSignalNameClick(object sender, RoutedEventArgs e)
        {
            InGooseEditBlockCircuitsDialog window = new InGooseEditBlockCircuitsDialog { Owner = Application.Current?.MainWindow };
            var res = DialogService.ShowDialog(window);

            if (res == true && window.ViewModel.IsChanged)
            {
                window.ViewModel.SaveNewName();
                // After the names are saved, the columns are rebuilt from the shared configuration
                // and the view model is refreshed so the new names appear.
                ViewModel.ColumnManager.InitColumn(MainViewModel.T200Static.Config);
                ViewModel.Update();
            }
        }


        #region Copy-Paste for InGoosePacketDataEntry

        #region Copy-Paste in grid
        private void CtrlCCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy needs a selected grid row, even though the entries are taken from the view
            // model's SelectedItems.
            e.CanExecute = DataGrid.SelectedItem != null;
        }

        private void CtrlCCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SaveCopiedInGoosePacketDataEntry();
        }
        #endregion
        #region Copy-Paste by right click

        private void RightClickCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = DataGrid.SelectedItem != null;
        }

        private void RightClickCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SaveCopiedInGoosePacketDataEntry();
        }

        private void SaveCopiedInGoosePacketDataEntry()
        {
            // Each copy replaces the previous list entirely, and entries whose IsValidity is true
            // are left out, so a selection made only of such entries leaves nothing to paste.
            _copiedInGoosePacketDataEntry = ViewModel.SelectedItems.Select(item => item.Entry).Where(entry => !entry.IsValidity).ToList();
        }

        private void RightClickPasteCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste also needs a user who is logged in, and the event is marked handled so no
            // outer binding decides the result.
            e.CanExecute = _copiedInGoosePacketDataEntry.Any() && MainViewModel.Instance.HasUser;
            e.Handled = true;
        }

        private void RightClickPasteCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PasteCopiedInGoosePacketDataEntry();
        }

        private void PasteCopiedInGoosePacketDataEntry()
        {
            // Works on a copy so that the filtering below never changes the stored list.
            var copiedInGoosePacketDataEntry = _copiedInGoosePacketDataEntry.ToList();
            var sizeGooseInOutMsg = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg;

            if (copiedInGoosePacketDataEntry.Any())
            {
                // With fixed encoding, entries of type none are dropped; if nothing else is left,
                // the user is warned and nothing is pasted.
                bool addingInitValue = ViewModel.Packet.FixedEncoding && copiedInGoosePacketDataEntry.Any(item => item.DataType == InGoosePacketDataEntryType.none);
                if (addingInitValue)
                {
                    copiedInGoosePacketDataEntry = copiedInGoosePacketDataEntry.Where(item => item.DataType != InGoosePacketDataEntryType.none).ToList();
                    if (!copiedInGoosePacketDataEntry.Any())
                    {
                        Message.Warning(Melrevio.CZGLib.Properties.Resources.SignalsOfTypeNoneNotInserted);
                        return;
                    }
                }

                // Counts rows shown in the grid: 60 rows plus 5 copied is 65, above a maximum of
                // 64, so the paste is refused.
                if (copiedInGoosePacketDataEntry.Count + DataGrid.Items.Count > ViewModel.Packet.MaxDataEntryCount)
                {
                    Message.Error(string.Format(Cfg.Properties.Resources.CountInputsTheRange, ViewModel.Packet.MaxDataEntryCount));
                    return;
                }

                // The size check runs only when the configuration has a GOOSE size section; the
                // packet's current size plus the size of the copied types must stay within the
                // maximum APDU size.
                if (sizeGooseInOutMsg.ExistsGooseSizeSection &&
                    ViewModel.Packet.GetSizeInGooseWithParams() + sizeGooseInOutMsg.CalcSumSize(copiedInGoosePacketDataEntry.Select(d => d.DataType), ViewModel.Packet.FixedEncoding) > MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    return;
                }

                // The warning about dropped entries comes only after every check has passed, and
                // the remaining entries are still pasted.
                if (addingInitValue) Message.Warning(Melrevio.CZGLib.Properties.Resources.SignalsOfTypeNoneNotInserted);

                // Insert position is the Index of the selected row, or 0 with no selection.
                int entryCounter = ((Iec61850InGoosePacketEntryViewModel)DataGrid.SelectedItem)?.Index ?? 0;

                ViewModel.PasteDataEntryList(entryCounter, copiedInGoosePacketDataEntry);
            }
        }
        #endregion

        #region Replace by right click
        private void RightClickReplaceCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Replace needs copied entries and a grid selection, but unlike paste it does not
            // check for a logged-in user.
            e.CanExecute = _copiedInGoosePacketDataEntry.Any() && DataGrid.SelectedItems.Count > 0;
        }

        private void RightClickReplaceCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var copiedInGoosePacketDataEntry = _copiedInGoosePacketDataEntry.ToList();

            bool addingInitValue = ViewModel.Packet.FixedEncoding && copiedInGoosePacketDataEntry.Any(item => item.DataType == InGoosePacketDataEntryType.none);
            if (addingInitValue)
            {
                copiedInGoosePacketDataEntry = copiedInGoosePacketDataEntry.Where(item => item.DataType != InGoosePacketDataEntryType.none).ToList();
                if (!copiedInGoosePacketDataEntry.Any())
                {
                    Message.Warning(Melrevio.CZGLib.Properties.Resources.SignalsOfTypeNoneNotInserted);
                    return;
                }
            }

            // Index is reduced by one and held at 0 or above, so a selected row with Index 3
            // starts the replacement at position 2.
            int entryCounter = Math.Max(((Iec61850InGoosePacketEntryViewModel)DataGrid.SelectedItem).Index - 1, 0);

            // Limits the end of the replaced run: a start of 62 with 3 copied entries is 65, above
            // a maximum of 64.
            if (copiedInGoosePacketDataEntry.Count + entryCounter > ViewModel.Packet.MaxDataEntryCount)
            {
                Message.Error(string.Format(Cfg.Properties.Resources.CountInputsTheRange, ViewModel.Packet.MaxDataEntryCount));
                return;
            }

            if (MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
            {
                var typesList = ViewModel.Packet.DataEntries.Select(d => d.DataType).ToList();
                // Entries that can be overwritten, cut off at the end of the list: with 10
                // entries, a start of 8 and 5 copied entries, 2 are removed and 5 added, giving 13
                // types.
                int replaceCount = entryCounter + copiedInGoosePacketDataEntry.Count > typesList.Count ? typesList.Count - entryCounter : copiedInGoosePacketDataEntry.Count;

                typesList.RemoveRange(entryCounter, replaceCount);
                typesList.AddRange(copiedInGoosePacketDataEntry.Select(d => d.DataType));
                // Sums the header size and every remaining type to get the message size after the
                // replacement, then compares it with the limit.
                int sizeSum = MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg.CalcAllSize(ViewModel.Packet.GetHeaderInGooseSize(), typesList, ViewModel.Packet.FixedEncoding);

                if (sizeSum > MainViewModel.T200Static.Config.LZGConfig.SizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Message.Error(Cfg.Properties.Resources.ExceededMaximumSizeOfInGooseMessage);
                    return;
                }
            }

            if (addingInitValue) Message.Warning(Melrevio.CZGLib.Properties.Resources.SignalsOfTypeNoneNotInserted);
            ViewModel.ReplaceDataEntryList(entryCounter, copiedInGoosePacketDataEntry);
        }
        #endregion
        #endregion
    }
}
