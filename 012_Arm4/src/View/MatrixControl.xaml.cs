/*
 * Code-behind of a matrix grid made of 20-unit cells, with separate scroll areas for the column
 * and row headers. Scroll handlers keep the headers aligned with the main pane. Mouse handlers
 * turn pointer positions into cell indices for the MatrixPageViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for MatrixControl.xaml
    /// </summary>
    public partial class MatrixControl : UserControl
    {
        private MatrixPageViewModel ViewModel => (MatrixPageViewModel)DataContext;

        public MatrixControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies the sender's offsets to the headers: the horizontal offset to the column header
        /// and the vertical offset to the row header.
        /// </summary>
        private void MainScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (!(sender is ScrollViewer))
                return;
            double horizontalOffset = ((ScrollViewer)sender).HorizontalOffset;
            double verticalOffset = ((ScrollViewer)sender).VerticalOffset;
            ScrollColumns.ScrollToHorizontalOffset(horizontalOffset);
            ScrollRows.ScrollToVerticalOffset(verticalOffset);
        }

        /// <summary>
        /// Scrolling the row header moves the main pane vertically so the rows stay aligned with
        /// it.
        /// </summary>
        private void ScrollRows_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (!(sender is ScrollViewer))
                return;
            double verticalOffset = ((ScrollViewer)sender).VerticalOffset;
            ScrollPane.ScrollToVerticalOffset(verticalOffset);
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = (Grid)sender;
            Point position = e.GetPosition(grid);
            // Cells are 20 units square, so dividing and truncating gives the index. For example,
            // a click at X=45, Y=10 selects row 0, column 2.
            int row = (int)(position.Y / 20.0);
            int col = (int)(position.X / 20.0);

            ViewModel?.Click(row, col);
            // Focusing the grid lets its keyboard handling receive keys after a click.
            Keyboard.Focus(grid);
        }

        private void Pane_MouseEnter(object sender, MouseEventArgs e)
        {
            if (ViewModel != null)
                ViewModel.SelBoxVisible = true;
        }

        private void Pane_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ViewModel != null)
                ViewModel.SelBoxVisible = false;
        }

        private void Pane_MouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(Pane);
            // Uses the same 20-unit division as clicks, and also passes the groups border's
            // desired size.
            ViewModel?.SetSelPos((int)(position.Y / 20.0), (int)(position.X / 20.0),
                GroupsBorder.DesiredSize);
        }

        private void ScrollPane_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (ScrollViewer)sender;
            // With a visible vertical scroll bar and no Shift, the wheel keeps its default
            // vertical scrolling. Otherwise it scrolls horizontally by subtracting Delta, so
            // wheeling up moves left, and marks the event handled to suppress the default.
            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
                return;

            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
