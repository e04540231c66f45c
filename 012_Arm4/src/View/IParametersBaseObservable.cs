/*
 * Mirrors IParametersBase, except that Settings is an ObservableCollection, which raises change
 * notifications when items are added or removed.
 */
using System.Collections.ObjectModel;

namespace Arm4.View
{
    interface IParametersBaseObservable
    {
        ObservableCollection<ParameterViewModelBase> Settings { get; set; }
        bool SettingGroupsEnabled { get; }
        bool UnitsVisible { get; }
        bool DescrVisible { get; }
        int ColumnNameMinWidth { get; }
    }
}
