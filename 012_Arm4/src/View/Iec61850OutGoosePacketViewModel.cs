using Melrevio.Base.Extensions;
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Syrotec.AltFXtension;
using Cfg.Properties;

namespace Arm4.View
{
    class Iec61850OutGoosePacketViewModel : Iec61850GoosePacketViewModel
    {
        public OutGoosePacketSettings Packet { get; }

        /// <summary>
        /// Parent view model. ValidationControlBlockName scans its Items for sibling out-GOOSE
        /// packets.
        /// </summary>
        Iec61850OutGooseViewModel Owner;
        
        TimeSpanParamViewModel _gooseSendingPeriod;
        TimeSpanParamViewModel _gooseSendingMinPeriod;
        ParameterRangeViewModel<int> _vLanPriority;
        ParameterComboBoxViewModel<int> _networkInterfaceIndex;
        ParameterComboBoxViewModel<GooseClassType> _сlassGoose;
        ParameterRangeViewModel<int> _messageGooseMinPeriodCount;
        BoolParameterCheckBoxViewModel _doubleIncreasePeriodEnabled;
        ParameterRangeViewModel<int> _messageGooseDoubleIncreasePeriodCount;

        public override string Name => Packet.Title;

        /// <summary>
        /// Rebuilt on each read: a leading "none" entry whose value is an empty string, then every
        /// configured data set with its name used as both label and value.
        /// </summary>
        public IEnumerable OutDataSetNameItems 
        {
            get
            {
                var values = new List<NameValuePair<string, string>> { new NameValuePair<string, string>("none", string.Empty) };
                values.AddRange(MainViewModel.T200Static.Config.Iec61850Settings.DataSets.Select(ds => new NameValuePair<string, string>(ds.Name, ds.Name)));
                return values;
            }
        }

        public bool GooseSendingPeriodChanged => _gooseSendingPeriod.IsChanged[0];

        public int GooseSendingPeriod
        {
            // The time-span wrapper holds a boxed double. Casting to int truncates the fraction,
            // so 12.7 ms reads as 12.
            get { return (int)(double)_gooseSendingPeriod.GetValue(0); }
            set
            {
                _gooseSendingPeriod.SetValue(0, (double)value);
                OnPropertyChanged(nameof(GooseSendingPeriod));
                OnPropertyChanged(nameof(GooseSendingPeriodChanged));
            }
        }


        public bool GooseSendMinPeriodChanged => _gooseSendingMinPeriod?.IsChanged[0] ?? false;

        public int GooseSendingMinPeriod
        {
            // Reads 0 when the extended parameter set was not created in the constructor.
            get { return _gooseSendingMinPeriod == null ? 0 : (int)(double)_gooseSendingMinPeriod.GetValue(0); }
            set
            {
                _gooseSendingMinPeriod.SetValue(0, (double)value);
                OnPropertyChanged(nameof(GooseSendingMinPeriod));
                OnPropertyChanged(nameof(GooseSendMinPeriodChanged));
            }
        }

        public bool VlanPriorityChanged => _vLanPriority.IsChanged[0];

        public int VLanPriority
        {
            get { return (int)_vLanPriority.GetValue(0); }
            set
            {
                _vLanPriority.SetValue(0, value);
                OnPropertyChanged(nameof(VLanPriority));
                OnPropertyChanged(nameof(VlanPriorityChanged));
            }
        }

        public bool NetWorkInterfaceChanged => _networkInterfaceIndex?.IsChanged[0] ?? false;

        public int NetworkInterface
        {
            get { return _networkInterfaceIndex == null ? -1 : (int)_networkInterfaceIndex.GetValue(0); }
            set
            {
                _networkInterfaceIndex.SetValue(0, value);
                OnPropertyChanged(nameof(NetworkInterface));
                OnPropertyChanged(nameof(NetWorkInterfaceChanged));
            }
        }

        /// <summary>
        /// Reports a change only when a known data set is selected. While "none" is shown, the flag
        /// stays false even if the parameter changed.
        /// </summary>
        public bool OutDataSetNameChanged => !string.IsNullOrEmpty(OutDataSetName) && Packet.DataSetName_Param.IsChanged;

