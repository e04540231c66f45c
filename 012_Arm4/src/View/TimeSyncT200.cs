/*
 * Builds the time-synchronization settings page from a CzgConfig2 as a flat list of parameter view
 * models in three groups: software sync, hardware sync signal and, only when the config has a sync
 * block, IRIG-B. OnUpdate computes shared flags once: whether hardware sync is off, whether a
 * non-PTP program sync protocol is chosen, and whether PTP is selected on a device with a PPS
 * input. These flags set each row's Enabled state, and the user's S_Sync permission is applied to
 * all rows last. The interface and protocol combo boxes read and write
 * MainViewModel.T200Static.Config directly and ask the selected page to refresh after each write.
 */
using Melrevio.Base.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Arm4.View.Controls;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.Archiver;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.Switch;

// ReSharper disable PossibleNullReferenceException

namespace Arm4.View
{
	internal class TimeSyncSettingsViewModel : ParametersViewModelBase
	{
		/// <summary>
		/// Creates a new Settings list on every call, so rows from a previous configuration never
		/// remain.
		/// </summary>
		protected override void OnUpdate(CzgConfig2 config)
		{
			Settings = new List<ParameterViewModelBase>();
			// The permission is not used in the Enabled expressions below; it is ANDed into every
			// row at the end of the method.
			var settingEnabled = MainViewModel.AllowUserPermission(Model.Terminal200Permissions.S_Sync);
			const string group = "Синхронизация времени ПО";

			// выбор интерфейса для синхронизации времени по ПО
			Settings.Add(new TimeSyncInterfaceViewModel(group, Resources.Interface, null));

			var syncInterface = config.InterfaceList.SyncInterface;
			if (syncInterface != null)
			{
				// An Ethernet interface gets an editable protocol combo. After a change, it shows
				// an info message if PTP sync is then selected.
				if (syncInterface.IsEthernet && !syncInterface.IsOnlyWaveFaultBlock)
					Settings.Add(new TimeSyncProtocolViewModel(group, Resources.Protocol, null)
					{
						AfterChange = val =>
						{
							if (config.EthernetProtocols.IsPtpSyncSelected)
								Message.Info(Resources.ChangeProgramSyncEthernetProtocol_HardwareSyncAutoOn);
						}
					});
				else if (!syncInterface.IsOnlyWaveFaultBlock && (syncInterface.IsCom1 || syncInterface.IsCom2 || syncInterface.IsUSB))
					Settings.Add(new ParameterViewModel(group, Resources.Protocol, config.SerialProtocols.FirstOrDefault(p => p.Index == syncInterface.SerialProtocolIndex - 1))
					{
						Enabled = false
					});
				else Settings.Add(new TimeSyncProtocolViewModel(group, Resources.Protocol, null));
			}

			// Time correction is edited in hours within -24 to 24.
			Settings.Add(new TimeSpanParamViewModel(config.Soft.SoftTimeSyncSettings.TimeCorrection_Param, TimeSpanParamViewModel.Component.Hours, -24, 24, group, Resources.TimeCorrectionName, Resources.UnitHour));

			if (config.CzgVersion >= "4.5.0.1")
				Settings.Add(new BoolParameterCheckBoxViewModel(config.Soft.SoftTimeSyncSettings.AutomaticSeasonTime_Param, group, Resources.AutomaticSeasonTimeName));

			var syncBlock = config.BlockList.SyncBlock;
			// Most hardware rows need both flags: hardware sync is off (there is no sync block or
			// it is not enabled), and a program sync protocol is set that is not PTP.
			var hardSyncDisabled = syncBlock == null || !syncBlock.IsSyncEnabled;
			var hardSyncAvailable = config.EthernetProtocols.ProgramSyncProtocol != null && !config.EthernetProtocols.ProgramSyncProtocol.IsPTP;
			var deviceHasPpsInput = config.BlockList.Any(x => x is CzgSvBlock); // если вбудовах с15 или с16 у аппарата есть вход PPS
			var isPtpSyncSelected = config.EthernetProtocols.IsPtpSyncSelected;

			const string hardGroup = "Синхронизация времени по РВ";

			// Turning this on sets the sync block's SyncEnabled to zero first. The IRIG-B checkbox
			// does the reverse, so the two switches exclude each other.
			Settings.Add(new BoolParameterCheckBoxViewModel(config.Soft.HardTimeSyncSettings.SyncEnabled_Param, hardGroup, Resources.SynchronizationEnabledName)
			{
				Enabled = hardSyncAvailable && hardSyncDisabled,
				UpdatePage = true,
				BeforeChange = val => { if (val && syncBlock != null && syncBlock.SyncEnabled > 0) syncBlock.SyncEnabled = 0; }
			});

			if (config.CzgVersion >= "4.2.0.0")
			{
				// Period choices come from the Soft_PPS_Sinch_0 limit strings, parsed as seconds,
				// when that limit exists. Otherwise the fixed list is filtered to periods below
				// 2^16 / (2 * Frequency). With Frequency 50, the bound is 65536 / 100 = 655.36
				// seconds.
				var sinchsSignalPeriodValues = config.LZGConfig.LimitsList.Soft_PPS_Sinch_0 != null
					? config.LZGConfig.LimitsList.Soft_PPS_Sinch_0.Values.Select(value => new NameValuePair<String, TimeSpan>(value, TimeSpan.FromSeconds(double.Parse(value)))).ToList()
					: CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues.Where(x => x.TotalSeconds < Math.Pow(2, 16) / (2 * config.WorkingFrequency.Frequency)).Select(value => new NameValuePair<String, TimeSpan>(value.TotalSeconds.ToString(), value)).ToList();

				Settings.Add(new ParameterComboBoxViewModel<TimeSpan>(config.Soft.HardTimeSyncSettings.SyncSignalPeriod_Param, sinchsSignalPeriodValues, hardGroup,
					Resources.SyncSignalPeriodName, Resources.UnitSec, "")
				{ Enabled = hardSyncAvailable && hardSyncDisabled });
			}
			else
			{
				// источник сигнала синхронизации
				var receptCircuits = new[] { new NameValuePair<String, CzgReceptBlockCircuit2>(Resources.NoSet, null) }
				  .Union(config.BlockList.ReceptCircuits.Select(receptCircuit => new NameValuePair<String, CzgReceptBlockCircuit2>(
					$"{config.BlockList.ReceptCircuits.IndexOf(receptCircuit) + 1}: {receptCircuit.Name}",
					receptCircuit)))
				  .ToList();

				Settings.Add(new ParameterComboBoxViewModel<CzgReceptBlockCircuit2>(config.Soft.HardTimeSyncSettings.SyncSignalSourceReceptCircuit_Param, receptCircuits, hardGroup,
				  Resources.SyncSignalSourceReceptCircuitname)
				{ Enabled = hardSyncAvailable && (syncBlock == null || !syncBlock.IsSyncEnabled) });
			}

			// The edge row does not depend on hardSyncAvailable. It is enabled when hardware sync
			// is off, or when PTP is selected on a device with a PPS input.
			var fixingEdge = config.LZGConfig.LimitsList["Soft_PPS_Sinch_1"];
			if (fixingEdge != null)
				Settings.Add(new ParameterComboBoxViewModel<HardwareSyncSignalEdge>(config.Soft.HardTimeSyncSettings.SyncSignalFixingEdge_Param, fixingEdge, hardGroup)
				{ Enabled = hardSyncDisabled || isPtpSyncSelected && deviceHasPpsInput });

			// The "as" cast skips the row when the limit is missing or is not a range. The bounds
			// come from Min and Max, and the label comes from ParamName. Calibration below follows
			// the same pattern.
			var timeDelayLimit = config.LZGConfig.LimitsList["Soft_PPS_Sinch_2"] as LzgLimitRange;
			if (timeDelayLimit != null)
				Settings.Add(new TimeSpanParamViewModel(config.Soft.HardTimeSyncSettings.TimeDelay_Param, TimeSpanParamViewModel.Component.Milliseconds, timeDelayLimit.Min, timeDelayLimit.Max, hardGroup, timeDelayLimit.ParamName, Resources.UnitMs)
				{ Enabled = hardSyncAvailable && hardSyncDisabled });

			var calibrationLimit = config.LZGConfig.LimitsList["Soft_PPS_Sinch_3"] as LzgLimitRange;
			if (calibrationLimit != null)
				Settings.Add(new TimeSpanParamViewModel(config.Soft.HardTimeSyncSettings.Calibration_Param, TimeSpanParamViewModel.Component.Milliseconds, calibrationLimit.Min, calibrationLimit.Max, hardGroup, calibrationLimit.ParamName, Resources.UnitMs)
				{ Enabled = hardSyncAvailable && hardSyncDisabled });

			//Допустимое отклонение периода сигнала синхронизации
			if (config.CzgVersion >= "4.3.0.0")
			{
				var syncPeriodDeviationLimit = config.LZGConfig.LimitsList["Soft_PPS_Sinch_5"] as LzgLimitRange;
				if (syncPeriodDeviationLimit != null)
					Settings.Add(new TimeSpanParamViewModel(config.Soft.HardTimeSyncSettings.SyncPeriodDeviation_Param,
						TimeSpanParamViewModel.Component.Milliseconds, syncPeriodDeviationLimit.Min, syncPeriodDeviationLimit.Max, hardGroup, syncPeriodDeviationLimit.ParamName, Resources.UnitMs)
					{ Enabled = hardSyncAvailable && hardSyncDisabled });
			}
			// Because & binds tighter than ||, this reads as (SyncEnabled and available and
			// disabled) or (PTP selected and a PPS input present).
			if (MainViewModel.T200Static.Cfg07)
				Settings.Add(new TimeSyncSrcHardwareViewModel(hardGroup, Resources.SyncSource)
				{ Enabled = config.Soft.HardTimeSyncSettings.SyncEnabled & hardSyncAvailable & hardSyncDisabled || isPtpSyncSelected && deviceHasPpsInput });

			// The version is read from MainViewModel.T200Static.Config, not from the config
			// argument. The null-conditional operators skip the row when that config or the supply
			// block is absent.
			if(MainViewModel.T200Static.Config?.CzgVersion >= "4.5.1.1" && config.BlockList.SupplyAndControlBlock?.ProgrammedInputSupport == true)
				Settings.Add(new ThresholdTriggerParamViewModel(hardGroup, Resources.TimeSyncSettingsViewModel_Response_threshold));

			if (syncBlock != null)
			{
				const string groupIrig = "Синхронизация времени по IRIGB";

				// IRIG-B enabling is an integer parameter. Setting it above zero first switches
				// off the hardware sync flag, mirroring the checkbox at the top of the hardware
				// group.
				Settings.Add(new IntParameterCheckBoxViewModel(syncBlock.SyncEnabled_Param, groupIrig, Resources.SynchronizationEnabledName)
				{
					UpdatePage = true,
					Enabled = hardSyncAvailable && !config.Soft.HardTimeSyncSettings.SyncEnabled,
					BeforeChange = val => { if (val > 0 && config.Soft.HardTimeSyncSettings.SyncEnabled) config.Soft.HardTimeSyncSettings.SyncEnabled = false; }
				});

				// Each clock-sync standard is listed under its own Name. The row sets UpdatePage.
				var standartValues = config.LZGConfig.ClockSyncStandards.Select(s => new NameValuePair<String, LzgClockSyncStandard>(s.Name, s)).ToList();
				Settings.Add(new ParameterComboBoxViewModel<LzgClockSyncStandard>(syncBlock.Standard_Param, standartValues, groupIrig, Resources.Standart)
				{
					UpdatePage = true,
					Enabled = hardSyncAvailable && !config.Soft.HardTimeSyncSettings.SyncEnabled
				});

				// Modifications are taken from syncBlock.Standard as it is when the page is built,
				// so the list matches the standard currently chosen.
				var standartModificationsValues = syncBlock.Standard.Modifications.Select(m => new NameValuePair<String, LzgClockSyncStandardModification>(m.Name, m)).ToList();
				Settings.Add(new ParameterComboBoxViewModel<LzgClockSyncStandardModification>(syncBlock.StandardModification_Param, standartModificationsValues, groupIrig,
				  Resources.Modification)
				{ Enabled = hardSyncAvailable && !config.Soft.HardTimeSyncSettings.SyncEnabled });

				//Иригб не на всех версиях МП
				if (config.CzgVersion >= "4.5.0.7")
				{
					// This evaluates as (IRIG-B on and available and hardware sync off) or (PTP
					// selected and a PPS input present).
					Settings.Add( new TimeSyncSrcIrigbViewModel(groupIrig, Resources.SyncSource)
					{ Enabled = syncBlock.SyncEnabled > 0 & hardSyncAvailable && !config.Soft.HardTimeSyncSettings.SyncEnabled || isPtpSyncSelected && deviceHasPpsInput });
				}
			}

			// A row stays enabled only if both its own rule and the user permission allow it.
			Settings.ForEach(x => x.Enabled &= settingEnabled);
			OnPropertyChanged(() => Settings);
		}
	}

