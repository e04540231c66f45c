/*
 * Code-behind for a WPF control that shows incoming GOOSE data entries as a matrix: a row list, a
 * pane of cells, column headers and an outer main scroll viewer. The scroll handlers keep the
 * list, the pane and the headers in step and snap vertical offsets to whole rows of
 * UserFont.Instance.Height. Mouse positions on the pane are turned into row and column indexes and
 * passed to the view model. Copy, paste and replace commands share one static list of copied
 * entries, so every instance of the control in the process sees it. A paste is checked against the
 * packet's entry limit and APDU size before the view model inserts it. Resize handlers fit the
 * list and pane heights to whole rows plus a 17-pixel scrollbar allowance.
 */
namespace Melrevio.CZGWpfPresentation.Views.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG2.Iec61850;
    using Melrevio.CZGWpfPresentation.ViewModels;
    using Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose;
    using Melrevio.Common;

    /// <summary>
    ///     Логика взаимодействия для MatrixInGooseControl.xaml
    /// </summary>
    public partial class MatrixInGooseControl
    {
        /// <summary>
        ///     Copied InGoosePacketDataEntry-ies.
        /// </summary>
        private static List<InGoosePacketDataEntry> _copiedInGoosePacketDataEntry = new List<InGoosePacketDataEntry>();

        /// <summary>
        ///     Предыдущее вертикальное смещение прокрутки.
        /// </summary>
        private double _mainScrollVerticalOffsetOld;

        /// <summary>
        /// </summary>
        public MatrixInGooseControl()
        {
            this.InitializeComponent();
            // The minimum height is scaled by the font scale, so a scale of 1.5 gives 150 instead
            // of 100.
            this.FirstRow.MinHeight = 100.0 * ScaleFromSizeFont.Instance.Scale;
        }

        /// <summary>
        ///     Модель.
        /// </summary>
        private MatrixInGooseViewModel ViewModel
        {
            get
            {
                // A DataContext of any other type throws here, and no DataContext gives null. Some
                // handlers check for null and others call members directly.
                return (MatrixInGooseViewModel)this.DataContext;
            }
        }

        /// <summary>
        ///     Обработка прокрутки.
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void MainScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (!(sender is ScrollViewer scrollViewer))
            {
                return;
            }

            // The horizontal offset is passed to ScrollColumns so the column headers follow the
            // cells sideways.
            var scrollX = scrollViewer.HorizontalOffset;
            var scrollY = scrollViewer.VerticalOffset;

            var scrollYHeight = UserFont.Instance.Height; // Y-высота
            this.ScrollColumns.ScrollToHorizontalOffset(scrollX);

            // Near the bottom, when the viewport end (less a 16-pixel allowance) reaches the full
            // rows height, the offset is snapped down to a row start. For example, a height of 20
            // and scrollY 130 give rowIndex 6 and offset 120.
            if (this.ViewModel != null && scrollY + scrollViewer.ViewportHeight - 16.0 >= this.ViewModel.RowsHeight)
            {
                var rowIndex = (int)(scrollY / scrollYHeight);
                this.ScrollPane.ScrollToVerticalOffset(rowIndex * scrollYHeight);
            }
            else if (scrollY % scrollYHeight != 0)
            {
                // The offset lies between rows. A downward move of less than one row since the
                // last snapped offset rounds up to the next row, and anything else rounds down.
                // With height 20 and an old offset of 100, scrollY 105 gives delta 5 and snaps to
                // 120, while scrollY 95 gives delta -5 and snaps to 100.
                var delta = scrollY - this._mainScrollVerticalOffsetOld;
                var rowsOffset = (int)(scrollY / scrollYHeight);

                this._mainScrollVerticalOffsetOld = (rowsOffset + (delta > 0 && delta < scrollYHeight ? 1 : 0)) * scrollYHeight;
                this.ScrollPane.ScrollToVerticalOffset(this._mainScrollVerticalOffsetOld);
            }
            else
            {
                // An aligned offset is stored as the new reference. The list's inner ScrollViewer
                // gets the offset in rows rather than pixels, so 120 with height 20 becomes 6.
                this._mainScrollVerticalOffsetOld = scrollY;
                this.GetScrollRows().ScrollToVerticalOffset(scrollY / scrollYHeight);
            }
        }

        /// <summary>Gets Scroll rows.</summary>
        /// <returns>The System.Windows.Controls.ScrollViewer.</returns>
        private ScrollViewer GetScrollRows()
        {
            // Expects the list template's first visual child to be a Decorator wrapping the
            // ScrollViewer. If the child is not a Decorator or has no ScrollViewer inside, the
            // result is null.
            var border = VisualTreeHelper.GetChild(this.RowsList, 0) as Decorator;
            return border?.Child as ScrollViewer;
        }

        /// <summary>
        /// Scroll poitions rows lists.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Параметры события.</param>
        private void ScrollRows_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = this.GetScrollRows();
            if (scrollViewer == null)
            {
                return;
            }

            // Converts the list's row-based offset back to pixels for the pane. With height 20,
            // row 6 becomes 120, the reverse of the division in MainScrollChanged.
            this.ScrollPane.ScrollToVerticalOffset(scrollViewer.VerticalOffset * UserFont.Instance.Height);
        }

        /// <summary>
        /// Обработка события нажатия левой кнопки мыши в правой панели.
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var pane = (Grid)sender;
            var point = e.GetPosition(pane);
            // Both coordinates are divided by the same font height, so the cells are square. A
            // point at (45, 130) with height 20 gives row 6 and column 2.
            var row = (int)(point.Y / UserFont.Instance.Height);
            var column = (int)(point.X / UserFont.Instance.Height);

            this.ViewModel.Click(row, column);

            // Focus moves to the pane so that keyboard commands and key events reach it after a
            // click.
            Keyboard.Focus(pane);
        }

        /// <summary>
        /// Обработка события входа мыши в правую панель.
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void Pane_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // The selection box is shown only while the mouse is over the pane, and
                // Pane_MouseLeave hides it again.
                this.ViewModel.SelBoxVisible = true;
            }
        }

        /// <summary>
        /// Обработка события ухода мыши из правой панели.
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void Pane_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.SelBoxVisible = false;
            }
        }

        /// <summary>
        /// Обработка события движения мыши в правой панели.
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void Pane_MouseMove(object sender, MouseEventArgs e)
        {
            var point = e.GetPosition(this.Pane);
            // The first two arguments are the absolute row and column. The third subtracts the
            // pane's vertical scroll offset to give the row counted from the visible top. With Y
            // 130, offset 40 and height 20 that is row 6 and visible row 4.
            this.ViewModel.SetSelPos((int)(point.Y / UserFont.Instance.Height), (int)(point.X / UserFont.Instance.Height), (int)((point.Y - this.ScrollPane.VerticalOffset) / UserFont.Instance.Height));
        }

        /// <summary>
        /// Обработка колесика мышки в правой панели.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Параметры события.</param>
        private void ScrollPane_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // In a small control the wheel moves the outer viewer instead of the pane. Delta is
            // positive when the wheel turns away from the user, so subtracting it scrolls up.
            // Marking the event handled stops the pane from scrolling as well.
            if (this.IsSmallControllSize)
            {
                this.MainScrollViewer.ScrollToVerticalOffset(this.MainScrollViewer.VerticalOffset - e.Delta);
                e.Handled = true;
                return;
            }

            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            // With no vertical scrollbar, or with Shift held, the wheel scrolls sideways.
            // Otherwise the event is left unhandled, so the normal vertical scroll happens.
            if (scrollViewer.ComputedVerticalScrollBarVisibility != Visibility.Visible || (Keyboard.Modifiers & ModifierKeys.Shift) != 0)
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - e.Delta);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Обработка движения мыши над группами.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Параметры события.</param>
        private void GroupsBoxMouseMove(object sender, MouseEventArgs e)
        {
            // Marking the move handled keeps ordinary ancestor MouseMove handlers from receiving
            // it as it bubbles.
            e.Handled = true;
        }

        /// <summary>The rows list_ on selection changed.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void RowsList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rows dropped from a multi-item selection get IsSelected cleared here. A single
            // removed item is not reset by this block.
            if (e.RemovedItems.Count > 1)
            {
                foreach (MatrixRowViewModel item in e.RemovedItems)
                {
                    item.IsSelected = false;
                }
            }

            // The static OnDelete flag is used once: while it is set, every selected row is
            // deselected and the flag is cleared. Otherwise the selected rows are marked
            // IsSelected so the view model matches the list.
            if (Iec61850InGooseSettingsViewModel.OnDelete)
            {
                this.RowsList.SelectedItems.OfType<MatrixRowViewModel>().ToList().ForEach(r => r.IsSelected = false);
                Iec61850InGooseSettingsViewModel.OnDelete = false;
            }
            else if (this.ViewModel != null)
            {
                this.RowsList.SelectedItems.OfType<MatrixRowViewModel>().ToList().ForEach(r => r.IsSelected = true);
            }
        }

        #region Commands

        /// <summary>
        ///     Обработка команды копирования при активном выделении (CtrlC)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void CtrlCCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy needs a non-empty list selection. When validity is supported, none of the
            // entries to copy may carry IsValidity; DeForCopy already drops rows whose own
            // IsValidity is set.
            e.CanExecute = this.RowsList != null && this.RowsList.SelectedItems.Count > 0 && (!this.ViewModel.ValiditySupported || this.DeForCopy.All(x => !x.IsValidity));
        }

        /// <summary>
        ///     Обработка команды копирования при активном выделении (CtrlCommand.Executed)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void CtrlCCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.SaveCopiedInGoosePacketDataEntry();
        }

        /// <summary>
        ///     Обработка команды копирования при активном выделении (RightClick)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void RightClickCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.RowsList != null && this.RowsList.SelectedItems.Count > 0 && (!this.ViewModel.ValiditySupported || this.DeForCopy.All(x => !x.IsValidity));
        }

        /// <summary>
        ///     Входящие сигналы для копирования.
        /// </summary>
        private List<InGoosePacketDataEntry> DeForCopy
        {
            get
            {
                // Selection is read from the view model rows' IsSelected flags, not from the
                // ListBox. Rows without a DataEntry, and validity rows, are skipped, and each call
                // builds a new list.
                return this.ViewModel.Rows.Where(r => r.IsSelected && r.DataEntry != null && !r.IsValidity).Select(r => r.DataEntry).ToList();
            }
        }

        /// <summary>
        ///     Сохранить InGoosePacketDataEntry-ies.
        /// </summary>
        private void SaveCopiedInGoosePacketDataEntry()
        {
            // Replaces any earlier copied set. Because the field is static, a paste in another
            // instance of the control uses these entries.
            _copiedInGoosePacketDataEntry = this.DeForCopy;
        }

        /// <summary>
        ///     Обработка команды копирования при активном выделении (RightClick)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void RightClickCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.SaveCopiedInGoosePacketDataEntry();
        }

        /// <summary>
        ///     Обработка команды вставки (CtrlV)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void CtrlVPasteCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste is enabled whenever something has been copied, whatever the current selection.
            e.CanExecute = _copiedInGoosePacketDataEntry.Any();
        }

        /// <summary>
        ///     Обработка команды вставки (CtrlV)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void CtrlVPasteCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.PasteCopiedInGoosePacketDataEntry();
        }

        /// <summary>
        /// Проверка размера Гусы.
        /// </summary>
        /// <param name="count">Размер.</param>
        /// <param name="replace">Размер.</param>
        /// <returns>true, если норма.</returns>
        private bool CheckPasteGooseSize(int count, bool replace = false)
        {
            var goose = this.ViewModel.Owner.CurrentInGoosePacketSettingsViewModel.GoosePacketSettings;
            // The count argument is added to the number of copied entries and compared with the
            // packet maximum. With 10 passed, 3 copied and a maximum of 12, the error is shown and
            // false is returned.
            if (_copiedInGoosePacketDataEntry.Count + count > goose.MaxDataEntryCount)
            {
                Common.ShowError(Properties.Resources.InGoosePacketSettingsViewModel_DataEntryCountError, goose.MaxDataEntryCount);
                return false;
            }

            // The byte-size check runs only when the configuration has a GOOSE size section.
            if (this.ViewModel.CzgConfig.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
            {
                // The size returned for a null list is added to the size of the copied entries to
                // estimate the resulting APDU size.
                var s = goose.GetSizeInGoose((List<InGoosePacketDataEntry>)null) + goose.GetSizeInGoose(_copiedInGoosePacketDataEntry);
                if (replace)
                {
                    // For a replace, entries with Index from count up to count plus the copied
                    // count will be overwritten, so their size is subtracted. Three copied entries
                    // at index 4 remove indexes 4, 5 and 6.
                    var exist = this.ViewModel.InGoosePacketSettings.DataEntries.Where(sign => sign.Index >= count && sign.Index < count + _copiedInGoosePacketDataEntry.Count).ToList();
                    s -= goose.GetSizeInGoose(exist);
                }

                if (s > this.ViewModel.CzgConfig.LZGConfig.SizeGooseInOutMsg.MaxGooseApduSizeOutMsg)
                {
                    Common.ShowError(Properties.Resources.OperationInGooseMessageCancelled, this.ViewModel.CzgConfig.LZGConfig.SizeGooseInOutMsg.MaxGooseApduSizeOutMsg);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///     Вставка InGoosePacketDataEntry-ies из памяти.
        /// </summary>
        private void PasteCopiedInGoosePacketDataEntry()
        {
            // The current item count serves both as the size-check argument and as the append
            // index when nothing is selected.
            var count = this.RowsList.Items.Count;
            if (_copiedInGoosePacketDataEntry.Any())
            {
                if (!this.CheckPasteGooseSize(count))
                {
                    return;
                }
            }

            var goose = this.ViewModel.Owner.CurrentInGoosePacketSettingsViewModel.GoosePacketSettings;
            var tempInGoosePacketDataEntry = _copiedInGoosePacketDataEntry;

            // With fixed encoding, entries of type none are dropped and one warning is shown if
            // any were found. The size check above had already run on the full copied list.
            if (goose.FixedEncoding)
            {
                var noneSignals = tempInGoosePacketDataEntry.Where(item => item.DataType == InGoosePacketDataEntryType.none).ToList();
                tempInGoosePacketDataEntry = tempInGoosePacketDataEntry.Where(item => !noneSignals.Contains(item)).ToList();
                if (noneSignals.Any())
                {
                    Common.ShowWarning(CZGLib.Properties.Resources.SignalsOfTypeNoneNotInserted);
                }
            }

            // Pasted entries go just after the first selected item, or at the end when nothing is
            // selected. With the first selected row at index 2, insertion starts at 3.
            var index = this.RowsList.SelectedItems.Count == 0 ? count : this.RowsList.SelectedIndex + 1;
            var addDataEntryList = this.ViewModel.PasteDataEntryList(index, tempInGoosePacketDataEntry);
            this.ViewModel.OnUpdate();

            // Rows are matched by reference to the entries returned by PasteDataEntryList and
            // deselected. The assigned-column and entry-count displays are then refreshed.
            this.ViewModel.Rows.Where(r => addDataEntryList.Any(d => ReferenceEquals(d, r.DataEntry))).ToList().ForEach(r => r.IsSelected = false);
            this.ViewModel.UpdateAssignedInGoosesColumns();
            this.ViewModel.Owner.CurrentInGoosePacketSettingsViewModel.UpdateDataEntryCount();
        }

        /// <summary>
        ///     Обработка команды вставки (RightClick)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void RightClickReplaceCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Replace needs something copied and exactly one selected row, whose index is where
            // overwriting starts.
            e.CanExecute = _copiedInGoosePacketDataEntry.Any() && this.RowsList.SelectedItems.Count == 1;
        }

        /// <summary>
        ///     Обработка команды вставки (RightClick)
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Параметры события.</param>
        private void RightClickReplaceCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var index = this.RowsList.SelectedIndex;

            if (_copiedInGoosePacketDataEntry.Any())
            {
                // The selected index is passed as the count argument with replace set, so
                // CheckPasteGooseSize subtracts the sizes of the entries being overwritten.
                if (!this.CheckPasteGooseSize(index, true))
                {
                    return;
                }
            }

            var goose = this.ViewModel.Owner.CurrentInGoosePacketSettingsViewModel.GoosePacketSettings;
            var tempInGoosePacketDataEntry = _copiedInGoosePacketDataEntry;
            // The same fixed-encoding filter as in paste applies, removing none-typed entries with
            // a warning.
            if (goose.FixedEncoding)
            {
                var noneSignals = tempInGoosePacketDataEntry.Where(item => item.DataType == InGoosePacketDataEntryType.none).ToList();
                tempInGoosePacketDataEntry = tempInGoosePacketDataEntry.Where(item => !noneSignals.Contains(item)).ToList();
                if (noneSignals.Any())
                {
                    Common.ShowWarning(CZGLib.Properties.Resources.SignalsOfTypeNoneNotInserted);
                }
            }

            var addDataEntryList = this.ViewModel.ReplaceDataEntryList(index, tempInGoosePacketDataEntry);
            this.ViewModel.OnUpdate();

            // Unlike paste, the rows written by a replace are left selected.
            this.ViewModel.Rows.Where(r => addDataEntryList.Any(d => ReferenceEquals(d, r.DataEntry))).ToList().ForEach(r => r.IsSelected = true);
            this.ViewModel.UpdateAssignedInGoosesColumns();
            this.ViewModel.Owner.CurrentInGoosePacketSettingsViewModel.UpdateDataEntryCount();
        }

        #endregion Commands

        /// <summary>
        /// The matrix in goose control_ on size changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void MatrixInGooseControl_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Heights are refitted first, and then the list's current width is passed to the view
            // model.
            this.UpdateMainScrollViewer();
            if (this.ViewModel != null)
            {
                this.ViewModel.MainListActualWidth = this.RowsList.ActualWidth;
            }
        }

        /// <summary>
        /// The rows list_ on size changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void RowsList_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }

            this.ViewModel.MainListActualWidth = this.RowsList.ActualWidth;

            // The scaled minimum height is reapplied on each list resize before the list-box
            // columns are rebuilt.
            this.FirstRow.MinHeight = 100.0 * ScaleFromSizeFont.Instance.Scale;
            this.ViewModel.UpdateListBoxColumns();
        }

        /// <summary>
        /// The list box_ on mouse right button up.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void ListBox_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The view model rebuilds the context menu contents when the right button is released
            // over the list.
            this.ViewModel.UpdateContextMenu();
        }

        /// <summary>
        ///     Is small controll size.
        /// </summary>
        private bool IsSmallControllSize => this.UserControl.ActualHeight < this.FirstRow.Height.Value + 40.0;

        /// <summary>
        /// The first row_ on size changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void FirstRow_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A change in the first row's size changes the space left below it, so the list and
            // pane heights are refitted.
            this.UpdateMainScrollViewer();
        }

        /// <summary>
        /// The update main scroll viewer.
        /// </summary>
        private void UpdateMainScrollViewer()
        {
            // 17 pixels are reserved for a horizontal scrollbar. With a row height of 20 and 130
            // pixels available, r is floor(113 / 20) = 5 and h is 117. The list gets 117 plus the
            // index row height plus 2.
            int wScroll = 17;
            if (this.RowDefinition1.ActualHeight >= UserFont.Instance.Height + wScroll)
            {
                var r = Math.Floor((this.RowDefinition1.ActualHeight - wScroll) / UserFont.Instance.Height); // строк
                var h = r * UserFont.Instance.Height + wScroll;
                this.RowsList.Height = h + (this.ViewModel?.IndexRowHeight ?? 0) + 2;
                this.ScrollPane.Height = h;
            }
            else
            {
                // When less than one row plus the scrollbar fits, the pane is not refitted and
                // instead grows by 17 on each call.
                this.ScrollPane.Height = this.ScrollPane.Height + wScroll;
            }

            // In a small control both outer scrollbars are forced visible; otherwise they appear
            // only when needed.
            this.MainScrollViewer.VerticalScrollBarVisibility = this.MainScrollViewer.HorizontalScrollBarVisibility = this.IsSmallControllSize ? ScrollBarVisibility.Visible : ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// Обработка колесика мышки при маленьком окне .
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Параметры события.</param>
        private void RowsList_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel over the list is redirected to the outer viewer only when the control is
            // small. Otherwise the list scrolls itself.
            if (!this.IsSmallControllSize)
            {
                return;
            }

            this.MainScrollViewer.ScrollToVerticalOffset(this.MainScrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// The grid splitter colmn 0_ on drag delta.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void GridSplitterColmn0_OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // When the first row and the pane together exceed the control height, the first row is
            // shrunk by 17 pixels and the splitter drag is cancelled.
            if (this.FirstRow.ActualHeight + this.ScrollPane.ActualHeight > this.UserControl.ActualHeight)
            {
                this.FirstRow.Height = new GridLength(this.FirstRow.ActualHeight - 17.0);
                this.GridSplitterColmn0.CancelDrag();
            }
        }
    }
}
