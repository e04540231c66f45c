/*
 * Scrolls the grid to a newly added item each time its item collection reports an Add.
 */
using System.Collections.Specialized;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public static class ScrollToNewItemBehavior
    {
        public static void Attach(RadGridView control)
        {
            control.Items.CollectionChanged += (sender, args) =>
            {
                if (args.Action == NotifyCollectionChangedAction.Add)
                {
                    // Only the first added item is targeted, and the grid must have at least one
                    // column.
                    control.ScrollIntoViewAsync(args.NewItems[0], control.Columns[0], null);
                }
            };
        }
    }
}
