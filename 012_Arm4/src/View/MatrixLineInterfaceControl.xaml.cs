/*
 * Code-behind for a scrollable matrix of 20-pixel cells with separate row and column header panes.
 * Scrolling the main pane moves both header panes and tells the view model how many whole cells
 * the view shifted, so it can update its read-only cells. Scrolling the row pane moves the main
 * pane back, which closes the loop. Mouse positions are divided by 20 to get cell indices for
 * clicks and hover selection. The wheel scrolls horizontally when Shift is held or no vertical
 * scroll bar is shown.
 */
namespace Arm4.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using View.DigitalInterfaceUnit;

    public partial class MatrixLineInterfaceControl
    {
        private MatrixLineInterfaceViewModel ViewModel
        {
            get { return (MatrixLineInterfaceViewModel)DataContext; }
        }

        /// <summary>
        /// Last scroll position in whole cells, not pixels; only MainScrollChanged reads and
        /// updates these, so they must start at the pane's initial position.
        /// </summary>
        public int oldPosX = 0, oldPosY = 0;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public MatrixLineInterfaceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Синхронизирует списки строк и столбцов со списком ячеек
        /// </summary>
        private void MainScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (!(sender is ScrollViewer senderComponent))
                return;

            double offsetX = senderComponent.HorizontalOffset;
            double offsetY = senderComponent.VerticalOffset;

            ScrollColumns.ScrollToHorizontalOffset(offsetX);
            ScrollRows.ScrollToVerticalOffset(offsetY);

            // Pixel offsets become cell indices using the fixed 20-pixel cell size, e.g. an offset
            // of 65 gives cell 3.
            int new_x = (int)Math.Floor(offsetX / 20);
            int new_y = (int)Math.Floor(offsetY / 20);
            // If rows and columns both shift in one event, only the row shift is reported now; the
            // column shift is reported by the next event that leaves the row unchanged, because
            // oldPosX is not updated here.
            if (new_y - oldPosY != 0)
            {
                // Passes the signed row shift, the current column and the previous top row.
                ViewModel.UpdateRowReadOnlyCells((new_y - oldPosY), new_x, oldPosY);
                oldPosY = new_y;
            }
            else if (new_x - oldPosX != 0)
            {
                ViewModel.UpdateColumnReadOnlyCells((new_x - oldPosX), oldPosX, new_y);
                oldPosX = new_x;
            }
        }

        /// <summary>
        /// синхронизация списка строк с главным списком
        /// </summary>
        private void ScrollRows_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (!(sender is ScrollViewer senderComponent))
                return;

            ScrollPane.ScrollToVerticalOffset(senderComponent.VerticalOffset);
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = (Grid)sender;
            System.Windows.Point mousePoint = e.GetPosition(grid);
            // Y gives the row and X the column, e.g. a click at (X 45, Y 61) selects row 3, column
            // 2.
            int i = (int)(mousePoint.Y / 20);
            int j = (int)(mousePoint.X / 20);
            ViewModel?.Click(i, j);
            // Focuses the grid so it gets the keyboard input that follows the click.
            Keyboard.Focus(grid);
        }

        private void Pane_MouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Point mousePoint = e.GetPosition(Pane);
            ViewModel?.SetSelPos((int)(mousePoint.Y / 20), (int)(mousePoint.X / 20), new Size(0, 0));
        }

        private void ScrollPane_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var comp = (ScrollViewer)sender;

            // With a visible vertical bar and no Shift, the event is left alone so the normal
            // vertical scroll happens.
            if (comp.ComputedVerticalScrollBarVisibility == Visibility.Visible &&
                (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
                return;

            // A positive Delta (wheel away from the user) moves left, e.g. 120 shifts the view 120
            // pixels left; marking it handled stops the default vertical scroll.
            comp.ScrollToHorizontalOffset(comp.HorizontalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
