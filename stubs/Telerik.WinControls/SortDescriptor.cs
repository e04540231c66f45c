// Stand-in for Telerik UI for WinForms (not served by any registry): a sort on one property.
using System.ComponentModel;

namespace Telerik.WinControls.Data
{
    public class SortDescriptor
    {
        public string PropertyName { get; set; }
        public ListSortDirection Direction { get; set; }
    }
}
