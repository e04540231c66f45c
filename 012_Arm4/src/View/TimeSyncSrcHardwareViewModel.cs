/*
 * Presents the hardware time-sync source as a combobox parameter. Values lists the sync sources
 * whose SourceFlag is false and that the soft configuration reports as available, with no empty
 * entry. The list is rebuilt on every read. GetValue and SetValue read and write SynchSrcHardware,
 * and setting raises Value and IsChanged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    class TimeSyncSrcHardwareViewModel : ParameterViewModel, IComboboxSetting
    {
        public IEnumerable Values
        {
            get
            {
                // Sources with SourceFlag set are excluded here and offered by the SynchSrcIRIGB
                // selector instead.
                var query = MainViewModel.T200Static.Config.LZGConfig.SyncSourceList
                    .Where(source => !source.SourceFlag &&
                    MainViewModel.T200Static.Config.Soft.CheckAvailabilitySyncSource(source))
                    .Select(i => new { Name = i.Name, Value = i }).ToList();
                return query;
            }
        }

        public TimeSyncSrcHardwareViewModel(string group, string name, object value = null, string unit = "", string descr = "")
            : base(group, name, value, unit, descr)
        {
        }

        public override object GetValue(int index)
        {
            return MainViewModel.T200Static.Config.Soft.SynchSrcHardware;
        }

        public override void SetValue(int index, object value)
        {
            // The cast throws if the selected value is not an LzgSyncSource.
            MainViewModel.T200Static.Config.Soft.SynchSrcHardware = (LzgSyncSource) value;
            OnPropertyChanged("Value");
            OnPropertyChanged("IsChanged");
        }

        public override bool GetChanged(int index)
        {
            return MainViewModel.T200Static.Config.Soft.SynchSrcHardware_Param.IsChanged;
        }
    }
}
