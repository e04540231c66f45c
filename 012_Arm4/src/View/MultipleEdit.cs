/*
 * Bulk edit for RadGridView rows: with Ctrl held, a value written to one row is copied to the
 * other rows. Attach does this for edits that end with a bool value; controls elsewhere call
 * HandleMultiEdit directly. Each target property is found by reflection from the binding's simple
 * property path.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Arm4.Model;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public static class MultipleEdit
    {
        public static void Attach(RadGridView grid)
        {
            grid.CellEditEnded += GridOnCellEditEnded;
        }
        private static void GridOnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            // Only bool edits made while Ctrl alone is held are copied; edits of any other type
            // stay on the edited row.
            if (System.Windows.Forms.Control.ModifierKeys != System.Windows.Forms.Keys.Control || !(e.NewData is bool)) return;
            HandleMultiEdit(e.NewData, e.Cell.DataColumn.DataMemberBinding, e.Cell.DataContext, (RadGridView)sender);
        }

        public static void HandleMultiEdit(object value, Binding binding, object currentItem, RadGridView grid)
        {
            try
            {
                var typeOfItems = currentItem.GetType();
                var prop = typeOfItems.GetProperty(binding.Path.Path);
                foreach (var item in (System.Collections.IEnumerable)grid.ItemsSource)
                {
                    // Rows are compared by reference; the edited row already holds the value from
                    // its own edit.
                    if (item == currentItem) continue;
                    // When the grid is grouped, only rows whose values match the edited row for
                    // every group member are changed: grouped by Block with the edited row in
                    // Block 2, only Block 2 rows change.
                    if (Enumerable.Any(Enumerable.Cast<Telerik.Windows.Data.GroupDescriptor>(grid.GroupDescriptors), d => !typeOfItems.GetProperty(d.Member).GetValue(currentItem, null).Equals(typeOfItems.GetProperty(d.Member).GetValue(item, null))))
                        continue;

                    prop.SetValue(item, value, null);
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the loop and is logged. This includes a path that does not
                // name a property of the item, and a missing ItemsSource. Rows set before the
                // exception keep their new value.
                Logging.Error(ex);
            }
        }
    }
}
