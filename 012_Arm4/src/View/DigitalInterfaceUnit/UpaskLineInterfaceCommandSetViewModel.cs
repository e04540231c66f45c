/*
 * Builds the editable parameter rows for the command sets of the two line interfaces held in the
 * configuration. OnUpdate walks each command group of the line interface block and adds eight rows
 * per group. Each row wraps the same parameter from both interfaces. Rows are enabled from each
 * interface's enable switch, and the reserve address rows also depend on whether reservation is
 * set for that group. The reservation row carries callbacks that record the previous value, may
 * reset one interface's time-slot settings and refresh the reserve address rows. Bound views are
 * notified after the list is rebuilt, and Dispose empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View.DigitalInterfaceUnit
{
    // ViewModel набора параметров для кадра в пространстве команд УПАСК
    internal class UpaskLineInterfaceCommandSetViewModel : ParametersLineInterfaceViewModelBase
    {
        #region Свойства
        public List<AnalogInputSettings> Signals { get; private set; }
        public bool FirstEnabledLineInterface { get; private set; }
        public bool SecondEnabledLineInterface { get; private set; }
        #endregion Свойства

        #region Public & Protected Methods
        /// <summary>
        /// Starts with an empty list, so bindings and Dispose see a non-null collection before the
        /// first OnUpdate.
        /// </summary>
        public UpaskLineInterfaceCommandSetViewModel()
        {
            LineInterfacesList = new List<ParameterLineInterfaceViewModelBase>();
        }

        /// <summary>
        /// Метод обновления параметров
        /// </summary>
        /// <param name="config">Конфигурация</param>
        protected override void OnUpdate(CzgConfig2 config)
        {
            var lzgLimitsList = config.LZGConfig.LimitsList;
            // A new list is built on every update, so rows from an earlier configuration are
            // dropped rather than merged.
            LineInterfacesList = new List<ParameterLineInterfaceViewModelBase>();

            var lineInterfacesSettings = config.UpaskInterfaceSettings.LineInterfaces;

            // Indexes 0 and 1 are read directly, so the configuration must hold at least two line
            // interfaces.
            var firstInterfaceEnabled = lineInterfacesSettings[0].GeneralParams.EnableLineInterface;
            var secondInterfaceEnabled = lineInterfacesSettings[1].GeneralParams.EnableLineInterface;
            FirstEnabledLineInterface = firstInterfaceEnabled;
            SecondEnabledLineInterface = secondInterfaceEnabled;

            // Snapshot of which groups of the first interface have reservation set (value above
            // zero). It is read once here for the initial reserve-address enable state.
            // AfterChange recomputes it from the live settings.
            var list0 =
                lineInterfacesSettings[0].CommandSetParams.CmdReserv_Param.Select(
                    x => x.Value > 0).ToList();
            var list1 =
                lineInterfacesSettings[1].CommandSetParams.CmdReserv_Param.Select(
                    x => x.Value > 0).ToList();
            // This one list instance is shared as EnabledList by every non-reserve row of every
            // group.
            var listEnabled = new List<bool> { firstInterfaceEnabled, secondInterfaceEnabled };

            // One iteration per command group. The reservation lists above are indexed by the same
            // counter, so they need at least this many entries.
            var partSignalCount = config.BlockList.LineInterfaceBlock.PartSignalCount;
            for (int i = 0; i < partSignalCount; i++)
            {
                // The group caption covers that group's command numbers. With a signals count of
                // 8, i = 1 gives ": 9 - 16".
                var numCommandsGroupName = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Resources.CommandSetParameters, ": " +
                    ((Features.CommandSetSignalsCount * i) + 1) + " - " +
                    (Features.CommandSetSignalsCount * (i + 1)));

                // Copy of the loop counter for the BeforeChange and AfterChange lambdas. These run
                // later, when i would already equal partSignalCount, because a for-loop variable
                // is shared across iterations.
                var groupNumber = i;
                // Per-group slot written by BeforeChange and read by AfterChange of the same
                // group's reservation row.
                int oldValue = 0;

                // Разрешить передачу команд
                var xx = new List<bool> { firstInterfaceEnabled && list0[i], secondInterfaceEnabled && list1[i] };
                // Each Select gathers the same group's parameter from both interfaces, so every
                // row holds one entry per interface.
                LineInterfacesList.Add(new BoolParameterLineInterfaceCheckBoxViewModel(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.EnableCmdTransm_Param[groupNumber]).ToList(),
                    numCommandsGroupName,
                    Resources.DIO_EnableCmdTransm)
                { EnabledList = listEnabled });

                // Разрешить прием команд
                LineInterfacesList.Add(new BoolParameterLineInterfaceCheckBoxViewModel(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.EnableCmdRec_Param[groupNumber]).ToList(),
                    numCommandsGroupName,
                    Resources.DIO_EnableCmdRec)
                { EnabledList = listEnabled });

                // Адрес передачи
                LineInterfacesList.Add(new ParameterLineInterfaceRangeViewModel<int>(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.TransmAddr_Param[groupNumber]).ToList(),
                    lzgLimitsList.DIU_CommandSetParamAddresLimit,
                    numCommandsGroupName,
                    Resources.DIO_TransmAddr)
                { EnabledList = listEnabled });

                // Адрес приема
                LineInterfacesList.Add(new ParameterLineInterfaceRangeViewModel<int>(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.RecAddr_Param[groupNumber]).ToList(),
                    lzgLimitsList.DIU_CommandSetParamAddresLimit,
                    numCommandsGroupName,
                    Resources.DIO_RecAddr)
                { EnabledList = listEnabled });

                // Количество команд
                LineInterfacesList.Add(new ParameterLineInterfaceComboBoxViewModel<int>(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.CmdCount_Param[groupNumber]).ToList(),
                    lzgLimitsList.DIO_CommandCountValues,
                    numCommandsGroupName,
                    Resources.DIO_CmdCount)
                { EnabledList = listEnabled });

                // Резервирование команд
                LineInterfacesList.Add(new ParameterLineInterfaceComboBoxViewModel<int>(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.CmdReserv_Param[groupNumber]).ToList(),
                    LineInterfaceData.CommandReservValues.Select(x => new { Name = x.Value, Value = x.Key }),
                    numCommandsGroupName,
                    Resources.DIO_CmdReserv,
                    LineInterfaceData.CommandReservValuesTwo.Select(x => new { Name = x.Value, Value = x.Key }))
                {
                    // BeforeChange must run before the value is written, because it stores the old
                    // reservation value that AfterChange compares against.
                    EnabledList = listEnabled,
                    BeforeChange = (value, index) =>
                    {
                        // The index passed by the row selects the interface in LineInterfaces.
                        oldValue = config.UpaskInterfaceSettings.LineInterfaces[index].CommandSetParams.CmdReserv_Param[groupNumber].Value;
                    },
                    AfterChange = (value, index) =>
                    {
                        // Включили резервирование
                        var reservedIndex = oldValue == index + 1 ? 0 : 1;

                        // If reservation was set to zero, reservedIndex is chosen from the old
                        // value. For index 0, an old value of 1 gives interface 0 and an old value
                        // of 2 gives interface 1. That interface's time-slot settings are then
                        // reset to defaults.
                        if (value == 0)
                        {
                            config.UpaskInterfaceSettings.LineInterfaces[reservedIndex].TimeSlotParams.SetDefaultSettings();
                        }
                        else if (oldValue + value == 3)
                        {
                            // A sum of 3 means the value switched between 1 and 2, in either
                            // direction. That case also resets the time slots of the interface
                            // picked by reservedIndex.
                            config.UpaskInterfaceSettings.LineInterfaces[reservedIndex].TimeSlotParams.SetDefaultSettings();
                        }

                        // Обновить Enabled адресов приема и передачи реверва
                        var list = LineInterfacesList.Where(x =>
                                x.Name.Value.In(Resources.DIO_TransAddrReserv, Resources.DIO_RecAddrReserv)
                                && x.Group.Equals(numCommandsGroupName)).OfType<ParameterLineInterfaceViewModel>().ToList();
                        // Only this group's reserve transmit and receive address rows are matched,
                        // by resource name and group caption.
                        list.Each(param =>
                        {
                            // The enable state is rebuilt from the current reservation values
                            // rather than from list0/list1, which hold the state at update time.
                            param.EnabledList = new List<bool>
                            {
                                firstInterfaceEnabled && lineInterfacesSettings[0].CommandSetParams.CmdReserv_Param.Select(x => x.Value > 0).ToList()[groupNumber],
                                secondInterfaceEnabled && lineInterfacesSettings[1].CommandSetParams.CmdReserv_Param.Select(x => x.Value > 0).ToList()[groupNumber]
                            };

                            // Assigning EnabledList alone is not relied on, so the row is asked to
                            // re-evaluate its enabled state explicitly.
                            param.UpdateEnabled();
                        });
                    }
                });

                // Адрес передачи реверва
                LineInterfacesList.Add(new ParameterLineInterfaceRangeViewModel<int>(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.TransAddrReserv_Param[groupNumber]).ToList(),
                    lzgLimitsList.DIU_CommandSetParamAddresLimit,
                    numCommandsGroupName,
                    Resources.DIO_TransAddrReserv, "", "", "")
                { EnabledList = xx });

                // Адрес приема реверва
                LineInterfacesList.Add(new ParameterLineInterfaceRangeViewModel<int>(
                    lineInterfacesSettings.Select(x => x.CommandSetParams.RecAddrReserv_Param[groupNumber]).ToList(),
                    lzgLimitsList.DIU_CommandSetParamAddresLimit,
                    numCommandsGroupName,
                    Resources.DIO_RecAddrReserv, "", "", "")
                { EnabledList = xx });
            }

            // The properties above have private setters that raise no notification, so bound views
            // are told here, once the whole list is built.
            OnPropertyChanged("LineInterfacesList");
            OnPropertyChanged("FirstEnabledLineInterface");
            OnPropertyChanged("SecondEnabledLineInterface");
        }
        #endregion Public & Protected Methods

        #region Private Methods
        /// <summary>
        /// The base is disposed first, then the rows are dropped. The null-conditional covers a
        /// list that was never assigned.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            LineInterfacesList?.Clear();
        }
        #endregion Private Methods
    }
}
