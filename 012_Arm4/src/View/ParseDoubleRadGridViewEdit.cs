/*
 * Normalizes clipboard text pasted into columns whose bound property is a double.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public static class ParseDoubleRadGridViewEdit
    {
        public static void Attach(RadGridView control)
        {
            control.PastingCellClipboardContent += ControlOnPastingCellClipboardContent;
        }

        private static void ControlOnPastingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            if (e.Cell.Column is GridViewDataColumn c && c.DataMemberBinding != null)
            {
                var propType = e.Cell.Item.GetType().GetProperty(c.DataMemberBinding.Path.Path)?.PropertyType;
                // Text that Utility.TryParseDouble cannot parse is passed on unchanged. Otherwise
                // the parsed number is turned back into text with double.ToString, which uses the
                // current culture, before the grid converts it.
                if (propType == typeof(double) && Model.Utility.TryParseDouble(e.Value.ToString(), out var val))
                {
                    e.Value = val.ToString();
                }
            }
        }
    }
}