	/// <summary>
	/// Combo for the interface used by software time sync, backed directly by
	/// InterfaceList.SyncInterface.
	/// </summary>
	internal class TimeSyncInterfaceViewModel : ParameterViewModel, IComboboxSetting
	{
		/// <summary>Источники синхронизации.</summary>
		public IEnumerable Values
		{
			get
			{
				var config = MainViewModel.T200Static.Config;
				// Keeps enabled interfaces that are not wave-fault-only and that are either
				// Ethernet, or serial with a program protocol allowed for time sync.
				var values = config.InterfaceList.EnabledInterfaces
					.Where(i => !i.IsOnlyWaveFaultBlock
					            && (i.IsEthernet || i.IsSerial && i.ProgramProtocol.In(config.SerialProtocols.AllowedUseInTimeSync)))
					.ToList();

				// If a wave fault block exists, it adds the first wave-fault-only interface whose
				// SyncTimeMode is 2.
				if (config.BlockList.WaveFaultBlock != null)
					values.Add(config.InterfaceList.FirstOrDefault(x => x.IsOnlyWaveFaultBlock && x.LzgInterface.SyncTimeMode == 2));

				// The list starts with NoSet mapped to null, and COM names are relabelled, so
				// "COM1" is shown as "RS-485-1".
				return new[] { new NameValuePair<String, CZGInterface>(Resources.NoSet, null) }
					.Union(values.Select(i => new NameValuePair<String, CZGInterface>(i.Name.Replace("COM", "RS-485-"), i))
							.ToList())
					.ToList();
			}
		}

