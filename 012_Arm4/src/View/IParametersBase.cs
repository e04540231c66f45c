/*
 * A settings list, three visibility or enable flags, and a minimum name-column width.
 */
using System.Collections.Generic;

namespace Arm4.View
{
    interface IParametersBase
    {
        List<ParameterViewModelBase> Settings { get; set; }
        bool SettingGroupsEnabled { get; }
        bool UnitsVisible { get; }
        bool DescrVisible { get; }
        int ColumnNameMinWidth { get; }
    }
}
