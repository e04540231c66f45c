/*
 * Supplies default layout settings for line-interface parameter pages: no setting groups, units
 * and descriptions visible, and a minimum name column width of 220. Subclasses override these
 * values, and LineInterfacesList stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Arm4.View.DigitalInterfaceUnit
{
    interface IParametersBase1
    {
        bool SettingGroupsEnabled { get; }
        bool UnitsVisible { get; }
        bool DescrVisible { get; }
        int ColumnNameMinWidth { get; }
    }

    class ParametersLineInterfaceViewModelBase : PageViewModel, IParametersBase1
    {
        public virtual bool SettingGroupsEnabled { get => false; }
        public virtual bool UnitsVisible { get => true; }
        public virtual bool DescrVisible { get => true; }
        public virtual int ColumnNameMinWidth { get => 220; }
        public List<ParameterLineInterfaceViewModelBase> LineInterfacesList { get; set; }
    }
}