		public TimeSyncInterfaceViewModel(string group, string name, object value, string unit = "", string descr = "")
			: base(group, name, value, unit, descr)
		{
		}

		/// <summary>Взять значение параметра.</summary>
		public override object GetValue(int index)
		{
			return MainViewModel.T200Static.Config.InterfaceList.SyncInterface;
		}

		/// <summary>Записать новое значение.</summary>
		public override void SetValue(int index, object value)
		{
			var syncInterface = (CZGInterface)value;

			MainViewModel.T200Static.Config.InterfaceList.SyncInterface = syncInterface;
			// Clearing the interface, or choosing one that is neither Ethernet nor
			// wave-fault-only, also clears the program sync protocol. The protocol combo lists
			// only Ethernet protocols.
			if (value == null || !syncInterface.IsEthernet && !syncInterface.IsOnlyWaveFaultBlock)
				MainViewModel.T200Static.Config.EthernetProtocols.ProgramSyncProtocol = null;

			MainViewModel.Instance.SelectedPage.ForceUpdate();
		}

		/// <summary>Изменён ли параметр.</summary>
		public override bool GetChanged(int index)
		{
			// Reports the change state of the whole interface list, not only the sync interface.
			return MainViewModel.T200Static.Config.InterfaceList.IsChanged;
		}
	}

