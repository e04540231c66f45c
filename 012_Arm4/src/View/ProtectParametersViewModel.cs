/*
 * Builds the editable rows for a protection page from a CzgConfig2: one list of protection
 * settings and one list of logic-element settings. Which sources feed these lists depends on the
 * constructor used and on IsSlowLogic. OnUpdate rebuilds both lists from scratch and then raises
 * change notifications. Each row's Enabled combines the model's own editability with the user's
 * permission at build time. For pulse generators and step counters, the bounds are lambdas that
 * read sibling parameters, and AfterChange re-evaluates every range so that coupled limits stay
 * consistent. GenerateChangeReport turns the changed protection rows into indented text, and
 * ProtectUnitViewModel lets a setting switch between primary and nominal units.
 */
using Melrevio.Base.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Units = Melrevio.CZGLib.LZG.Units;

namespace Arm4.View
{
    internal class ProtectParametersViewModel : ParametersViewModelBase
    {
        private const double Step = 0.0000001;
        /// <summary>
        /// Set only by the single-group constructor; when it is null, OnUpdate falls back to
        /// _protectList.
        /// </summary>
        private readonly CzgProtectGroup _protectGroup;
        /// <summary>
        /// _protectList and _leList are set only by the list constructor, so in group mode both
        /// stay null.
        /// </summary>
        private readonly List<CzgProtect2> _protectList;
        private readonly List<CzgLogicElement2> _leList;

        public List<ParameterViewModelBase> LogicElements { get; set; }
        public override bool SettingGroupsEnabled { get { return true; } }
        /// <summary>
        /// Reads Settings, which OnUpdate replaces on each rebuild; this property and
        /// HasLogicElementSettings are re-announced at the end of every OnUpdate.
        /// </summary>
        public bool HasProtectSettings { get { return Settings.Any(); } }

        public bool HasLogicElementSettings
        {
            get { return LogicElements != null && LogicElements.Any(); }
        }

        /// <summary>
        /// These three permission checks are evaluated on every read, but AddProtectSettings and
        /// AddLogicElements fold them into each row's Enabled when the rows are built, so a
        /// permission change shows only after the next rebuild.
        /// </summary>
        public bool AllowProtectEditing
        {
            get { return MainViewModel.AllowUserPermission(Terminal200Permissions.S_ProtR); }
        }
        public bool AllowHardLogicEditing
        {
            get { return MainViewModel.AllowUserPermission(Terminal200Permissions.S_LogicR); }
        }
        public bool AllowFlexLogicEditing
        {
            get { return MainViewModel.AllowUserPermission(Terminal200Permissions.S_LogicA); }
        }

        public ProtectParametersViewModel(CzgProtectGroup protectGroup)
        {
            _protectGroup = protectGroup;   
        }

        /// <summary>
        /// slowLogic switches OnUpdate to show only the logic elements in leList and to skip
        /// protectList entirely.
        /// </summary>
        public ProtectParametersViewModel(List<CzgProtect2> protectList, List<CzgLogicElement2> leList, bool slowLogic = false)
        {
            _protectList = protectList;
            _leList = leList;
            IsSlowLogic = slowLogic;
        }

        /// <summary>
        /// Rebuilds both row lists on every call and never patches the old ones. If neither source
        /// field is set and this is not slow logic, both lists stay empty. AddLogicElements raises
        /// its own LogicElements notification.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            LogicElements = new List<ParameterViewModelBase>();

            if (IsSlowLogic)
            {
                // Slow logic lists the given elements with permission gating on (first flag) but
                // without element descriptions (second flag false).
                AddLogicElements(_leList, true, false);
            }
            else
            {
                if (_protectGroup != null)
                {
                    AddProtectSettings(config, _protectGroup.Protects);
                    // In group mode the logic elements are not a stored list; they are the config
                    // elements linked to this group, with both flags left at true.
                    AddLogicElements(config, _protectGroup);
                }
                else if (_protectList != null)
                {
                    AddProtectSettings(config, _protectList);
                    // List mode shows the same logic-element rows as slow logic, in addition to
                    // the protection rows.
                    AddLogicElements(_leList, true, false);
                }
            }
            OnPropertyChanged(() => Settings);
            OnPropertyChanged("HasProtectSettings");
            OnPropertyChanged("HasLogicElementSettings");
        }

