/*
 * Code-behind for a grid of 20-pixel cells. It turns mouse clicks, mouse movement and the arrow
 * and space keys into row and column indices for OffMatrixPageViewModel. It also keeps the
 * ScrollColumns and ScrollRows viewers aligned with the main scroll viewer. The view model is read
 * from DataContext on every access, and most handlers skip their work when it is unset. The two
 * dialog handlers open modal windows that share the same view model, then call Update once those
 * windows close.
 */
namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Логика взаимодействия для OffMatrixControl.xaml
    /// </summary>
    public partial class OffMatrixControl : UserControl
    {
        /// <summary>
        /// Ссылка модель представления
        /// </summary>
        private OffMatrixPageViewModel ViewModel => (OffMatrixPageViewModel) this.DataContext;

        /// <summary>
        /// Ссылка на окно OffMatrixOutputs
        /// </summary>
        public OffMatrixOutputsView OffMatrixOutputs => new OffMatrixOutputsView(this.ViewModel);
        /// <summary>
        /// Конструктор
        /// </summary>
        public OffMatrixControl()
        {
            this.InitializeComponent();
        }
        private void MainScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only a ScrollViewer sender carries offsets to copy; any other sender is ignored.
            if (!(sender is ScrollViewer scrollViewer)) return;

            var left = scrollViewer.HorizontalOffset;
            var top = scrollViewer.VerticalOffset;

            // ScrollColumns follows only horizontal movement and ScrollRows only vertical
            // movement, so each stays lined up with the pane along its own axis.
            this.ScrollColumns.ScrollToHorizontalOffset(left);
            this.ScrollRows.ScrollToVerticalOffset(top);
        }
        private void ScrollRows_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (!(sender is ScrollViewer scrollViewer)) return;

            var top = scrollViewer.VerticalOffset;

            // Vertical scrolling in ScrollRows is copied onto ScrollPane, so dragging the rows
            // moves the pane with them.
            this.ScrollPane.ScrollToVerticalOffset(top);
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var grid = (Grid)sender;
            var pos = e.GetPosition(grid);

            // Each cell is 20 pixels square, so integer division maps the position to indices: a
            // click at X=45, Y=130 gives row 6, column 2.
            var row = (int)(pos.Y/20);
            var col = (int)(pos.X / 20);

            this.ViewModel?.Click(row, col);

            // Focus moves to the grid so that later arrow and space keys are delivered to it.
            Keyboard.Focus(grid);
        }
        private void Pane_MouseEnter(object sender, MouseEventArgs e)
        {
            // The selection box shows while the mouse is over the pane and hides again when the
            // mouse leaves.
            if (this.ViewModel != null) this.ViewModel.SelBoxVisible = true;
        }
        private void Pane_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.ViewModel != null) this.ViewModel.SelBoxVisible = false;
        }
        private void Pane_MouseMove(object sender, MouseEventArgs e)
        {
            var pos = e.GetPosition(this.Pane);
            // Uses the same 20-pixel mapping as a click, and passes along the size GroupsBorder
            // requested in its last measure pass.
            this.ViewModel?.SetSelPos((int)(pos.Y / 20), (int)(pos.X / 20), this.GroupsBorder.DesiredSize);
        }
        private void ScrollPane_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (ScrollViewer) sender;
            // With a vertical bar shown and Shift not held, the wheel keeps its normal vertical
            // scrolling; otherwise it scrolls sideways.
            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible &&
                (Keyboard.Modifiers & ModifierKeys.Shift) == 0) return;

            // Delta is positive when the wheel turns away from the user, so one notch of +120
            // moves the view 120 pixels to the left.
            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - e.Delta);

            // Marking the event handled stops the default vertical scroll from also running.
            e.Handled = true;
        }

        private void UIElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.ViewModel == null) return;
            // Arrow keys move the selected cell by one, and any limits on the indices are left to
            // the view model. Each key shows the selection box again and marks the event handled
            // so it goes no further.
            switch (e.Key)
            {
                case Key.Down:
                    this.ViewModel.SelectedRowIndex++;
                    this.ViewModel.SelBoxVisible = true;
                    e.Handled = true;
                    break;
                case Key.Up:
                    this.ViewModel.SelectedRowIndex--;
                    this.ViewModel.SelBoxVisible = true;
                    e.Handled = true;
                    break;
                case Key.Left:
                    this.ViewModel.SelectedColumnIndex--;
                    this.ViewModel.SelBoxVisible = true;
                    e.Handled = true;
                    break;
                case Key.Right:
                    this.ViewModel.SelectedColumnIndex++;
                    this.ViewModel.SelBoxVisible = true;
                    e.Handled = true;
                    break;
                case Key.Space:
                    // Space acts like a mouse click on the currently selected cell.
                    this.ViewModel.Click(this.ViewModel.SelectedRowIndex, this.ViewModel.SelectedColumnIndex);
                    this.ViewModel.SelBoxVisible = true;
                    e.Handled = true;
                    break;
                default: break;
            }
        }
        private void OutputsShowDialog(object sender, RoutedEventArgs e)
        {
            // The dialog edits this same view model instance, and being owned by the main window
            // keeps it in front of that window.
            var wnd = new OffMatrixOutputsView(this.ViewModel);
            wnd.Owner = Application.Current.MainWindow;
            DialogService.ShowDialog(wnd);
            // Update runs after the modal dialog closes, whatever result it returned.
            this.ViewModel.Update();
        }
        private void InputsShowDialog(object sender, RoutedEventArgs e)
        {
            var wnd = new OffMatrixInputsSelectionView(this.ViewModel);
            wnd.Owner = Application.Current.MainWindow;
            DialogService.ShowDialog(wnd);
            this.ViewModel.Update();
        }
    }
}
