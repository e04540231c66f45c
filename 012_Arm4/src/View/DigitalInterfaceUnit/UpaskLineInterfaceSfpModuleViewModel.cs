/*
 * Builds the SFP-module signalization settings page for the line interfaces of a configuration and
 * refreshes its thresholds from device memory. OnUpdate turns each of five module parameter sets
 * into a group of rows: a control checkbox, a signalization-setting combo box and four threshold
 * ranges. Each row edits the same parameter on every interface, and change callbacks recompute
 * which rows are enabled. LoadDDMFunctionParametersFucn runs behind a command created in OnUpdate.
 * It reads the state message block, writes the decoded thresholds into the configuration and calls
 * OnUpdate again, so the rows are rebuilt from the new values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Telerik.Windows.Controls;
using Cfg.Properties;
using Arm4.Model;

namespace Arm4.View.DigitalInterfaceUnit
{
    internal class UpaskLineInterfaceSfpModuleViewModel : PageViewModel
    {
        public LzgLimitsList limitList;
        public CzgConfig2 Config;
        /// <summary>
        /// Twenty limit ranges, four per module, in the order upper error, lower error, upper
        /// warning, lower warning. The ranges for module i sit at positions 4*i to 4*i+3.
        /// </summary>
        public List<LzgLimitRange> ThresHoldLimitList = new List<LzgLimitRange>();
        /// <summary>
        /// Holds the parsed default value of each entry in ThresHoldLimitList, at the same
        /// positions.
        /// </summary>
        public List<double> ThresHoldLimitsValueList = new List<double>();
        /// <summary>
        /// Number of SFP parameter groups per interface; both OnUpdate and the memory decoder loop
        /// over this many.
        /// </summary>
        public const int sfpModuleCount = 5;
        public LineInterfaceSfpModule Params { get; set; }
        public TermConnection Connection => MainViewModel.T200Static.Connection;
        public List<ParameterLineInterfaceViewModelBase> FirstSettings { get; set; }
        public List<ParameterLineInterfaceViewModelBase> SecondSettings { get; set; }
        public List<ParameterLineInterfaceViewModelBase> Settings { get; set; }
        /// <summary>
        /// Divisor applied to the raw 16-bit threshold words read from memory, so a raw 2550
        /// becomes 25.5.
        /// </summary>
        public double Coef = 100.0;
        public DelegateCommand LoadDDMFunctionParameters { get; set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Config = config;
            var limitList = Config.LZGConfig.LimitsList;
            // Settings is replaced on every call, so rows from an earlier call are dropped rather
            // than duplicated.
            Settings = new List<ParameterLineInterfaceViewModelBase>();
            // The limit lists are filled only on the first call. Later calls reuse them, so the
            // limits taken from that first configuration stay in effect.
            if (!ThresHoldLimitList.Any())
            {
                ThresHoldLimitList.AddRange(new List<LzgLimitRange>()
                {
                    limitList.DIO_Temp_ThresHoldUpErrLimit,
                    limitList.DIO_Temp_ThresHoldDownErrLimit,
                    limitList.DIO_Temp_ThresHoldUpWarnLimit,
                    limitList.DIO_Temp_ThresHoldDownWarnLimit,
                    limitList.DIO_Voltage_ThresHoldUpErrLimit,
                    limitList.DIO_Voltage_ThresHoldDownErrLimit,
                    limitList.DIO_Voltage_ThresHoldUpWarnLimit,
                    limitList.DIO_Voltage_ThresHoldDownWarnLimit,
                    limitList.DIO_Current_ThresHoldUpErrLimit,
                    limitList.DIO_Current_ThresHoldDownErrLimit,
                    limitList.DIO_Current_ThresHoldUpWarnLimit,
                    limitList.DIO_Current_ThresHoldDownWarnLimit,
                    limitList.DIO_TransPower_ThresHoldUpErrLimit,
                    limitList.DIO_TransPower_ThresHoldDownErrLimit,
                    limitList.DIO_TransPower_ThresHoldUpWarnLimit,
                    limitList.DIO_TransPower_ThresHoldDownWarnLimit,
                    limitList.DIO_RecPower_ThresHoldUpErrLimit,
                    limitList.DIO_RecPower_ThresHoldDownErrLimit,
                    limitList.DIO_RecPower_ThresHoldUpWarnLimit,
                    limitList.DIO_RecPower_ThresHoldDownWarnLimit
                });
                ThresHoldLimitList.Each(limit => ThresHoldLimitsValueList.Add(Common.ParseStringToDouble(limit.DefaultValue)));

            }

            var sfpModuleParameter = config.UpaskInterfaceSettings.LineInterfaces[0].SfpModuleParams;
            var collapserInterface = Resources.CollapseInterface;
            var firstInterface = config.UpaskInterfaceSettings.LineInterfaces[0];
            var secondInterface = config.UpaskInterfaceSettings.LineInterfaces[1];
            var firstReason = firstInterface.GetReason;
            var secondReason = secondInterface.GetReason;
            // An interface with a non-empty reason gets false in the visibility list and in every
            // enable list built below. The reason texts go to the checkbox and combo rows
            // alongside.
            var isFirstReasonEmpty = string.IsNullOrEmpty(firstReason);
            var isSecondReasonEmpty = string.IsNullOrEmpty(secondReason);
            var visibleList = new List<bool>{isFirstReasonEmpty, isSecondReasonEmpty}.ToList();
            var reasonEnabledList = new List<string> {firstReason, secondReason};


            // Each iteration adds six rows tagged with the module's group name. The change
            // callbacks later find their sibling rows by that name.
            for (int i = 0; i < sfpModuleCount; i++)
            {
                var groupName = sfpModuleParameter.SfpParameterList[i].GroupName;
                var groupNameLoc = sfpModuleParameter.SfpParameterList[i].GroupName;
                var unitName = sfpModuleParameter.SfpParameterList[i].UnitName;

                // The combo box for an interface is enabled when that interface has no reason and
                // monitoring is switched on. The range rows also need a setting above 0.
                var signalizationFirst = isFirstReasonEmpty && firstInterface.SfpModuleParams.SfpParameterList[i].Control;
                var signalizationSecond = isSecondReasonEmpty && secondInterface.SfpModuleParams.SfpParameterList[i].Control;
                var settingFirstActive = firstInterface.SfpModuleParams.SfpParameterList[i].Setting > 0 && signalizationFirst;
                var settingSecondActive = secondInterface.SfpModuleParams.SfpParameterList[i].Setting > 0 && signalizationSecond;
                var rangeEnabled = new List<bool> {settingFirstActive, settingSecondActive};
                // The for-loop variable i is one variable shared by all iterations, so the
                // callbacks, which run after the loop ends, capture this per-iteration copy
                // instead. The Select lambdas can use i because ToList runs them at once.
                var valueIndex = i;
                
                // The checkbox row gets its own copies of visibleList, while the combo box and
                // range rows of every group share the single visibleList instance.
                Settings.Add(new BoolParameterLineInterfaceCheckBoxViewModel(
                    config.UpaskInterfaceSettings.LineInterfaces.Select(x => x.SfpModuleParams.SfpParameterList[i].Control_Param).ToList(), 
                    collapserInterface, 
                    groupName, 
                    unitName, 
                    groupNameLoc)
                {
                    EnabledList = visibleList.ToList(),
                    VisibleList = visibleList.ToList(),
                    ReasonEnabledList = reasonEnabledList,
                    AfterChange = (value, index) =>
                    {
                        // After the control flag changes, the group's combo box is enabled per
                        // interface from the current Control values. Each range is enabled from
                        // Control together with Setting above 0, read from the model instead of
                        // the values captured when the rows were built.
                        var visibleParameters = Settings.Where(x => x.Group2.Equals(groupName)).OfType<ParameterLineInterfaceRangeViewModel<double>>();
                        var settingComboBox = Settings.Where(x => x.Group2.Equals(groupName)).OfType<ParameterLineInterfaceComboBoxViewModel<int>>().FirstOrDefault();
                        var firstcontrolVal = firstInterface.SfpModuleParams.SfpParameterList[valueIndex].Control;
                        var secondControlVal = secondInterface.SfpModuleParams.SfpParameterList[valueIndex].Control;
                        settingComboBox.EnabledList = new List<bool> { firstcontrolVal, secondControlVal};
                        settingComboBox.UpdateEnabled();
                        visibleParameters.Each(x =>
                        {
                            x.EnabledList = new List<bool>
                            {
                                firstcontrolVal && firstInterface.SfpModuleParams.SfpParameterList[valueIndex].Setting > 0,
                                secondControlVal && secondInterface.SfpModuleParams.SfpParameterList[valueIndex].Setting > 0
                            };
                            x.UpdateEnabled();
                        });
                        OnPropertyChanged("Settings");
                    }
                });
                Settings.Add(new ParameterLineInterfaceComboBoxViewModel<int>(
                    config.UpaskInterfaceSettings.LineInterfaces.Select(x => x.SfpModuleParams.SfpParameterList[i].Setting_Param).ToList(), 
                    LineInterfaceData.SfpModuleSignalizationSettings.Select(x => new System.ValueTuple<string, int>(x.Value, x.Key)).ToList(), 
                    collapserInterface, 
                    Resources.SettingSignalization, 
                    null, 
                    unitName, 
                    string.Empty, 
                    groupName)
                {
                    EnabledList = new List<bool>{signalizationFirst, signalizationSecond},
                    VisibleList = visibleList,
                    ReasonEnabledList = reasonEnabledList,
                    AfterChange = (value, index) =>
                    {
                        // Changing the setting affects only the four ranges of the group, because
                        // the combo box's own enablement depends on Control alone.
                        var visibleParameters = Settings.Where(x => x.Group2.Equals(groupName)).OfType<ParameterLineInterfaceRangeViewModel<double>>();
                        visibleParameters.Each(x =>
                        {
                            x.EnabledList = new List<bool>
                            {
                                firstInterface.SfpModuleParams.SfpParameterList[valueIndex].Control && firstInterface.SfpModuleParams.SfpParameterList[valueIndex].Setting > 0,
                                secondInterface.SfpModuleParams.SfpParameterList[valueIndex].Control && secondInterface.SfpModuleParams.SfpParameterList[valueIndex].Setting > 0
                            };
                            x.UpdateEnabled();
                        });
                        OnPropertyChanged("Settings");
                    }
                });


                // Module i takes its upper error limit from position 4*i; for i = 1 that is
                // position 4, the first voltage entry. The four range rows share one rangeEnabled
                // list until a callback gives each its own.
                Settings.Add(new ParameterLineInterfaceRangeViewModel<double>(
                    config.UpaskInterfaceSettings.LineInterfaces.Select(x => x.SfpModuleParams.SfpParameterList[i].ThresHoldUpErr_Param).ToList(),
                    ThresHoldLimitList[0 + 4 * i], collapserInterface, Resources.ThresHoldUppErr,
                    unitName, 
                    string.Empty, 
                    groupName)
                {
                    EnabledList = rangeEnabled,
                    VisibleList = visibleList
                });

                // Upper warning uses offset 2 within the group of four. The order on screen (upper
                // error, upper warning, lower warning, lower error) therefore differs from the
                // order in the list.
                Settings.Add(new ParameterLineInterfaceRangeViewModel<double>(
                    config.UpaskInterfaceSettings.LineInterfaces.Select(x => x.SfpModuleParams.SfpParameterList[i].ThresHoldUpWarn_Param).ToList(),
                    ThresHoldLimitList[2 + 4 * i], collapserInterface, Resources.ThresHoldUppWarn,
                    unitName, 
                    string.Empty, 
                    groupName)
                {
                    EnabledList = rangeEnabled,
                    VisibleList = visibleList
                });

                Settings.Add(new ParameterLineInterfaceRangeViewModel<double>(
                    config.UpaskInterfaceSettings.LineInterfaces.Select(x => x.SfpModuleParams.SfpParameterList[i].ThresHoldDownWarn_Param).ToList(),
                    ThresHoldLimitList[3 + 4 * i], collapserInterface, Resources.ThresHoldDownWarn,
                    unitName, 
                    string.Empty, 
                    groupName)
                {
                    EnabledList = rangeEnabled,
                    VisibleList = visibleList
                });

                Settings.Add(new ParameterLineInterfaceRangeViewModel<double>(
                    config.UpaskInterfaceSettings.LineInterfaces.Select(x => x.SfpModuleParams.SfpParameterList[i].ThresHoldDownErr_Param).ToList(),
                    ThresHoldLimitList[1 + 4 * i], collapserInterface, Resources.ThresHoldDownErr,
                    unitName, 
                    string.Empty, 
                    groupName)
                {
                    EnabledList = rangeEnabled,
                    VisibleList = visibleList
                });
            }

            // Notifies the view that the whole Settings list was replaced.
            OnPropertyChanged("Settings");

            // A new command is created on each update, including the rebuild triggered after
            // loading from memory.
            LoadDDMFunctionParameters = new DelegateCommand(LoadDDMFunctionParametersFucn);
        }

        public void LoadDDMFunctionParametersFucn(object obj)
        {
            var map = MainViewModel.T200Static.MemoryMap;
            // A failed read stops the load with an InfoException carrying the block address,
            // before any configuration value changes.
            if (!MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(map.LineInterfaceStateMessage))
                throw new InfoException(string.Format(Resources.ErrorInitMemMap0, map.LineInterfaceStateMessage.Address));

            // Thresholds start at byte 108 and take eight bytes per module, interface by
            // interface. Each module holds four Int16 values: upper error, lower error, upper
            // warning and lower warning.
            var index = 108;
            byte[] data = map.LineInterfaceStateMessage.Data;

            if (data != null && data.Length >= index)
            {
                foreach (var lineInterface in Config.UpaskInterfaceSettings.LineInterfaces)
                {
                    for (var i = 0; i < sfpModuleCount; i++)
                    {
                        // BitConverter reads each pair in the platform's byte order. The first
                        // interface covers bytes 108 to 147, so the second interface's values
                        // start at 148.
                        lineInterface.SfpModuleParams.SfpParameterList[i].ThresHoldUpErr = BitConverter.ToInt16(data, index) / Coef;
                        lineInterface.SfpModuleParams.SfpParameterList[i].ThresHoldDownErr = BitConverter.ToInt16(data, index + 2) / Coef;
                        lineInterface.SfpModuleParams.SfpParameterList[i].ThresHoldUpWarn = BitConverter.ToInt16(data, index + 4) / Coef;
                        lineInterface.SfpModuleParams.SfpParameterList[i].ThresHoldDownWarn = BitConverter.ToInt16(data, index + 6) / Coef;
                        index += 8;
                    }
                }
            }

            // Rebuilding the rows picks up the thresholds just written into the configuration.
            OnUpdate(Config);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The base resources are released first, then the reference to the module parameters
            // is dropped.
            Params = null;
        }
    }
}