        /// <summary>
        /// Each protection produces one enable checkbox followed by its client-visible settings in
        /// DisplayIndex order, all under one group heading. Every row is finally gated by
        /// AllowProtectEditing.
        /// </summary>
        protected void AddProtectSettings(CzgConfig2 config, IEnumerable<CzgProtect2> protects)
        {
            foreach (var protect in protects)
            {
                // Example: a protection named "I>" with description "Stage 1" gets the heading
                // ParametersSpace + "I> (Stage 1)"; with an empty description it gets only "I>".
                var groupName = Resources.ParametersSpace + (string.IsNullOrEmpty(protect.Description) ? protect.Name : protect.Name + " (" + protect.Description + ")");

                Settings.Add(new BoolParameterCheckBoxViewModel(protect.ProtectEnabled_Param, groupName, Resources.Enter)
                {
                    Enabled = protect.ProtectEnableChangeAllowed
                });
                foreach (var setting in protect.Settings.Where(s => s.VisibleForClient).OrderBy(s => s.DisplayIndex))
                {
                    // A selectable unit combobox is built only when both unit modes are available;
                    // otherwise the row shows the fixed unit name.
                    var unit = setting.AvailableUnitModes == Units.UnitMode.Both ? (UnitViewModel) new ProtectUnitViewModel(setting) : new UnitViewModel(setting.UnitName);
                    // A setting tied to an LzgLimitEnumWithValue limit offers only that limit's
                    // listed values, so it gets a combobox that also asks for a page update. Any
                    // other setting gets a free numeric editor.
                    if (!string.IsNullOrEmpty(setting.LzgSetting.SettingsLimitName) && config.LZGConfig.LimitsList[setting.LzgSetting.SettingsLimitName] is LzgLimitEnumWithValue)
                    {
                        Settings.Add(new ParameterComboBoxViewModel<double>(setting.Value_Param, config.LZGConfig.LimitsList[setting.LzgSetting.SettingsLimitName], groupName, unit, setting.Description)
                        {
                            UpdatePage = true,
                            Enabled = setting.EditableForClient
                        });
                    }
                    else
                    {
                        Settings.Add(new ProtectDoubleParameterViewModel(setting, setting.Value_Param, groupName,
                            setting.Name, unit, setting.Description));
                    }
                }
            }

            // This runs after every protection has been added, so the permission gate also reaches
            // the enable checkboxes; a row the model already disabled stays disabled.
            Settings.ForEach(set => set.Enabled = set.Enabled && AllowProtectEditing);
        }

        protected void AddLogicElements(CzgConfig2 config, CzgProtectGroup protectGroup, bool isAllowNameChanged = true)
        {
            // Only elements whose LinkedProtectGroup equals the given group are shown, so elements
            // of other groups never reach this page.
            var logicElements = config.LogicElements.Where(le => le.LinkedProtectGroup == protectGroup).ToList();
            // The same flag controls both permission gating and element descriptions for
            // group-linked elements.
            AddLogicElements(logicElements, isAllowNameChanged, isAllowNameChanged, protectGroup.Name);
        }

