/*
 * Backs an editor for registrator logs and their trigger and measurement settings. The selected
 * log drives two BindingLists of per-row view models, which are rebuilt from that log whenever it
 * changes or after a trigger or measurement edit. Name/value lists serve as combo-box sources:
 * signals and calculated values are refreshed from configuration events, while units and the two
 * enum lists are fixed at construction. Every edit is a command object from
 * MeasurementLoggerCommands, run through the document's command manager when one exists and
 * directly otherwise. SetSelectedLog must come before trigger or measurement selection, since
 * those look only inside SelectedLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using TriggerSettingList = Melrevio.CZGLib.CZG2.MeasurementLogger.Settings.TriggerSettingList;

namespace Melrevio.CZGForms.ViewModels
{
    public class MeasurementLoggerViewModel
    {
        /// <summary>
        /// Supplies CZGConfig, the source of all lists here, and the optional CzgCommandManager
        /// that ExecuteCommand routes through.
        /// </summary>
        private readonly CzgDocumentView2 _document;
        private readonly MeasurementLoggerCommands _commands;

        private RegistratorLog _selectedLog;
        private TriggerSetting _selectedTrigger;
        private MeasurementSetting _selectedMeasurement;

        /// <summary>
        /// BindingList raises ListChanged on Clear and Add, so bound grids follow the full rebuilds
        /// done in UpdateTriggersAndMeasurementsBindings.
        /// </summary>
        public readonly BindingList<TriggerSettingViewModel> TriggersSettingsViewModels = new BindingList<TriggerSettingViewModel>();
        public readonly BindingList<MeasurementSettingViewModel> MeasurementsSettingsViewModels = new BindingList<MeasurementSettingViewModel>();

        /// <summary>
        /// Entry 0 is always an empty name with a null value, giving the combo a "none" choice.
        /// Calculated measurings come next, then slow logic outputs.
        /// </summary>
        public readonly List<KeyValuePair<string, ICalculatedValue>> DataSourceCM = new List<KeyValuePair<string, ICalculatedValue>>();
        /// <summary>
        /// Entry 0 is likewise an empty name with a null signal; the rest are filtered signals from
        /// the matrix.
        /// </summary>
        public readonly List<KeyValuePair<string, CzgImos2>> DataSourceImoses = new List<KeyValuePair<string, CzgImos2>>();
        /// <summary>
        /// Filled once in the constructor and not refreshed afterwards, unlike the two lists above.
        /// </summary>
        public readonly List<KeyValuePair<string, LZGUnit>> DsUnits;
        /// <summary>
        /// Each enum value indexes the name array by its integer value, so the enum values must be
        /// 0 and 1 in the same order as triggerTypesNames. For example, the value 1 gets
        /// Resources.RL_ByTimer, and a value of 2 would throw IndexOutOfRangeException.
        /// </summary>
        public readonly List<KeyValuePair<string, MeasurementTriggerType>> DataSourceTS = Enum.GetValues(typeof (MeasurementTriggerType)).Cast<MeasurementTriggerType>().Select(x => new KeyValuePair<string, MeasurementTriggerType>(triggerTypesNames[(int) x], x)).ToList();
        /// <summary>
        /// Uses the same indexing rule as DataSourceTS, with conditionTypesNames matched to
        /// MeasurementTriggerCondition by integer value.
        /// </summary>
        public readonly List<KeyValuePair<string, MeasurementTriggerCondition>> DSConditions = Enum.GetValues(typeof (MeasurementTriggerCondition)).Cast<MeasurementTriggerCondition>().Select(x => new KeyValuePair<string, MeasurementTriggerCondition>(conditionTypesNames[(int) x], x)).ToList();

        public RegistratorLog SelectedLog
        {
            get { return _selectedLog; }
            // There is no equality check here, so assigning the same log, or null, still clears
            // and rebuilds both row lists and replaces every row view model.
            set
            {
                _selectedLog = value;

                UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateAll);
            }
        }

        public TriggerSetting SelectedTrigger
        {
            get { return _selectedTrigger; }
            set
            {
                // Static Equals handles null on either side; unlike SelectedLog, this setter
                // leaves the bound lists alone.
                if (Equals(_selectedTrigger, value)) return;
                _selectedTrigger = value;
            }
        }

        public MeasurementSetting SelectedMeasurement
        {
            get { return _selectedMeasurement; }
            set
            {
                if (Equals(_selectedMeasurement, value)) return;
                _selectedMeasurement = value;
            }
        }

        /// <summary>
        /// A new array is built on each access; its order defines the index mapping used by
        /// DataSourceTS.
        /// </summary>
        private static string[] triggerTypesNames
        {
            get
            {
                return new[]
                    {
                        Resources.RL_ByLogicalSignal,
                        Resources.RL_ByTimer
                    };
            }
        }

        private static string[] conditionTypesNames
        {
            get
            {
                return new[]
                    {
                        Resources.RL_Front,
                        Resources.RL_Decline
                    };
            }
        }


        public MeasurementLoggerViewModel(CzgDocumentView2 documentView)
        {
            _document = documentView;
            _commands = new MeasurementLoggerCommands(_document.CZGConfig);

            // Removing before adding keeps at most one subscription of this instance's handler on
            // each event.
            _document.CZGConfig.CalculatedMeasuringList.CalculatedMeasuringListChanged -= CMListOrSLOutputsChanged;
            _document.CZGConfig.CalculatedMeasuringList.CalculatedMeasuringListChanged += CMListOrSLOutputsChanged;

            _document.CZGConfig.SlowLogicOutputs.OutputListChanged -= CMListOrSLOutputsChanged;
            _document.CZGConfig.SlowLogicOutputs.OutputListChanged += CMListOrSLOutputsChanged;

            _document.CZGConfig.Matrix.ImosListChanged -= ImosListChanged;
            _document.CZGConfig.Matrix.ImosListChanged += ImosListChanged;

            // Fills the signal and calculated-value sources before the unit list is built.
            UpdateDataSources();
            List<LZGUnit> unitList = _document.CZGConfig.LZGConfig.UnitList.ToList();
            // Ordinal comparison sorts by character code, so "B" comes before "a" (66 < 97), and
            // the order does not depend on culture.
            unitList.Sort((a, b) => String.Compare(a.Name, b.Name, StringComparison.Ordinal));
            // A null unit gets an empty display name instead of throwing.
            DsUnits = unitList.Select(item => new KeyValuePair<string, LZGUnit>(item?.Name ?? string.Empty, item)).ToList();
        }
        
        /// <summary>
        /// UpdateAll rebuilds both lists and the other options rebuild one. When SelectedLog is
        /// null, the cleared lists stay empty.
        /// </summary>
        private void UpdateTriggersAndMeasurementsBindings(UpdateOption updateOption)
        {
            switch (updateOption)
            {
                case UpdateOption.UpdateTriggers:
                    TriggersSettingsViewModels.Clear();
                    SelectedLog?.TriggerSettingList.Each(ts => TriggersSettingsViewModels.Add(new TriggerSettingViewModel(ts, _document, _commands)));
                    break;
                case UpdateOption.UpdateMeasurements:
                    MeasurementsSettingsViewModels.Clear();
                    SelectedLog?.MeasurementSettingList.Each(ms => MeasurementsSettingsViewModels.Add(new MeasurementSettingViewModel(ms, _document, _commands)));
                    break;
                case UpdateOption.UpdateAll:
                    TriggersSettingsViewModels.Clear();
                    SelectedLog?.TriggerSettingList.Each(ts => TriggersSettingsViewModels.Add(new TriggerSettingViewModel(ts, _document, _commands)));
                    MeasurementsSettingsViewModels.Clear();
                    SelectedLog?.MeasurementSettingList.Each(ms => MeasurementsSettingsViewModels.Add(new MeasurementSettingViewModel(ms, _document, _commands)));
                    break;
                default:
                    break;
            }
        }

        public void UpdateDataSources()
        {
            // Calls both handlers directly with a null sender; neither handler reads its
            // arguments.
            ImosListChanged(null, EventArgs.Empty);
            CMListOrSLOutputsChanged(null, EventArgs.Empty);
        }

        private void ImosListChanged(object sender, EventArgs e)
        {
            DataSourceImoses.Clear();
            DataSourceImoses.Add(new KeyValuePair<string, CzgImos2>(string.Empty, null));
            // Because && binds tighter than ||, a signal is kept when it is non-CP with
            // registration not enabled, or CP with a Standard signal type. A non-CP signal with no
            // DiscreteSignal is kept through ?? false, while a CP signal with none is dropped. The
            // label adds 1 to the zero-based Index, so index 0 named "X" shows as "1_X".
            _document.CZGConfig.Matrix.ImosList.Where(i => !i.IsCPSignal
                                                           && !(i.DiscreteSignal?.RegistrationEnabled() ?? false)
                                                           || (i.IsCPSignal && (i.DiscreteSignal?.SignalType == CzgDiscreteSignalType.Standard))).Each(i => DataSourceImoses.Add(new KeyValuePair<string, CzgImos2>(string.Format("{0}_{1}", i.Index + 1, i.Name), i)));

        }

        private void CMListOrSLOutputsChanged(object sender, EventArgs e)
        {
            DataSourceCM.Clear();
            DataSourceCM.Add(new KeyValuePair<string, ICalculatedValue>(string.Empty, null));
            _document.CZGConfig.CalculatedMeasuringList.Each(x => DataSourceCM.Add(new KeyValuePair<string, ICalculatedValue>(x.Name, x)));
            // A slow logic output whose Description is null or empty is listed under its
            // NumberName.
            _document.CZGConfig.SlowLogicOutputs.Each(x => DataSourceCM.Add(new KeyValuePair<string, ICalculatedValue>(string.IsNullOrEmpty(x.Description) ? x.NumberName : x.Description, x)));
        }


        /// <summary>
        /// With no command manager, the command runs directly on the model.
        /// </summary>
        private void ExecuteCommand(ICzgCommand command)
        {
            if (_document.CzgCommandManager != null)
                _document.CzgCommandManager.Execute(command);
            else
                command.Execute();
        }

        #region RegistratorLogs

        //регистратор
        public void AddRegistratorLog()
        {
            // The log-level commands in this region do not rebuild the trigger or measurement
            // lists afterwards.
            ICzgCommand addRegLogCommand = _commands.AddRegistratorLogCommand();
            ExecuteCommand(addRegLogCommand);
        }

        public void RemoveRegistratorLog()
        {
            ICzgCommand removeRegLogCommand = _commands.RemoveRegistratorLogCommand(SelectedLog);
            ExecuteCommand(removeRegLogCommand);
        }

        public void RegistratorLogMoveUp()
        {
            ICzgCommand regLogMoveUpCommand = _commands.RegistratorLogMoveUpCommand(SelectedLog);
            ExecuteCommand(regLogMoveUpCommand);
        }

        public void RegistratorLogMoveDown()
        {
            ICzgCommand regLogMoveDownCommand = _commands.RegistratorLogMoveDownCommand(SelectedLog);
            ExecuteCommand(regLogMoveDownCommand);
        }

        #endregion RegistratorLogs

        #region Triggers

        public void AddTrigger()
        {
            ICzgCommand addTriggerCommand = _commands.AddTriggerCommand(SelectedLog);
            ExecuteCommand(addTriggerCommand);

            // The rebuild is needed for the new trigger to appear, because the list holds view
            // models built at rebuild time.
            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateTriggers);
        }

        public void RemoveTrigger()
        {
            ICzgCommand removeTriggerCommand = _commands.RemoveTriggerCommand(SelectedTrigger);
            ExecuteCommand(removeTriggerCommand);

            // The rebuild replaces every trigger view model, but SelectedTrigger itself is not
            // changed here.
            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateTriggers);
        }

        public void TriggerMoveUp()
        {
            ICzgCommand triggerMoveDownCommand = _commands.TriggerMoveUpCommand(SelectedTrigger);
            ExecuteCommand(triggerMoveDownCommand);

            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateTriggers);
        }

        public void TriggerMoveDown()
        {
            ICzgCommand triggerMoveUpCommand = _commands.TriggerMoveDownCommand(SelectedTrigger);
            ExecuteCommand(triggerMoveUpCommand);

            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateTriggers);
        }
        #endregion Triggers

        #region Measurements
        public void AddMeasurement()
        {
            ICzgCommand addMeasurementCommand = _commands.AddMeasurementCommand(SelectedLog);
            ExecuteCommand(addMeasurementCommand);

            // Same rebuild pattern as triggers, applied only to the measurement list.
            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateMeasurements);
        }

        public void RemoveMeasurement()
        {
            ICzgCommand removeMeasurementCommand = _commands.RemoveMeasurementCommand(SelectedMeasurement);
            ExecuteCommand(removeMeasurementCommand);

            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateMeasurements);
        }

        public void MeasurementMoveUp()
        {
            ICzgCommand measurementMoveUpCommand = _commands.MeasurementMoveUpCommand(SelectedMeasurement);
            ExecuteCommand(measurementMoveUpCommand);

            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateMeasurements);
        }

        public void MeasurementMoveDown()
        {
            ICzgCommand measurementMoveDownCommand = _commands.MeasurementMoveDownCommand(SelectedMeasurement);
            ExecuteCommand(measurementMoveDownCommand);

            UpdateTriggersAndMeasurementsBindings(UpdateOption.UpdateMeasurements);
        }
        #endregion Measurements


        public bool CheckNameDublicates(string newName)
        {
            // Compares against every log, including the selected one, using current-culture
            // case-insensitive matching. For example, "Log1" matches an existing "log1" and
            // returns true.
            return _document.CZGConfig.RegistratorLogList.Any(j => string.Equals(j.Name, newName, StringComparison.CurrentCultureIgnoreCase));
        }

        public void RegistratorLogNameChange(string newName)
        {
            // Does not check duplicates itself; CheckNameDublicates is a separate call.
            ICzgCommand setRegLogNameCommand = _commands.RegistratorLogNameChangeCommand(SelectedLog, newName);
            ExecuteCommand(setRegLogNameCommand);
        }

        #region Selection
        public void SetSelectedTrigger(int index)
        {
            // Compares against the model's Index, which MeasurementSettingViewModel displays plus
            // one; a null SelectedLog or no match gives null.
            SelectedTrigger = SelectedLog?.TriggerSettingList.FirstOrDefault(ts => ts.Index == index);
        }

        public void SetSelectedLog(int index)
        {
            // Goes through the SelectedLog setter, so both row lists are rebuilt even when no log
            // matches and null is assigned.
            SelectedLog = _document.CZGConfig.RegistratorLogList.FirstOrDefault(rl => rl.Index == index);
        }

        public void SetSelectedMeasurement(int index)
        {
            // Uses the same model-index lookup as SetSelectedTrigger, searching only the selected
            // log's measurements.
            SelectedMeasurement = SelectedLog?.MeasurementSettingList.FirstOrDefault(ms => ms.Index == index);
        }
        #endregion Selection
    }
}