        public string OutDataSetName
        {
            get
            {
                // A stored name that matches no configured data set reads as empty, so the
                // combobox shows "none" for unset or stale names.
                return MainViewModel.T200Static.Config.Iec61850Settings.DataSets.Any(d => d.Name == Packet.DataSetName) ? Packet.DataSetName : string.Empty;
            }
            set
            {
                // A data set already used by a report block cannot also feed an out-GOOSE packet.
                // The throw happens before anything is stored, so the packet keeps its old name.
                if (MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks.Any(x => x.DataSetName == value))
                    throw new ValidationException(Resources.Iec61850OutGoosePacketViewModel_DataSets_for_ReportBlocks_and_OutGoose_must_be_different);
                // The empty value of the "none" entry is stored as null rather than as an empty
                // string.
                Packet.DataSetName = !string.IsNullOrEmpty(value) ? value : null;
                OnPropertyChanged(nameof(OutDataSetName));
                OnPropertyChanged(nameof(OutDataSetNameChanged));
            }
        }

        /// <summary>
        /// Null when the interface wrapper is absent.
        /// </summary>
        public IEnumerable NetworkInterfaceIndexItems => _networkInterfaceIndex?.Values;

        public GooseClassType СlassGoose
        {
            // Reads the class through the wrapper over GooseClass_Param, or returns the enum
            // default when that wrapper is absent.
            get { return _сlassGoose == null ? default(GooseClassType) : (GooseClassType)_сlassGoose.GetValue(0); }
            set
            {
                // The change goes through Packet.SetClass rather than the wrapper. Every
                // class-related property is then announced so that bindings re-read AppID,
                // periods, counts and the double-increase settings.
                Packet.SetClass(value);

                OnPropertyChanged(nameof(СlassGoose));
                OnPropertyChanged(nameof(ApplicationId));
                OnPropertyChanged(nameof(ApplicationIdDec));
                OnPropertyChanged(nameof(ApplicationIdChanged));
                OnPropertyChanged(nameof(GooseSendingPeriod));
                OnPropertyChanged(nameof(GooseSendingMinPeriod));
                OnPropertyChanged(nameof(GooseSendingPeriodChanged));
                OnPropertyChanged(nameof(GooseSendMinPeriodChanged));
                OnPropertyChanged(nameof(MessageGooseMinPeriodCount));
                OnPropertyChanged(nameof(MessageGooseMinPeriodCountChanged));
                OnPropertyChanged(nameof(DoubleIncreasePeriodEnabled));
                OnPropertyChanged(nameof(DoubleIncreasePeriodEnabledChanged));
                OnPropertyChanged(nameof(MessageGooseDoubleIncreasePeriodCountChanged));
                OnPropertyChanged(nameof(MessageGooseDoubleIncreasePeriodCount));
                OnPropertyChanged(nameof(MessageGooseDoubleIncreasePeriodCountEnabled));
            }
        }

        public IEnumerable ClassGooseItems => _сlassGoose?.Values;

        public override string ApplicationId
        {
            get { return _applicationId.GetValue(0).ToString(); }
            set
            {
                int appId;
                // NumberStyles.HexNumber accepts bare hex digits only, with no "0x" prefix. A
                // non-null result from ValidatingRangeApplicationId is the range text placed into
                // the error message.
                if (!int.TryParse(value, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out appId))
                    throw new ValidationException(Resources.TheValueIsNotAHexNumber);
                var rangeError = Packet.ValidatingRangeApplicationId(appId, true);
                if (rangeError != null)
                    throw new ValidationException(string.Format(Resources.ValueNotInRange0, rangeError));

                // When In reports appId among the AppIDs of other packets with the same multicast
                // MAC (compared case-insensitively), a replacement is searched downward from appId
                // to 1. The chosen value is the first one that no packet in the list uses,
                // including this packet, and it is written as uppercase hex. Example: 5 clashes
                // and the list holds 5 and 4, so the new value is "3". If every value from 1 to
                // appId is taken, FirstOrDefault yields 0 and the text becomes "0".
                if (appId.In(MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.PacketSettingsList.Where(x => x != Packet && x.MulticastMacAddress.Equals(Packet.MulticastMacAddress, StringComparison.OrdinalIgnoreCase)).Select(x => x.ApplicationId)))
                    value = Enumerable.Range(1, appId).Reverse().FirstOrDefault(x => MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.PacketSettingsList.All(p => p.ApplicationId != x)).ToString("X");

                // The hex and decimal wrappers both sit on ApplicationId_Param, so both views are
                // announced to keep them in step.
                _applicationId.SetValue(0, value);
                OnPropertyChanged(nameof(ApplicationId));
                OnPropertyChanged(nameof(ApplicationIdDec));
                OnPropertyChanged(nameof(ApplicationIdChanged));
            }
        }