        /// <summary>
        /// Appends rows for every element that has a SettingValue_Param. Depending on the element
        /// type this is one or several rows. LogicElements must already be non-null, which OnUpdate
        /// guarantees.
        /// </summary>
        protected void AddLogicElements(List<CzgLogicElement2> logicElements, bool isAllowNameChanged = true, bool isAddElementDesc = true, string name = "")
        {
            // One scratch list is reused for each element; it is cleared at the start of each pass
            // and its rows are copied into LogicElements at the end.
            var regps = new List<ParameterViewModelBase>();
            var cfg = MainViewModel.T200Static.Config;
            foreach (var element in logicElements.Where(el => el.SettingValue_Param != null))
            {
                // With isAllowNameChanged false, rows are never gated by permissions. Otherwise
                // flex elements need the S_LogicA permission and the others need S_LogicR.
                var allowChange = isAllowNameChanged ? element.IsFlex ? AllowFlexLogicEditing : AllowHardLogicEditing : true;
                var smallDesc = isAddElementDesc ? element.Description : string.Empty;
                regps.Clear();

                // A program lining is edited as a checkbox over its double value rather than as a
                // numeric range.
                var pl = element as ProgramLining;
                if (pl != null)
                    regps.Add(new DoubleParameterCheckBoxViewModel(element.SettingValue_Param,
                        GetLogicElementTypeName(element),
                        element.Name, smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        Group1 = element.FrameName
                    });
                else if (element is PulseGenerator)
                {
                    var pulseGenerator = element as PulseGenerator;
                    // The period minimum is the current width plus one width step, but never below
                    // the limit's period minimum. Example: width 0.5, step 0.01 and period minimum
                    // 0.1 give a minimum period of 0.51.
                    regps.Add(new ParameterRangeViewModel<double>(pulseGenerator.PeriodInSeconds_Param,
                        () => Math.Max(pulseGenerator.PulseWidthInSeconds + cfg.LZGConfig.LimitsList.LeGenLength.Step,
                            cfg.LZGConfig.LimitsList.LeGenPeriod.Min),
                        () => cfg.LZGConfig.LimitsList.LeGenPeriod.Max,
                        GetLogicElementTypeName(element), element.Name, element.GetSettingUnit(), smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        CorrectionValue = (d) => Math.Round(d, cfg.LZGConfig.LimitsList.LeGenPeriod.GetFractionalDigits),
                        AfterChange = (d) => UpdateRangeDescription(),
                        LogicElementSuffix = Resources._period,
                        Group1 = element.FrameName
                    });
                    // The width maximum is the current period minus one width step. Because both
                    // bounds are lambdas and AfterChange refreshes all ranges, editing either
                    // value moves the other value's limits.
                    regps.Add(new ParameterRangeViewModel<double>(pulseGenerator.PulseWidthInSeconds_Param,
                        () => cfg.LZGConfig.LimitsList.LeGenLength.Min,
                        () => pulseGenerator.PeriodInSeconds_Param - cfg.LZGConfig.LimitsList.LeGenLength.Step,
                        GetLogicElementTypeName(element), element.Name, element.GetSettingUnit(), smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        CorrectionValue = (d) => Math.Round(d, cfg.LZGConfig.LimitsList.LeGenLength.GetFractionalDigits),
                        AfterChange = (d) => UpdateRangeDescription(),
                        LogicElementSuffix = Resources._width,
                        Group1 = element.FrameName
                    });

                }
                else if (element is Counter)
                {
                    // A counter takes whole numbers within the element's own fixed minimum and
                    // maximum.
                    regps.Add(new ParameterRangeDoubleToIntViewModel(element.SettingValue_Param, element.MinSettingValue,
                        element.MaxSettingValue,
                        GetLogicElementTypeName(element), element.Name, element.GetSettingUnit(), smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        Group1 = element.FrameName
                    });
                }
                else if (element is ChRom)
                {
                    var chRom = element as ChRom;
                    // For a step counter, NMin, NStart, NMax and the dead levels constrain each
                    // other, and each range editor recomputes its bounds from the current values.
                    regps.Add(new ParameterRangeDoubleToIntViewModel(chRom.NMin_Param,
                        () => 1,
                        () =>
                        {
                            double maxValGroup = cfg.LZGConfig.LimitsList.LeChromNmin.Max;
                            // When NMin is shared but any related value differs per setting group,
                            // NMin must fit every group, so each group's NMax, NStart and dead
                            // levels are scanned.
                            if (!chRom.NMin_Param.HasGroups && (chRom.NMax_Param.HasGroups ||
                                                                chRom.DeadLevels_Param.HasGroups ||
                                                                chRom.NStart_Param.HasGroups))
                            {
                                for (var i = 0; i < cfg.SettingSuiteList.Count; i++)
                                {
                                    var maxValGroups = Math.Min(chRom.NMax_Param.GetValue(i), chRom.NStart_Param.GetValue(i));
                                    // Example: group 0 with NMax 10, NStart 6 and dead levels
                                    // "3,8" yields 3; group 1 with NMax 12, NStart 9 and no dead
                                    // levels yields 9; the smallest, 3, caps NMin. int.Parse
                                    // throws on non-integer text.
                                    chRom.GetDeadLevels(i).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                        .Each(dl =>
                                        {
                                            maxValGroups = Math.Min(maxValGroups, int.Parse(dl));
                                        });

                                    if (maxValGroups < maxValGroup)
                                        maxValGroup = maxValGroups;
                                }
                            }

                            // The final cap is the smallest of the limit maximum, the current
                            // NStart and the per-group cap. Without per-group scanning, the
                            // per-group cap equals the limit maximum.
                            return Math.Min(Math.Min(cfg.LZGConfig.LimitsList.LeChromNmin.Max, chRom.NStart), maxValGroup);
                        },
                        GetLogicElementTypeName(element), element.Name, element.GetSettingUnit(), smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        AfterChange = (d) => UpdateRangeDescription(),
                        LogicElementSuffix = Resources.MinPointLevel,
                        Group1 = element.FrameName
                    });

                    regps.Add(new ParameterRangeDoubleToIntViewModel(chRom.NStart_Param,
                        () =>
                        {
                            // NStart must lie between NMin and NMax; the lower bound is NMin capped
                            // by the limit maximum, raised to the largest NMin of any group.
                            var maxValue = Math.Min(cfg.LZGConfig.LimitsList.LeChromNmin.Max, chRom.NMin);
                            if (!chRom.NStart_Param.HasGroups && (chRom.NMax_Param.HasGroups ||
                                                                    chRom.DeadLevels_Param.HasGroups ||
                                                                    chRom.NMin_Param.HasGroups))
                            {
                                var maxValGroup = cfg.SettingSuiteList.Select(s => chRom.NMin_Param.GetValue(s.Index))
                                    .Max();
                                maxValue = Math.Max(maxValue, maxValGroup);
                            }
                            return maxValue;
                        },
                        () =>
                        {
                            // The NStart maximum is the current NMax capped by the limit. When
                            // NStart is shared but other values vary per group, it is lowered
                            // further to the smallest NMax of any group.
                            var maxValue = Math.Min(cfg.LZGConfig.LimitsList.LeChromNmax.Max, chRom.NMax);
                            if (!chRom.NStart_Param.HasGroups && (chRom.NMax_Param.HasGroups ||
                                                                    chRom.DeadLevels_Param.HasGroups ||
                                                                    chRom.NMin_Param.HasGroups))
                            {
                                var minValGroup = cfg.SettingSuiteList.Select(s => chRom.NMax_Param.GetValue(s.Index))
                                    .Min();
                                maxValue = Math.Min(maxValue, minValGroup);
                            }
                            return maxValue;
                        },
                        GetLogicElementTypeName(element), element.Name, element.GetSettingUnit(), smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        AfterChange = (d) => UpdateRangeDescription(),
                        LogicElementSuffix = Resources.StartPointLevel,
                        Group1 = element.FrameName
                    });

                    regps.Add(new ParameterRangeDoubleToIntViewModel(chRom.NMax_Param,
                        () =>
                        {
                            // The NMax minimum starts from NStart capped by the LeChromNinit
                            // limit. When NMax is shared and the others vary per group, it is
                            // raised to each group's largest NMin, NStart or dead level.
                            var maxValue = Math.Min(cfg.LZGConfig.LimitsList.LeChromNinit.Max, chRom.NStart);
                            if (!chRom.NMax_Param.HasGroups && (chRom.NMin_Param.HasGroups ||
                                                                chRom.DeadLevels_Param.HasGroups ||
                                                                chRom.NStart_Param.HasGroups))
                            {
                                for (var i = 0; i < cfg.SettingSuiteList.Count; i++)
                                {
                                    var maxValGroups = Math.Max(chRom.NMin_Param.GetValue(i), chRom.NStart_Param.GetValue(i));
                                    chRom.GetDeadLevels(i).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                        .Each((dl) =>
                                        {
                                            maxValGroups = Math.Max(maxValGroups, int.Parse(dl));
                                        });

                                    // The largest of these per-group values, together with the
                                    // capped NStart, becomes the lower bound shown for NMax.
                                    if (maxValGroups > maxValue)
                                        maxValue = maxValGroups;
                                }
                            }

                            return maxValue;
                        },
                        () => Math.Min(cfg.LZGConfig.LimitsList.LeChromNmax.Max, 64),
                        GetLogicElementTypeName(element), element.Name, element.GetSettingUnit(), smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        AfterChange = (d) => UpdateRangeDescription(),
                        LogicElementSuffix = Resources.MaxPointLevel,
                        Group1 = element.FrameName
                    });

                    // Dead levels are a comma-separated text of integers, and BeforeChange throws
                    // a ValidationException to reject a bad value. An empty value is accepted
                    // without checks.
                    regps.Add(new ParameterViewModel<string>(chRom.DeadLevels_Param,
                        GetLogicElementTypeName(element), element.Name, null, "")
                    {
                        BeforeChange = (value) =>
                        {
                            if(value.IsEmpty())
                                return;
                            int res;
                            // The split keeps empty items, so text such as "3,,5" or a trailing
                            // comma fails this format check.
                            if (value.Split(',').Any(x => !int.TryParse(x, out res)))
                            {
                                throw new ValidationException(Resources.InvalidFormatValuesMustBeIntegerAndSeparatedByCommas);
                            }
                            
                            // Each level must lie within the NMin..NMax range of the active
                            // setting group.
                            if (value.Split(',').Any(x => !int.TryParse(x, out res) ||
                                                          res.NotInRange((int)chRom.NMin_Param.GetValue(MainViewModel.T200Static.ActiveGroup),
                                                          (int)chRom.NMax_Param.GetValue(MainViewModel.T200Static.ActiveGroup))))
                            {
                                throw new ValidationException(Resources.TheValueIsNotInTheValidRange);
                            }

                            var param = chRom.DeadLevels_Param;
                            // When the dead levels are shared but NMin or NMax vary per group,
                            // every group's range is checked, and the message names the bounds of
                            // the first group that fails.
                            if (param?.HasGroups != true && (chRom.NMax_Param.HasGroups || chRom.NMin_Param.HasGroups))
                            {
                                for (int groupIndex = 0; groupIndex < cfg.SettingSuiteList.Count; groupIndex++)
                                {
                                    if (value.Split(',').Any(x => !int.TryParse(x, out res) ||
                                        res.NotInRange((int)chRom.NMin_Param.GetValue(groupIndex),
                                        (int)chRom.NMax_Param.GetValue(groupIndex))))
                                        throw new ValidationException(string.Format(Resources.TheValueIsNotInTheValidRange01, (int)chRom.NMin_Param.GetValue(groupIndex),
                                            (int)chRom.NMax_Param.GetValue(groupIndex)));
                                }
                            }
                        },
                        LogicElementSuffix = Resources.DeadLevelsNumbers,
                        Enabled = chRom.DeadLevels_Param?.IsIndividual == false || !(string.IsNullOrEmpty(chRom.DeadLevels_Param?.Value)),
                        Group1 = element.FrameName
                    });
                }
                else
                    regps.Add(new ParameterRangeViewModel<double>(element.SettingValue_Param, element.MinSettingValue, element.MaxSettingValue,
                        GetLogicElementTypeName(element), element.Name, element.GetSettingUnit(), smallDesc)
                    {
                        Enabled = element.SettingChangeable,
                        StringFormat = "0.###",
                        Group1 = element.FrameName
                    });

                // Each element can own several rows (period and width, or the four step-counter
                // rows). These callbacks search LogicElements at call time, so a name or
                // description change refreshes every row of the same element.
                if (isAllowNameChanged)
                {          
                    regps.OfType<ParameterViewModel>().ToList().ForEach(l =>
                    {
                        l.LogicElement = element;
                        l.LogicElementDescChange = () =>
                            LogicElements.OfType<ParameterViewModel>().Where(s => s.LogicElement == element).ToList()
                                .ForEach(p => p.UpdateLogicElementDesc());
                        l.LogicElementNameChange = () =>
                            LogicElements.OfType<ParameterViewModel>().Where(s => s.LogicElement == element).ToList()
                                .ForEach(p => p.UpdateLogicElementName());
                    });
                }
                // EnabledDescription follows only the permission, so a row the model marks
                // unchangeable can still have its description edited.
                regps.ForEach(set =>
                {
                    set.Enabled = set.Enabled && allowChange;
                    set.EnabledDescription = allowChange;
                });

                LogicElements.AddRange(regps);
            }
            // Raised once after all elements have been added, not once for each element.
            OnPropertyChanged("LogicElements");
        }

