/*
 * Shows the switch units from a device configuration as a list of SwitchControlViewModel items and
 * keeps their live state current. OnUpdate rebuilds the list from the configuration, refreshes the
 * header flags and can load the switch event register into each unit from a file. OnUpdateTimer
 * then reads the Imos block on each tick and refreshes GOOSE and slow-logic signal states, reading
 * only the memory that some unit references. The previous unit and event selection is kept by
 * position across rebuilds.
 */
using Melrevio.Switch;
using Properties = Cfg.Properties;
namespace Arm4.View
{
    using Arm4.Model;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Switch;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Iec61850;
    using Melrevio.Switch;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using Properties = Cfg.Properties;

    internal class SwitchUnitsViewModel : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for SelectedItem; derived views can read it directly.
        /// </summary>
        protected SwitchControlViewModel _selectedItem;
        /// <summary>
        /// When false, OnUpdate only rebuilds the units and flags and skips loading events.
        /// </summary>
        private readonly bool _hasEventsLoad = true;
        /// <summary>
        /// When set, events are parsed from this local file and nothing is downloaded from the
        /// device.
        /// </summary>
        private string _regDstPath = null;

        #endregion Fields

        #region Constructors

        public SwitchUnitsViewModel(bool hasEventsLoad = true, string regDstPath = null)
        {
            _hasEventsLoad = hasEventsLoad;
            _regDstPath = regDstPath;
        }

        #endregion Constructors

        #region Properties


        public CustomObservableCollection<SwitchControlViewModel> Units
        {
            get;
            protected set;
        }

        public virtual SwitchControlViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // A non-null value is always taken; null is only taken when the current selection
                // is no longer in Units, so a null from the view cannot clear a valid selection.
                if (value != null || !Units.Contains(_selectedItem))
                    _selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public string SwitchSubTypeName
        {
            get;
            protected set;
        }

        public bool IsMergeSwitchResource
        {
            get;
            protected set;
        }

        public bool CanSwitchReset
        {
            get;
            protected set;
        }

        public bool SwitchResetVisible
        {
            get;
            protected set;
        }

        public bool HasUnits
        {
            // Units is null until OnUpdate first assigns it, so this must not be read before then.
            get { return Units.Any(); }
        }
        #endregion Properties

        #region Methods

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Index is turned into a list position by subtracting one; with no selection the null
            // propagates and the position falls back to 0, e.g. a selected unit with Index 3 gives
            // position 2.
            var oldIndex = SelectedItem?.Index - 1 ?? 0;
            var oldEventIndex = SelectedItem?.SelectedItem?.Index - 1 ?? 0;

            // A new collection replaces the old one, so UpdateProperty raises Units and HasUnits
            // for the view to rebind.
            Units = new CustomObservableCollection<SwitchControlViewModel>(
                config.SwitchControls.Select(x =>
                    new SwitchControlViewModel(this, x)));

            UpdateProperty(config);

            if (!_hasEventsLoad)
                return;
            var regDstFileName = string.Empty;
            // Without a preset path, the register file named after the device configuration with
            // an .rsw extension is first copied from the device folder into the local data path.
            if (_regDstPath == null)
            {
                var t200 = MainViewModel.T200Static;
                var td = t200.Connection.Description;
                var cfgFile = System.IO.Path.ChangeExtension(td.ConfigFile, ".rsw");
                var src = @"C:\switch\" + cfgFile;
                regDstFileName = td.GetDataPath(cfgFile);

                if (!ProgressView.LoadFile(t200.Connection, src, regDstFileName))
                {
                    ErrorManager.ErrorUpdate(
                        string.Format(
                            Cfg.Properties.Resources.FileUploadError,
                            src));
                    // On a failed download the new units stay shown but get no events and no
                    // selection restore.
                    return;
                }
            }