        public override string ApplicationIdDec
        {
            get { return _applicationIdDec.GetValue(0).ToString(); }
            set
            {
                int appId;
                // Parses as a decimal number using the current culture.
                if (!int.TryParse(value, out appId))
                    throw new ValidationException(Resources.TheValueIsNotADecNumber);

                var rangeError = Packet.ValidatingRangeApplicationId(appId, false);
                if (rangeError != null)
                    throw new ValidationException(string.Format(Resources.ValueNotInRange0, rangeError));

                // Unlike the hex setter, a clash here does not search for a free value. The value
                // reverts to the packet's current AppID, so the edit is dropped without an error.
                if (appId.In(MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.PacketSettingsList.Where(x => x != Packet && x.MulticastMacAddress.Equals(Packet.MulticastMacAddress, StringComparison.OrdinalIgnoreCase)).Select(x => x.ApplicationId)))
                    value = Packet.ApplicationId.ToString();

                _applicationIdDec.SetValue(0, value);
                OnPropertyChanged(nameof(ApplicationIdDec));
                OnPropertyChanged(nameof(ApplicationId));
                OnPropertyChanged(nameof(ApplicationIdChanged));
            }
        }

        public bool MessageGooseMinPeriodCountChanged => _messageGooseMinPeriodCount?.IsChanged[0] ?? false;

        public int MessageGooseMinPeriodCount
        {
            get
            {
                // The nullable cast yields null when the wrapper is absent, and the count then
                // reads 0.
                return (int?)_messageGooseMinPeriodCount?.GetValue(0) ?? 0;
            }
            set
            {
                _messageGooseMinPeriodCount.SetValue(0, value);
                OnPropertyChanged(nameof(MessageGooseMinPeriodCount));
                OnPropertyChanged(nameof(MessageGooseMinPeriodCountChanged));
            }
        }


        public bool DoubleIncreasePeriodEnabledChanged => _doubleIncreasePeriodEnabled?.IsChanged[0] ?? false;
        public bool DoubleIncreasePeriodEnabled
        {
            get
            {
                return (bool?)_doubleIncreasePeriodEnabled?.GetValue(0) ?? false;
            }
            set
            {
                _doubleIncreasePeriodEnabled.SetValue(0, value);
                OnPropertyChanged(nameof(DoubleIncreasePeriodEnabled));
                OnPropertyChanged(nameof(DoubleIncreasePeriodEnabledChanged));
                // Also announced because the count's editability is the inverse of this flag.
                OnPropertyChanged(nameof(MessageGooseDoubleIncreasePeriodCountEnabled));
            }
        }

        public bool MessageGooseDoubleIncreasePeriodCountChanged => _messageGooseDoubleIncreasePeriodCount?.IsChanged[0] ?? false;

        /// <summary>
        /// The double-increase message count is editable only while doubling is switched off.
        /// </summary>
        public bool MessageGooseDoubleIncreasePeriodCountEnabled => !DoubleIncreasePeriodEnabled;

        public int MessageGooseDoubleIncreasePeriodCount
        {
            get
            {
                return (int?)_messageGooseDoubleIncreasePeriodCount?.GetValue(0) ?? 0;
            }
            set
            {
                _messageGooseDoubleIncreasePeriodCount.SetValue(0, value);
                OnPropertyChanged(nameof(MessageGooseDoubleIncreasePeriodCount));
                OnPropertyChanged(nameof(MessageGooseDoubleIncreasePeriodCountChanged));
            }
        }


