/*
 * Builds the terminal parameters page: OnUpdate discards the previous Settings list, rebuilds it
 * from the given configuration, then raises a change notification for Settings. Read-only entries
 * show the test relay, flash size, frequencies and delivery data. Editable combo boxes, check
 * boxes and ranges are bound to config.Soft parameters and enabled by user permissions or other
 * settings. Many entries appear only once the configuration version reaches a given threshold, so
 * older configurations show a shorter list.
 */
using Melrevio.Base.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG.Registrator;

using Cfg.Properties;


using Arm4.Model;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;

using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

using Melrevio.Common;

namespace Arm4.View
{
///<summary>Параметры тернинала</summary>
class TerminalParamsViewModel : ParametersViewModelBase
{
    #region Параметры ОМП

    /// <summary>
    /// Menu items with this IndexInLzg are listed only for journals enabled in the registrator
    /// parameters.
    /// </summary>
    private const int RegistratorECKMenuItemIndex = 13;
    #endregion Параметры ОМП

    #region Переопределенные функции класса ParametersViewModelBase
    protected override void OnUpdate(CzgConfig2 config)
    {
        // Rebuilt on every update, so entries added conditionally below disappear when their
        // condition no longer holds.
        Settings = new List<ParameterViewModelBase>();
        //Испытательное реле
        Settings.Add(new ParameterViewModel(Resources.Testing, Resources.TestRelay,
            (config.Soft.TestRelay != null ? string.Format("{0}.{1}: {2}", config.Soft.TestRelay.Owner.Name, config.Soft.TestRelay.OutputIndex + 1, config.Soft.TestRelay.Name) : Resources.NoSet)){ Enabled = false });
        //Флэш-память
        Settings.Add(new ParameterViewModel(Resources.Memory, Resources.CompactFlashSize, config.Soft.Flash?.Name ?? string.Empty, Resources.UnitMb){ Enabled = false });
        // Every language except UnknownLanguage, each shown under its enum name.
        var languages = Enum.GetValues(typeof(CzgConfigLanguage)).Cast<CzgConfigLanguage>().Where(x => x != CzgConfigLanguage.UnknownLanguage).Select(l => new NameValuePair<string, CzgConfigLanguage>(l.ToString(), l)).ToList();
        Settings.Add(new ParameterComboBoxViewModel<CzgConfigLanguage>(config.Soft.LangSettings.Lang_Param, languages, Resources.Display, Resources.Language) {Enabled = MainViewModel.AllowUserPermission(Terminal200Permissions.S_Lang) });
            //Время возврата по бездействию
            if (config.CzgVersion >= "4.4.0.2")
            {
                // The as cast drops the combo box when the limit is not an LzgLimitEnumWithValue;
                // the login timeout below is handled the same way.
                var suspendLimit = config.LZGConfig.LimitsList["SuspendTimeout_0"] as LzgLimitEnumWithValue;
                if (suspendLimit != null)
                    Settings.Add(new ParameterComboBoxViewModel<int>(config.Soft.SleepModeWaitTimeInSeconds_Param, suspendLimit, Resources.Display) { Enabled = MainViewModel.AllowUserPermission(Terminal200Permissions.S_IS_Settings) });
                var timeoutLimit = config.LZGConfig.LimitsList["LoginTimeout_0"] as LzgLimitEnumWithValue;
                if (timeoutLimit != null)
                    Settings.Add(new ParameterComboBoxViewModel<int>(config.Soft.LoginTimeoutInSeconds_Param, timeoutLimit, Resources.Display) { Enabled = MainViewModel.AllowUserPermission(Terminal200Permissions.S_IS_Settings) });
            }
            //Пункт меню по умолчанию
            if (config.CzgVersion >= "4.5.0.8" && config.BlockList.IndicationBlock != null && config.BlockList.IndicationBlock.LzgBlock.IsHorizontal)
            {
                // This branch stores the default item as two parameters, item number and
                // sub-number; the other branch stores only the item number.
                if (config.Is4511Not5000)
                {
                    var enabledJournals = config.RegistratorParameters.JournalItems.Where(j => j.EnabledJournal).Select(j => j.Index).ToList();
                    // Each option's Value holds [IndexInLzg, IndexInECKMenuItemGroup] for the two
                    // parameters. For example, an item with IndexInLzg 13 and group index 2 is
                    // kept only if journal 2 is enabled, while items with any other IndexInLzg are
                    // always kept.
                    var menuItems = config.LZGConfig.ECKMenuItems.Where(item => item.IndexInLzg != RegistratorECKMenuItemIndex || (item.IndexInLzg == RegistratorECKMenuItemIndex && enabledJournals.Contains(item.IndexInECKMenuItemGroup))).Select(item => new ParametersComboBoxValue {Name = item.Name, Value = new List<int>() {item.IndexInLzg, item.IndexInECKMenuItemGroup}}).ToList();
                    Settings.Add(new ParametersComboBoxViewModel<int>(new List<ICzgParameter<int>>() {config.Soft.DefaultMenuItemNum_Param, config.Soft.DefaultMenuItemSubNum_Param}, menuItems, Resources.Display, Resources.DefaultMenuItemNumName));
                }
                else
                {
                    // Options use each item's Index as the value for the single parameter.
                    var funcCodes = config.LZGConfig.ECKMenuItems.Select(funcCode => new NameValuePair<string, int>(funcCode.Name, funcCode.Index)).ToList();
                    Settings.Add(new ParameterComboBoxViewModel<int>(config.Soft.DefaultMenuItemNum_Param, funcCodes, Resources.Display, Resources.DefaultMenuItemNumName));
                }
            }
            //Рабочая частота
            Settings.Add(new ParameterViewModel(Resources.WorkingFreqName, Resources.DspWorkingFreq, (config.Soft.WorkingFrequency.Frequency).ToString(), Resources.UnitHz) { Enabled = false });
            if (config.CzgVersion >= "4.5.0.2")
            {
                // Direct cast, unlike the as casts above, so a limit of another type throws here.
                var logicFreqLimit = (LzgLimitEnumWithValue)config.LZGConfig.LimitsList["Soft_LogicFrequency_0"];
                // The stored LogicFrequency value is used as a position in the limit's Values list
                // to get the displayed name.
                Settings.Add(new ParameterViewModel(Resources.WorkingFreqName, logicFreqLimit.ParamName, (logicFreqLimit.Values[config.Soft.LogicFrequency]).Name, Resources.UnitHz) { Enabled = false });
            }
            if (config.CzgVersion >= "4.5.0.4") Settings.Add(new ParameterViewModel(Resources.WorkingFreqName, Resources.OscillFreqName, config.Soft.GetOscillFrequencyValue, Resources.UnitHz) { Enabled = false });
            if (config.CzgVersion >= "4.5.0.7") Settings.Add(new ParameterViewModel(Resources.WorkingFreqName, Resources.BaseFreqname, config.Soft.BaseFrequency, Resources.UnitHz) { Enabled = false });

            // Station and functionality codes are stored encrypted. Each is decrypted and compared
            // to the trimmed catalogue code, and no match passes null as the shown value.
            var station = Stations.GetStationList().FirstOrDefault(st => st.Code.Trim() == Cryptography.Decrypt(config.Client.StationCode));
            Settings.Add(new ParameterViewModel(Resources.DeliveryParameters, Resources.ObjectName, station != null ? station.Name : null) { Enabled = false });

            var funcCode = config.LZGConfig.FunctionalityCodeList.FirstOrDefault(code => code.FunctionalityCode.Trim() == Cryptography.Decrypt(config.Client.FunctionalityCode));
            Settings.Add(new ParameterViewModel(Resources.DeliveryParameters, Resources.TermianlFuncCodeName, funcCode?.Name) { Enabled = false });

            //Время переключения выключателя
            if (config.CzgVersion >= "4.5.0.3")
            {
                var grpName = Resources.GbTimeCorrectionGroupName;
                // UpdatePage is set on this check box. The two ranges below read
                // TimeCorrectionEnabled only while this list is built, so their Enabled state
                // follows the check box only after OnUpdate runs again.
                Settings.Add(new BoolParameterCheckBoxViewModel(config.Soft.TimeCorrectionEnabled_Param, grpName, Resources.TimeCorrectionEnabledName){ Enabled = true, UpdatePage = true});
                var correctionTimeOn = config.LZGConfig.LimitsList.PrcTimeCorrection1;
                // Limits come from PrcTimeCorrection1, falling back to -50..50 ms when it is
                // absent; the switch-off range below does the same with PrcTimeCorrection2.
                Settings.Add(new ParameterRangeViewModel<int>(config.Soft.TimeOnSwitchTo_1_Param, correctionTimeOn != null ? (int)correctionTimeOn.Min : -50, correctionTimeOn != null ? (int)correctionTimeOn.Max : 50, grpName, Resources.TimeOnSwitchTo_1Name, Resources.UnitMs) { Enabled = config.Soft.TimeCorrectionEnabled });
                var correctionTimeOff = config.LZGConfig.LimitsList.PrcTimeCorrection2;
                Settings.Add(new ParameterRangeViewModel<int>(config.Soft.TimeOnSwitchTo_0_Param, correctionTimeOff != null ? (int)correctionTimeOff.Min : -50, correctionTimeOff != null ? (int)correctionTimeOff.Max : 50, grpName, Resources.TimeOnSwitchTo_0Name, Resources.UnitMs) { Enabled = config.Soft.TimeCorrectionEnabled });
            }

            if (config.CzgVersion >= "4.5.0.9")
            {
                // The pattern match adds the display-mode combo box only when the limit is
                // non-null and an LzgLimitEnumWithValue.
                if (config.LZGConfig.LimitsList["Soft_DisplayValuesType"] is LzgLimitEnumWithValue analogValuesShowModeLimit)
                    Settings.Add(new ParameterComboBoxViewModel<int>(config.Soft.AnalogValuesShowMode_Param, analogValuesShowModeLimit, Resources.DisplayModeAnalogValuesInTerminal));
            }

            // Notifies bindings once, after the whole list is built.
            OnPropertyChanged("Settings");
        }

    #endregion Переопределенные функции класса ParametersViewModelBase
}
}