        /// <summary>
        /// Returns the localized heading for an element's type. Unrecognized types, and a
        /// MonostableConstant whose type is neither Pulse nor WithInterruption, get an empty
        /// string.
        /// </summary>
        public string GetLogicElementTypeName(CzgLogicElement2 element)
        {
            var name = string.Empty;
            var elem = element as CzgLogicElement2;
            if (elem is Delay)
                name = Resources.TimeDelays;
            else if (elem is ProgramLining)
                name = Resources.ProgramLining;
            else if (elem is Counter)
                name = Resources.Counters;
            else if (elem is MonostableConstant)
            {
                var me = element as MonostableConstant;
                if (me.MonostableConstantType == MonostableConstantType.Pulse)
                    name = Resources.PulseShaper;
                else if (me.MonostableConstantType == MonostableConstantType.WithInterruption)
                    name = Resources.PulseShaperWithInterruption;
            }
            else if (elem is PulseGenerator)
                name = Resources.PulseGenerator;
            else if (elem is ChRom)
                name = Resources.Steps_counter;
            else if (elem is AnalogConstant)
                name = Resources.Analog_Const;

            return name;
        }

        public void UpdateRangeDescription()
        {
            // Makes every range row in LogicElements re-evaluate its bound lambdas; the rows with
            // coupled bounds call this from AfterChange.
            LogicElements.OfType<IRangeSetting>().ToList().ForEach(p=>p.UpdateRange());
        }

