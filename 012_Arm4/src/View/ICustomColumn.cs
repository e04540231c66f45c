/*
 * Column header text and tooltip, plus property names for change, enabled and tooltip values.
 */
namespace Arm4.View
{
    interface ICustomColumn
    {
        string ChangedPropertyName { get; set; }
        string EnabledPropertyName { get; set; }
        string HeaderText { get; set; }
        string ToolTipPropertyName { get; set; }
        string HeaderToolTip { get; set; }
    }
}