	/// <summary>
	/// Combo for the program sync protocol, backed by EthernetProtocols.ProgramSyncProtocol. Unlike
	/// the interface combo, it has no NoSet entry.
	/// </summary>
	internal class TimeSyncProtocolViewModel : ParameterViewModel, IComboboxSetting
	{
		/// <summary>Событие после записи значения.</summary>
		public Action<CzgEthernetProtocol> AfterChange;

		/// <summary>Протоколы синхронизации.</summary>
		public IEnumerable Values
		{
			get
			{
				var config = MainViewModel.T200Static.Config;
				var syncInterface = config.InterfaceList.SyncInterface;
				// For a wave-fault-only interface, it matches protocols by the interface number
				// offset by the count of wave-fault-location interfaces. For example, Index 1 with
				// 4 such interfaces looks for 5.
				return syncInterface.IsOnlyWaveFaultBlock
					? config.EthernetProtocols
						.Where(x => x.LzgProgramProtocol.Interfaces.Contains(syncInterface.Index + config.WaveFaultLocationParameters.InterfaceList.Count))
						.Select(i => new NameValuePair<String, CzgEthernetProtocol>(i.Name, i)).ToList()
					: config.EthernetProtocols.TimeSyncProtocols.Select(i => new NameValuePair<String, CzgEthernetProtocol>(i.Name, i)).ToList();
			}
		}

		public TimeSyncProtocolViewModel(string group, string name, object value, string unit = "", string descr = "")
			: base(group, name, value, unit, descr)
		{
		}

		/// <summary>Взять значение параметра.</summary>
		public override object GetValue(int index)
		{
			return MainViewModel.T200Static.Config.EthernetProtocols.ProgramSyncProtocol;
		}

		/// <summary>Записать новое значение.</summary>
		public override void SetValue(int index, object value)
		{
			// The value is stored before AfterChange runs, so the callback sees the new selection,
			// such as the IsPtpSyncSelected check in OnUpdate. Notifications and the page refresh
			// then follow.
			MainViewModel.T200Static.Config.EthernetProtocols.ProgramSyncProtocol = (CzgEthernetProtocol)value;
			AfterChange?.Invoke((CzgEthernetProtocol)value);
			OnPropertyChanged("Value");
			OnPropertyChanged("IsChanged");
			MainViewModel.Instance.SelectedPage.ForceUpdate();
		}

		/// <summary>Изменён ли параметр.</summary>
		public override bool GetChanged(int index)
		{
			// When no protocol is selected, the row reports that it is unchanged.
			return MainViewModel.T200Static.Config.EthernetProtocols.ProgramSyncProtocol?.IsChanged ?? false;
		}
	}
}