        /// <summary>
        /// Reports only changed protection rows from Settings; logic-element rows are not included.
        /// A heading line is written whenever the Group differs from the previous row, so a group
        /// that reappears later gets a second heading.
        /// </summary>
        public string GenerateChangeReport()
        {
            var report = string.Empty;
            var terminal = MainViewModel.T200Static;

            var parSet = Settings.OfType<ParameterViewModel>().Where(s => s.IsChanged.Any).ToList();

            if (parSet.Any())
            {
                var curName = parSet[0].Group;
                report += $"\t{curName}{Environment.NewLine}";
                            
                foreach (var value in parSet)
                {
                    if (value.Group != curName)
                    {
                        curName = value.Group;
                        report += $"\t{curName}{Environment.NewLine}";
                    }

                    // Without setting groups, or for a common value, one line compares slot 0.
                    // Otherwise there is one line for each group whose IsChanged flag is set, for
                    // example "\t\tName (group A) 1 -> 2".
                    if(terminal.SettingGroups == null || terminal.SettingGroups.Count == 0 || value.IsCommon)
                        report += $"\t\t{value.Name} {value.GetOldValue(0)} -> {value.GetValue(0)}{Environment.NewLine}";
                    else
                        for (int i = 0; i < terminal.SettingGroups.Count; i++)
                        {
                            if(value.IsChanged[i])
                                report += $"\t\t{value.Name} ({Resources._group} {terminal.SettingGroups[i].Name}) {value.GetOldValue(i)} -> {value.GetValue(i)}{Environment.NewLine}";
                        }
                }
            }

            return report;
        }
    }

    /// <summary>
    /// A unit selector bound directly to one protection setting's UnitMode; AddProtectSettings
    /// creates it only for settings that allow both modes.
    /// </summary>
    class ProtectUnitViewModel : UnitComboboxViewModel
    {
        private readonly CzgProtectSetting2 _setting;

        public override Object Value
        {
            get { return _setting.UnitMode; }
            // Changing the mode converts how the setting is shown, so the selected page is forced
            // to redraw its values in the new units.
            set
            {
                _setting.ChangeUnitMode((Units.UnitMode) value);
                MainViewModel.Instance.SelectedPage.ForceUpdate();
            }
        }

        public bool IsChanged
        {
            get { return ((ICzgParameter)_setting.UnitMode_Param).IsChanged; }
        }

        public ProtectUnitViewModel(CzgProtectSetting2 setting)
        {
            _setting = setting;
            var unitDict = new List<KeyValuePair<Units.UnitMode, string>>();
            // The Primary entry comes first when it is available. The Both mode yields two
            // entries, and a single mode yields one.
            if (setting.AvailableUnitModes == Units.UnitMode.Primary || setting.AvailableUnitModes == Units.UnitMode.Both)
                unitDict.Add(new KeyValuePair<Units.UnitMode, string>(Units.UnitMode.Primary, setting.Unit.Name));
            if (setting.AvailableUnitModes == Units.UnitMode.Nominal || setting.AvailableUnitModes == Units.UnitMode.Both)
                unitDict.Add(new KeyValuePair<Units.UnitMode, string>(Units.UnitMode.Nominal, setting.Unit.NominalName));
            
            // Each entry shows the unit's display name and carries the mode that the Value setter
            // passes to ChangeUnitMode.
            Values = unitDict.Select(s => new NameValuePair<string, Units.UnitMode>(s.Value, s.Key)).ToList();
        }
    }
}