            ProgressView.Execute(Cfg.Properties.Resources.LoadingListEventsProgress, () =>
            {
                // Units that already have a DeviceSwitch come first in switch-index order, so the
                // parser fills the same objects the units display.
                var switcherList = Units
                    .Where(u => u.DeviceSwitch != null)
                    .OrderBy(u => u.SwitchControl.Switch.Index)
                    .Select(u => u.DeviceSwitch)
                    .ToList();
                
                // Configuration switches with no unit get a new DeviceSwitch, so the parser
                // receives every configured switch.
                foreach (var sw in config.SwitchList)
                    if (switcherList.All(ds => ds.CZGSwitch != sw))
                        switcherList.Add(
                            new DeviceSwitch(config, sw));
                // The preset path wins; otherwise the freshly downloaded file name is used.
                LoadFromFile(_regDstPath ?? regDstFileName, config, switcherList);

                foreach (var unit in Units.Where(u => u.DeviceSwitch != null))
                {
                    unit.UpdateEvents();
                }

            }, false);

            if (Units.Count > 0)
            {
                // If the old position is past the end of the new list, the first unit is selected
                // instead.
                SelectedItem = Units.Count > oldIndex ? Units[oldIndex] : Units.First();
                if (SelectedItem.Events != null && SelectedItem.Events.Count > oldEventIndex)
                    SelectedItem.SelectedItem = SelectedItem.Events[oldEventIndex];
            }
        }

        protected void UpdateProperty(CzgConfig2 config)
        {
            // Devices at or above this version get the PositionSignaling caption; older ones get
            // SubType.
            SwitchSubTypeName = config.CzgVersion >= (CZGVersion)"4.5.0.8"
                ? Properties.Resources.PositionSignaling
                : Properties.Resources.SubType;
            OnPropertyChanged("SwitchSubTypeName");

            IsMergeSwitchResource = config.SwitchControls.IsMergeSwitchResource;
            OnPropertyChanged("IsMergeSwitchResource");

            // Reset is allowed only when at least one control has a switch, the user holds the
            // S_SwReg permission and someone is logged in.
            CanSwitchReset = config.SwitchControls?.Any(s => s?.Switch != null) == true &&
                             MainViewModel.AllowUserPermission(Terminal200Permissions.S_SwReg) &&
                             MainViewModel.Instance.HasUser;
            OnPropertyChanged("CanSwitchReset");

            SwitchResetVisible = !MainViewModel.Instance.IsOffline;
            OnPropertyChanged("SwitchResetVisible");
            OnPropertyChanged("Units");
            OnPropertyChanged("HasUnits");
        }

        /// <summary>
        /// Any parser failure is rethrown as an InfoException carrying the parsing-error message,
        /// with the original exception as its inner exception.
        /// </summary>
        private static void LoadFromFile(string filename, CzgConfig2 config, List<DeviceSwitch> list)
        {
            try
            {
                var parser = new EventParser(config, list);
                parser.LoadReg(filename);
            }
            catch (Exception ex)
            {
                ExceptionDispatchInfo.Capture(
                        new Arm4.Model.InfoException(
                            Properties.Resources.ErrorparsingEventFile, ex))
                    .Throw();
            }
        }

        /// <summary>
        /// Reads the event register straight from device memory instead of a file, in batches,
        /// until the device reports no pending events.
        /// </summary>
        private void Load()
        {
            var t200 = MainViewModel.T200Static;
            // Clearing the pointer word first resets the register read position; any failed read
            // or write ends the whole load silently.
            if (!t200.Connection.Client.WriteWord(t200.MemoryMap.SwitchRegPtr.Address, 0))
                return;
            if (!t200.Connection.ReadMemoryIntoBlock(t200.MemoryMap.SwitchRegInfo))
                return;
            var eventParserHeader = new SwitchHeaderInfo();
            // The header supplies EventSize, used to step through the events buffer.
            eventParserHeader.Parse(t200.MemoryMap.SwitchRegInfo.Data);
            while (true)
            {
                if (!t200.Connection.ReadMemoryIntoBlock(t200.MemoryMap.SwitchRegCount))
                    return;
                var count = BitConverter.ToInt16(t200.MemoryMap.SwitchRegCount.Data, 0);
                // A count of zero or below means the register is drained.
                if (count <= 0)
                    break;
                if (!t200.Connection.ReadMemoryIntoBlock(t200.MemoryMap.SwitchRegEvents))
                    return;

                // Maps switch Index to position in Units so each event can find its unit.
                var switchIndexMap = new Dictionary<int, int>();
                for (var i = 0; i < Units.Count; i++)
                    if (Units[i].SwitchControl.Switch != null)
                        switchIndexMap.Add(Units[i].SwitchControl.Switch.Index, i);
                for (var ei = 0; ei < count; ei++)
                {
                    // EventSize counts 16-bit words, so the byte offset doubles it; e.g. EventSize
                    // 8 puts event 2 at byte 32. The version check picks the event layout.
                    var eventB = SwitchEvent.ParseEvent(
                        t200.MemoryMap.SwitchRegEvents.Data.ToList(),
                        ei * eventParserHeader.EventSize * 2,
                        eventParserHeader.EventSize,
                        t200.Config.CzgVersion >= (CZGVersion)"4.5.0.3");

                    int unitIndex;
                    // Events whose SwitchNo matches no unit are dropped.
                    if (switchIndexMap.TryGetValue(eventB.SwitchNo, out unitIndex))
                        Units[unitIndex].DeviceSwitch.AddEvent(eventB);
                }
                foreach (var unit in Units.Where(u => u.DeviceSwitch != null))
                    unit.UpdateEvents();

                // Writing zero to the count acknowledges the batch so the device can supply the
                // next one.
                if (!t200.Connection.Client.WriteWord(t200.MemoryMap.SwitchRegCount.Address, 0))
                    return;
            }
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // If the Imos block cannot be read, the GOOSE and slow-logic refreshes are skipped for
            // this tick too.
            if (!connection.ReadMemoryIntoBlock(memoryMap.Imos))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.Imos);
                return;
            }

            foreach (var unit in Units)
                unit.UpdateImosState(memoryMap.Imos);

            UpdateGooseValues(connection, memoryMap);
            UpdateSlBoolValues(connection, memoryMap);
            UpdateSlDpValues(connection, memoryMap);
        }

        private void UpdateSlDpValues(TermConnection connection, MemoryMap memoryMap)
        {
            // Slow-logic double-point states are read only on configurations where Cfg11And8003
            // holds.
            if (!MainViewModel.T200Static.Cfg11And8003)
                return;
            // Entry 0 of the signal arrays is the common state signal, entries from 1 are per
            // phase; a unit qualifies if either its common or its phase source is SlLogicDp with a
            // signal set.
            var switches = Units.Where(unit => unit.SwitchControl.StateSignalSourceType == SwitchSignalSourceType.SlLogicDp && unit.SwitchControl.OffOrDpStateSignals[0] != null ||
                                            unit.SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.SlLogicDp && unit.SwitchControl.OffOrDpStateSignals.Skip(1).Any(x => x != null)).ToList();
            if (switches.Count <= 0)
                return;
            // One read of this sub-buffer serves all qualifying units.
            var memoryBlock = memoryMap.SlowLogicSubBuffers[1][1];
            if (!connection.ReadMemoryIntoBlock(memoryBlock))
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryBlock);
            else
            {
                foreach (var unit in switches)
                    unit.UpdateSlDpState(memoryBlock);
            }
        }

        private void UpdateSlBoolValues(TermConnection connection, MemoryMap memoryMap)
        {
            if (!MainViewModel.T200Static.Cfg11And8003)
                return;
            // A boolean state needs both an off and an on signal; enable, local control and phase
            // local control each qualify on their own.
            var switches = Units.Where(unit => 
                unit.SwitchControl.StateSignalSourceType == SwitchSignalSourceType.SlLogic && unit.SwitchControl.OffOrDpStateSignals[0] != null && unit.SwitchControl.OnStateSignals[0] != null ||
                unit.SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.SlLogic && unit.SwitchControl.OffOrDpStateSignals.Skip(1).Any(x => x != null) && unit.SwitchControl.OnStateSignals.Skip(1).Any(x => x != null) ||
                unit.SwitchControl.OnOffEnableSourceType == SwitchSignalSourceType.SlLogic && (unit.SwitchControl.EnableOpenIndexes[0] != null || unit.SwitchControl.EnableCloseIndexes[0] != null) ||
                unit.SwitchControl.LocalControlSourceType == SwitchSignalSourceType.SlLogic && unit.SwitchControl.LocalControlIndexes[0] != null ||
                unit.SwitchControl.PhaseLocalControlSourceType == SwitchSignalSourceType.SlLogic && unit.SwitchControl.LocalControlIndexes.Skip(1).Any(x => x != null)).ToList();
            if (switches.Count <= 0)
                return;
            // Boolean slow-logic values come from sub-buffer [0][1], double-point ones from
            // [1][1].
            var memoryBlock = memoryMap.SlowLogicSubBuffers[0][1];
            if (!connection.ReadMemoryIntoBlock(memoryBlock))
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryBlock);
            else
            {
                foreach (var unit in switches)
                    unit.UpdateSlBoolState(memoryBlock);
            }
        }

        private void UpdateGooseValues(TermConnection connection, MemoryMap memoryMap)
        {
            // Skipped unless the configuration supports GOOSE inputs and the memory map has a
            // GOOSE values block.
            if (!MainViewModel.T200Static.Cfg10And8003 || MainViewModel.T200Static.MemoryMap.GooseSignalValues == null)
                return;
            var dictionary = new Dictionary<InGoosePacketSettings, byte[]>();
            var switches = new List<SwitchControlViewModel>();
            foreach (var goose in MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PacketSettings)
            {
                // Collects the units that reference at least one data entry of this incoming
                // packet through any state, enable or local-control source.
                var list = Units.Where(unit => unit.SwitchControl.StateSignalSourceType == SwitchSignalSourceType.InGooseDp && goose.DataEntries.Contains(unit.SwitchControl.OffOrDpStateSignals[0]) ||
                                               (unit.SwitchControl.StateSignalSourceType == SwitchSignalSourceType.InGooseBool && 
                                                goose.DataEntries.Contains(unit.SwitchControl.OffOrDpStateSignals[0]) && goose.DataEntries.Contains(unit.SwitchControl.OnStateSignals[0])) ||
                                               unit.SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.InGooseDp &&
                                                unit.SwitchControl.OffOrDpStateSignals.Skip(1).Intersect(goose.DataEntries).Any() ||
                                               unit.SwitchControl.PhaseStateSignalSourceType == SwitchSignalSourceType.InGooseBool &&
                                                unit.SwitchControl.OffOrDpStateSignals.Skip(1).Intersect(goose.DataEntries).Any() &&
                                                unit.SwitchControl.OnStateSignals.Skip(1).Intersect(goose.DataEntries).Any() ||
                                               (unit.SwitchControl.OnOffEnableSourceType == SwitchSignalSourceType.InGooseBool && 
                                                (goose.DataEntries.Contains(unit.SwitchControl.EnableOpenIndexes[0]) || goose.DataEntries.Contains(unit.SwitchControl.EnableCloseIndexes[0]))) ||
                    (unit.SwitchControl.LocalControlSourceType == SwitchSignalSourceType.InGooseBool && goose.DataEntries.Contains(unit.SwitchControl.LocalControlIndexes[0])) ||
                    (unit.SwitchControl.PhaseLocalControlSourceType == SwitchSignalSourceType.InGooseBool && unit.SwitchControl.LocalControlIndexes.Skip(1).Intersect(goose.DataEntries).Any())).ToList();
                if (list.Count > 0)
                {
                    // Each packet owns 256 shorts starting at Index*256*2 bytes; only its used
                    // part is read, e.g. 5 entries of size 1 give ceil(2.5) = 3.
                    if (!connection.ReadMemoryWithOffsetAndSize(memoryMap.GooseSignalValues, goose.Index * 256 * sizeof(short), (int)(Math.Ceiling(((double)goose.DataEntries.Count * goose.SizeSignalInBuffer) / 2))))
                    {
                        ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.GooseSignalValues);
                        // One failed packet read aborts the whole update, so no unit is refreshed
                        // on this tick.
                        return;
                    }
                    // The data is copied because the same block is reused for the next packet
                    // read.
                    dictionary.Add(goose, memoryMap.GooseSignalValues.Data.ToArray());
                    // Union keeps each unit once even when it references several packets.
                    switches = switches.Union(list).ToList();
                }
            }
            // Each unit picks its own values from the per-packet buffers.
            foreach (var unit in switches)
                unit.UpdateGooseState(dictionary);
        }
        #endregion Methods
    }
}
