/*
 * Row item kinds for a setting table; none is the zero default.
 */
namespace Arm4.Model.Mini
{
    internal enum SettingTableRowItemType
    {
        none,
        CONST_INT,
        CONST_STRING,
        SETTING,
        DSP_SETTING,
    }
}
