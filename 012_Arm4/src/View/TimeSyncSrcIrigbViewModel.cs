/*
 * Presents the SynchSrcIRIGB time-sync source as a combobox parameter. Values starts with a None
 * entry holding null, then lists the sync sources whose SourceFlag is set and that the soft
 * configuration reports as available. GetValue and SetValue read and write SynchSrcIRIGB. Setting
 * raises Value and IsChanged, so the row's display and change mark update.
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
    class TimeSyncSrcIrigbViewModel : ParameterViewModel, IComboboxSetting
    {
        public IEnumerable Values
        {
            get
            {
                // The None entry comes first, so the source can be left unselected.
                var res = new List<Item>
                {
                    new Item () {Name = Cfg.Properties.Resources.None, Value = null}
                };
                res.AddRange(MainViewModel.T200Static.Config.LZGConfig.SyncSourceList
                    .Where(source => source.SourceFlag &&
                    MainViewModel.T200Static.Config.Soft.CheckAvailabilitySyncSource(source))
                    .Select(i => new Item() {Name = i.Name, Value = i}).ToList());
                return res;
            }
        }

        public TimeSyncSrcIrigbViewModel(string group, string name, object value = null, string unit = "", string descr = "")
            : base(group, name, value, unit, descr)
        {
        }

        public override object GetValue(int index)
        {
            return MainViewModel.T200Static.Config.Soft.SynchSrcIRIGB;
        }

        public override void SetValue(int index, object value)
        {
            // Choosing the None entry passes null into this cast and assignment.
            MainViewModel.T200Static.Config.Soft.SynchSrcIRIGB = (LzgSyncSource) value;
            OnPropertyChanged("Value");
            OnPropertyChanged("IsChanged");
        }

        public override bool GetChanged(int index)
        {
            return MainViewModel.T200Static.Config.Soft.SynchSrcIRIGB_Param.IsChanged;
        }
    }
}
