/*
 * Rebuilds a read-only list of time synchronization parameters from a configuration each time
 * OnUpdate runs. The list is split into a software group and a hardware group. Software rows show
 * the sync-time interface, its protocol, the time correction and seasonal time. Hardware rows show
 * the enable flag, the signal period, optional limit-driven fields and the sync source. Optional
 * rows appear only when the matching limit entry or block support exists, and every row is
 * disabled before the list is announced.
 */
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.View.TWFL;

internal class WaveFaultLocationSyncTimeViewModel : ParametersViewModelBase
{
    protected override void OnUpdate(CzgConfig2 config)
    {
        // A fresh list replaces the previous one, so rows never pile up across updates.
        Settings = new List<ParameterViewModelBase>();
        var softwareSyncGroupName = Resources.SoftwareTimeSynchronization;
        // This is the first interface flagged for wave sync time, or null when none is; a null is
        // passed to the row as it is.
        CZGInterface synchroTimeInterface = config.WaveFaultLocationParameters.InterfaceList.FirstOrDefault(x => x.IsWaveSyncTimeMode);
        Settings.Add(new ParameterViewModel(softwareSyncGroupName, Resources.Interface, synchroTimeInterface));
        // The protocol is matched by the interface index shifted by the count of the main
        // interface list. If no interface has sync mode, synchroTimeInterface is null and no
        // protocol is shown.
        Settings.Add(new ParameterViewModel(softwareSyncGroupName, Resources.Protocol, config.WaveFaultLocationParameters.ProtocolList.FirstOrDefault(x => synchroTimeInterface != null && x.LzgProgramProtocol.Interfaces.Contains(synchroTimeInterface.Index + config.InterfaceList.Count))));
        // The time correction is edited in hours within -24 to 24.
        Settings.Add(new TimeSpanParamViewModel(config.WaveFaultLocationParameters.SoftTimeSettings.TimeCorrection_Param, TimeSpanParamViewModel.Component.Hours, -24, 24, softwareSyncGroupName, Resources.TimeCorrectionName, Resources.UnitHour));
        Settings.Add(new BoolParameterCheckBoxViewModel(config.WaveFaultLocationParameters.SoftTimeSettings.AutomaticSeasonTime_Param, softwareSyncGroupName, Resources.AutomaticSeasonTimeName));

        var hardwareSyncGroupName = Resources.HardwareTimeSynchronization;
        Settings.Add(new BoolParameterCheckBoxViewModel(config.WaveFaultLocationParameters.HardTimeSettings.SyncEnabled_Param, hardwareSyncGroupName, Resources.SynchronizationEnabledName));
        // When the Soft_PPS_Sinch_0 limit exists, its values parsed as seconds are the period
        // choices. Otherwise the fixed list is filtered to periods below 2^16 / (2 × working
        // frequency) seconds; for example, at 50 Hz the bound is 65536 / 100 = 655.36 s.
        var syncSignalperiodDict = (config.LZGConfig.LimitsList.Soft_PPS_Sinch_0 != null
            ? config.LZGConfig.LimitsList.Soft_PPS_Sinch_0.Values.Select(value => new Melrevio.Base.Extensions.NameValuePair<string, TimeSpan>(value, TimeSpan.FromSeconds(double.Parse(value)))).ToList()
            : CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues.Where(x => x.TotalSeconds < Math.Pow(2, 16) / (2 * config.WorkingFrequency.Frequency)).Select(value =>
                    new Melrevio.Base.Extensions.NameValuePair<string, TimeSpan>(value.TotalSeconds.ToString(), value)).ToList());
        // Only the first choice's name is shown, or null when the list is empty.
        Settings.Add(new ParameterViewModel(hardwareSyncGroupName, Resources.SyncSignalPeriodName, syncSignalperiodDict.FirstOrDefault()?.Name, Resources.UnitSec));
        // Each lookup by name gates an optional row, which is added only when the entry exists and
        // has the expected limit type.
        if (config.LZGConfig.LimitsList["Soft_PPS_Sinch_1"] is LzgLimitEnumWithValue limitEnumWithValue)
            Settings.Add(new ParameterViewModel(hardwareSyncGroupName, Resources.FixPeriod, limitEnumWithValue.Values.LastOrDefault()?.Name));
        // The delay, calibration and deviation rows take their bounds and label from the limit, in
        // milliseconds.
        if (config.LZGConfig.LimitsList["Soft_PPS_Sinch_2"] is LzgLimitRange syncDelayLimit)
            Settings.Add(new TimeSpanParamViewModel(config.WaveFaultLocationParameters.HardTimeSettings.TimeDelay_Param, TimeSpanParamViewModel.Component.Milliseconds, syncDelayLimit.Min, syncDelayLimit.Max, hardwareSyncGroupName, syncDelayLimit.ParamName, Resources.UnitMs));
        if (config.LZGConfig.LimitsList["Soft_PPS_Sinch_3"] is LzgLimitRange syncOffsetLimit)
            Settings.Add(new TimeSpanParamViewModel(config.WaveFaultLocationParameters.HardTimeSettings.Calibration_Param, TimeSpanParamViewModel.Component.Milliseconds, syncOffsetLimit.Min, syncOffsetLimit.Max, hardwareSyncGroupName, syncOffsetLimit.ParamName, Resources.UnitMs));
        if (config.LZGConfig.LimitsList["Soft_PPS_Sinch_5"] is LzgLimitRange syncDeviationLimit)
            Settings.Add(new TimeSpanParamViewModel(config.WaveFaultLocationParameters.HardTimeSettings.SyncPeriodDeviation_Param, TimeSpanParamViewModel.Component.Milliseconds, syncDeviationLimit.Min, syncDeviationLimit.Max, hardwareSyncGroupName, syncDeviationLimit.ParamName, Resources.UnitMs));
        // A source qualifies when its SourceFlag is false and its bit is set in the wave fault
        // block's SyncSourceMask. Without that block the masked value is null, and null != 0 is
        // true, so every unflagged source passes. Example: mask 0b101 admits indices 0 and 2.
        var sourcePpsList = config.LZGConfig.SyncSourceList.Where(source => !source.SourceFlag && (config.BlockList.WaveFaultBlock?.LzgBlock.SyncSourceMask & (1 << source.Index)) != 0).ToList();
        // SyncSourcePps is one-based, so 1 selects the first qualifying source; 0 gives -1, which
        // falls back below.
        var index = (int)config.WaveFaultLocationParameters.SyncSourcePps - 1;
        // The stored choice is used only when hardware sync is enabled and the index is in range;
        // otherwise the first qualifying source is used, or null if there is none.
        LzgSyncSource ppsSource = config.WaveFaultLocationParameters.HardTimeSettings.SyncEnabled && index >= 0 && index < sourcePpsList.Count
            ? sourcePpsList[index]
            : sourcePpsList.FirstOrDefault();
        Settings.Add(new ParameterViewModel(hardwareSyncGroupName, Resources.SyncSource, ppsSource));
        // The threshold row appears only when the supply and control block exists and supports
        // programmed inputs.
        if (config.BlockList.SupplyAndControlBlock?.ProgrammedInputSupport ?? false)
        {
            Settings.Add(new ThresholdTriggerParamViewModel(hardwareSyncGroupName, Resources.TimeSyncSettingsViewModel_Response_threshold));
        }

        // Every row is disabled, so the page only displays values.
        Settings.ForEach(x => x.Enabled = false);

        OnPropertyChanged(() => Settings);
    }
}
