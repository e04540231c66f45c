using System;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// Utility class for conrols 
    /// </summary>
    internal class ControlUtils
    {
        /// <summary>
        /// Выделяет ячейку radGridView, над которой открыто контекстное меню
        /// </summary>
        public static void RadContextMenuOpened(object menu)
        {
            var cell = ((RadContextMenu)menu).GetClickedElement<GridViewCell>();
            // If nothing was clicked the null comparison is false. With several rows already
            // selected, the multi-selection is left untouched, so the menu acts on all of them.
            if (cell?.ParentRow.ParentOfType<RadGridView>().SelectedItems.Count <= 1)
            {
                // Clearing the selection first leaves the clicked cell as the single selection.
                cell.ParentRow.ParentOfType<RadGridView>().SelectedItems.Clear();
                cell.ParentRow.IsSelected = true;
                cell.IsSelected = true;
                cell.IsCurrent = true;
            }
        }

        /// <summary>
        /// Выделяет элемент radTreeView, над которым открыто контекстное меню
        /// </summary>
        public static void RadTreeContextMenuOpened(object menu)
        {
            var item = ((RadContextMenu)menu).GetClickedElement<RadTreeViewItem>();
            // As with grids, a multi-selection of two or more items is left as is.
            if (item?.ParentTreeView.SelectedItems.Count <= 1)
            {
                item.ParentTreeView.SelectedItems.Clear();
                item.IsSelected = true;
            }
        }

        public static bool SelectOnClick(MouseButtonEventArgs e)
        {
            // If the source is not a FrameworkElement, clicked is null. Whether ParentOfType
            // accepts null is not shown here.
            var clicked = e.OriginalSource as System.Windows.FrameworkElement;
            var row = clicked.ParentOfType<GridViewRow>();
            if (row == null)
                return false;
            row.IsSelected = true;
            return true;
        }

        /// <summary>
        /// Прокручивает radGridView по горизонтали колесом мыши, если нет вертикальной прокрутки или нажата клавиша Shift
        /// </summary>
        /// <param name="grid">таблица</param>
        /// <param name="e">событие</param>
        public static void GridHorizontalScroll(RadGridView grid, MouseWheelEventArgs e)
        {
            var scroller = grid.GetChildrenByType<System.Windows.Controls.ScrollViewer>().FirstOrDefault();
            if (scroller == null)
                return;
            // Without Shift, a visible vertical scrollbar keeps the wheel for vertical scrolling.
            if (scroller.ComputedVerticalScrollBarVisibility == System.Windows.Visibility.Visible && !Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                return;
            // Delta is +120 per notch up, so scrolling up moves left by 120 pixels.
            scroller.ScrollToHorizontalOffset(scroller.HorizontalOffset - e.Delta);
            // Marking the event handled stops the grid from also scrolling vertically.
            e.Handled = true;
        }
    }
}