        public Iec61850OutGoosePacketViewModel(Iec61850OutGooseViewModel iec61850OutGooseViewModel, OutGoosePacketSettings packet)
            : base(packet)
        {
            Owner = iec61850OutGooseViewModel;
            Packet = packet;
            // Hex and decimal wrappers over the same parameter, both limited to 0..0xBFFF
            // (0..49151).
            _applicationId = new RangeParamHexViewModel(packet.ApplicationId_Param, 0, 0xBFFF, null, string.Format(Resources.HeaderApplicationIdName0, "AppID"), "hex");
            _applicationIdDec = new ParameterRangeViewModel<int>(packet.ApplicationId_Param, 0, 0xBFFF, null, string.Format(Resources.HeaderApplicationIdName0, "AppID"));
            // The upper limit comes from the configuration's limits table.
            _gooseConfigurationVersion = new ParameterRangeViewModel<int>(packet.GooseConfigurationVersion_Param, 0, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Iec61850GooseOutParams5.Max, null, string.Format(Resources.GooseConfigverion0, "ConfRev"));
            // Minimum and maximum are passed as lambdas, so they are read from Packet when needed
            // rather than fixed here.
            _gooseSendingPeriod = new TimeSpanParamViewModel(Packet.GooseSendingPeriod_Param, TimeSpanParamViewModel.Component.Milliseconds, () => Packet.GetGooseSendingPeriodMin, () => Packet.GetGooseSendingPeriodMax, null, unit: Resources.UnitMs);
            // VLAN priority is the three-bit 802.1Q priority field, hence 0..7.
            _vLanPriority = new ParameterRangeViewModel<int>(packet.VLanPriority_Param, 0, 7, null, Resources.VLanPriorityName);
            if (MainViewModel.T200Static.Config.CzgVersion < "5.0.0.1")
            {
                var ethernetInterfacesAll = MainViewModel.T200Static.Config.InterfaceList.GetEthernetInterfaces();

                // Only enabled Ethernet interfaces are offered, but each keeps its index in the
                // full list, so the stored value points into all interfaces. Example: eth0
                // enabled, eth1 disabled, eth2 enabled gives the items (eth0, 0) and (eth2, 2).
                _networkInterfaceIndex = new ParameterComboBoxViewModel<int>(packet.NetworkInterfaceIndex_Param,
                ethernetInterfacesAll.Where(e => e.Enable).Select(e => new NameValuePair<string, int>(e.Name, ethernetInterfacesAll.IndexOf(e))).ToList(),
                  null, Resources.NetworkInterface);
            }
            // Applies the same report-block rule as the OutDataSetName setter to edits made
            // through the inherited data set wrapper.
            _dataSetName.BeforeChange = val =>
            {
                if (MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks.Any(t => t.DataSetName == val))
                    throw new ValidationException(Resources.ValidDataSetErrorString);
            };

            if (MainViewModel.T200Static.Cfg7109And8002)
            {
                _сlassGoose = new ParameterComboBoxViewModel<GooseClassType>(packet.GooseClass_Param, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Iec61850GooseOutParams8, null, unit: Resources.GooseClassName);
                // Uses += so this MAC check is added alongside any hook already attached.
                _macAddress.BeforeChange += val => { var rangeError = Packet.ValidatingMacAddress(val); if (rangeError != null) throw new ValidationException(rangeError); };
                _gooseSendingMinPeriod = new TimeSpanParamViewModel(Packet.GooseSendingMinPeriod_Param, TimeSpanParamViewModel.Component.Milliseconds, () => Packet.GetGooseSendingMinPeriodMin, () => Packet.GetGooseSendingMinPeriodMax, null, unit: Resources.UnitMs);
                // The ranges for both message counts are read from the packet once, when the
                // wrapper is built.
                _messageGooseMinPeriodCount = new ParameterRangeViewModel<int>(packet.MessageGooseMinPeriod_Param, Packet.MessageGooseMinPeriodMinCount, Packet.MessageGooseMinPeriodMaxCount, null, Resources.MessageGooseMinPeriod);
                _doubleIncreasePeriodEnabled = new BoolParameterCheckBoxViewModel(packet.DoubleIncreasePeriod_Param, null, Resources.DoubleIncreasePeriodEnabled); 
                _messageGooseDoubleIncreasePeriodCount = new ParameterRangeViewModel<int>(packet.MessageDoubleIncreasePeriod_Param, Packet.MessageDoubleIncreasePeriodMinCount, Packet.MessageDoubleIncreasePeriodMaxCount, null, Resources.MessageGooseDoubleIncreasePeriod);
            }
        }

        protected override void ValidationControlBlockName(string val)
        {
            base.ValidationControlBlockName(val);
            // After the base checks, the control block name must differ, by exact string
            // comparison, from every other out-GOOSE packet in Owner.
            if (Owner.Items.OfType<Iec61850OutGoosePacketViewModel>().Any(outGoose => outGoose != this && outGoose.ControlBlockName == val))
                throw new ValidationException(Resources.ValidControlBlockErrorString);
        }

        protected override void ValidationGooseId(string val)
        {
            base.ValidationGooseId(val);
            var czgConfig = MainViewModel.T200Static.Config;
            string errorString;
            // After the base checks, the GoID must pass IsValidName under the character
            // permissions in Iec61850GooseOutParams4. The helper's error text becomes the
            // exception message.
            if (!Iec61850Helper.IsValidName(val, czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams4.AllowUseRusChars, czgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams4.AllowUseDigits, null, out errorString))
                throw new ValidationException(errorString);
        }

        public void UpdateName()
        {
            // Name is computed from Packet.Title and raises no notification itself, so a title
            // change reaches bindings only through this call.
            OnPropertyChanged(nameof(Name));
        }
    }
}
