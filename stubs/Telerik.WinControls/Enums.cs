// Stand-in for Telerik UI for WinForms (not served by any registry): enumerations the parts name.
namespace Telerik.WinControls
{
    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }
}
