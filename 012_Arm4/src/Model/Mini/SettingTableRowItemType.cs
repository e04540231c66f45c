namespace Arm4.Model.Mini
{
    /// <summary>
    /// Kind of a settings table row: constant int, constant string, setting or DSP setting.
    /// </summary>
    internal enum SettingTableRowItemType
    {
        none,
        CONST_INT,
        CONST_STRING,
        SETTING,
        DSP_SETTING,
    }
}
