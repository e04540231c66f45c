/*
 * Builds editable, range-limited settings for calculated measurings from a configuration. OnUpdate
 * swaps in a fresh list, fills it through the static helper, then raises the change notification
 * so bound views reread Settings.
 */
using Arm4.View;
namespace Arm4
{
    using System.Collections.Generic;

    using Arm4.Model;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Measurings;

    using Cfg.Properties;

    /// <summary>
    /// Представляет ViewModel настроек расчетных измерений.
    /// </summary>
    internal class CalcValuesSettings : ParametersViewModelBase
    {
        #region Properties
        /// <summary>
        /// Используется ли группировка параметров солбцом Setting.
        /// </summary>
        public override bool SettingGroupsEnabled => true;

        #endregion

        protected override void OnUpdate(CzgConfig2 config)
        {
            // A new list on each update stops entries from an earlier configuration from
            // lingering.
            this.Settings = new List<ParameterViewModelBase>();
            AddCalcValuesParams(config, Settings);
            OnPropertyChanged(() => this.Settings);
        }

        /// <summary>
        /// Only appends: an empty setting list adds nothing, and a second call on the same list
        /// duplicates every entry.
        /// </summary>
        public static void AddCalcValuesParams(CzgConfig2 config, List<ParameterViewModelBase> settings)
        {
            foreach (CalculatedMeasuringSetting calcSetting in config.CalculatedMeasuringSettingList)
            {
                // Value and description are editable only if the user holds the S_CalcMea
                // permission, which is read once when the entry is built.
                settings.Add(new ParameterRangeViewModel<double>(calcSetting.Value_Param,
                    calcSetting.MinValue, calcSetting.MaxValue,
                    Resources.CalcValues, calcSetting.Name, calcSetting.MeasuringUnit.Name,
                    calcSetting.Description.GetValue())
                {
                    Enabled = MainViewModel.AllowUserPermission(Terminal200Permissions.S_CalcMea),
                    EnabledDescription = MainViewModel.AllowUserPermission(Terminal200Permissions.S_CalcMea)
                });
            }
        }
    }
}
