using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Команды для журнала самопишущих регистраторов.
    /// </summary>
    public class MeasurementLoggerCommands : CzgCommandSuiteBase
    {
        /// <summary>
        /// Конструктор,создающий экземпляр команд.
        /// </summary>
        /// <param name="config">Конфигурация к которой применяются команды.</param>
        public MeasurementLoggerCommands(CzgConfig2 config)
        {
            // Every command built by this suite acts on this configuration;
            // AddRegistratorLogCommand adds new recorders to its RegistratorLogList and passes it
            // to the recorder constructor.
            CzgConfig = config;
        }

        /// <summary>
        /// Создает команду перемещения вверх регистратора в журнале.
        /// </summary>
        /// <param name="registratorLog">
        /// Регистратор, который нужно переместить.
        /// </param>
        /// <returns>Команда перемещения вверх регистратора в журнале.</returns>
        public ICzgCommand RegistratorLogMoveUpCommand(RegistratorLog registratorLog)
        {
            if (registratorLog == null)
                throw new ArgumentNullException("registratorLog");
            // The new index is computed when the command runs, not when it is created, so it is
            // one less than the recorder's position at that moment. Whether index 0 is guarded
            // against is up to Owner.MoveTo.
            return CreateCommand(
                Resources.RL_LogMoveUp,
                () => registratorLog.Owner.MoveTo(registratorLog.Index - 1, registratorLog));
        }

        /// <summary>
        /// Создает команда перемещения вниз регистратора в журнале.
        /// </summary>
        /// <param name="registratorLog">
        /// Регистратор, который нужно переместить.
        /// </param>
        /// <returns>Команда перемещения вниз регистратора в журнале.</returns>
        public ICzgCommand RegistratorLogMoveDownCommand(RegistratorLog registratorLog)
        {
            if (registratorLog == null)
                throw new ArgumentNullException("registratorLog");
            // The target is the position one after the recorder's current index. This command uses
            // the same resource caption as the move-up command.
            return CreateCommand(
                Resources.RL_LogMoveUp,
                () => registratorLog.Owner.MoveTo(registratorLog.Index + 1, registratorLog));
        }

        /// <summary>
        /// Создает команду добавления регистратора в журнал.
        /// </summary>
        /// <returns>Команда добавления регистратора в журнал.</returns>
        public ICzgCommand AddRegistratorLogCommand()
        {
            // Each run creates a fresh RegistratorLog bound to the configuration and appends it to
            // the end of the list.
            return CreateCommand(
                Resources.RL_AddLog,
                () => CzgConfig.RegistratorLogList.Add(new RegistratorLog(CzgConfig)));
        }

        /// <summary>
        /// Создает команда удаления регистратора из журнала.
        /// </summary>
        /// <param name="registratorLog">
        /// Регистратор, который нужно удалить.</param>
        /// <returns>Команда удаления регистратора из журнала.</returns>
        public ICzgCommand RemoveRegistratorLogCommand(RegistratorLog registratorLog)
        {
            if (registratorLog == null)
                throw new ArgumentNullException("registratorLog");
            // Removal goes through the recorder's Owner list, so the recorder must still belong to
            // a list when the command runs.
            return CreateCommand(
                Resources.RL_RemoveLog,
                () => registratorLog.Owner.Remove(registratorLog));
        }


        /// <summary>
        /// Создает команду изменения наименования регистратора.
        /// </summary>
        /// <param name="registratorLog">
        /// Регистратор, наименование которого нужно изменить.
        /// </param>
        /// <param name="newName">
        /// Новое значение наименования регистратора.
        /// </param>
        /// <returns>Команда нзменения наименования регистратора.</returns>
        public ICzgCommand RegistratorLogNameChangeCommand(RegistratorLog registratorLog, string newName)
        {
            if (registratorLog == null)
                throw new ArgumentNullException("registratorLog");
            // newName is not checked; null or an empty string is passed straight to the Name
            // setter.
            return CreateCommand(
                Resources.RL_LogNameChange,
                () => registratorLog.Name = newName);
        }

        /// <summary>
        /// Создает команду добавления триггера регистратору.
        /// </summary>
        /// <param name="registratorLog">
        /// Регистратор в который добавляется триггер.
        /// </param>
        /// <returns>Команда добавления триггера регистратору.</returns>
        public ICzgCommand AddTriggerCommand(RegistratorLog registratorLog)
        {
            if (registratorLog == null)
                throw new ArgumentNullException("registratorLog");
            // The new trigger is always appended with default settings; name, type and condition
            // are set by later commands.
            return CreateCommand(
                Resources.RL_AddTrigger,
                () => registratorLog.TriggerSettingList.Add(new TriggerSetting()));
        }

        /// <summary>
        /// Создает команду удаления триггера.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, который нужно удалить.
        /// </param>
        /// <returns>Команда удаления триггера.</returns>
        public ICzgCommand RemoveTriggerCommand(TriggerSetting triggerSetting)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            // The trigger is removed from whatever list its Owner names at run time.
            return CreateCommand(
                Resources.RL_RemoveTrigger,
                () => triggerSetting.Owner.Remove(triggerSetting));
        }

        /// <summary>
        /// Создает команду перемещения триггера вверх.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, который нужно переместить.
        /// </param>
        /// <returns>Команда перемещения триггера вверх.</returns>
        public ICzgCommand TriggerMoveUpCommand(TriggerSetting triggerSetting)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            // Index is read at run time, so moving several triggers one after another shifts each
            // by one from its current place.
            return CreateCommand(
                Resources.RL_TriggerMoveUp,
                () => triggerSetting.Owner.MoveTo(triggerSetting.Index - 1, triggerSetting));
        }

        /// <summary>
        /// Создает команду перемещения триггера вниз.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, который нужно переместить.
        /// </param>
        /// <returns>Команда перемещения триггера вниз.</returns>
        public ICzgCommand TriggerMoveDownCommand(TriggerSetting triggerSetting)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            // The target is Index + 1; moving the last trigger depends on how Owner.MoveTo treats
            // an index past the end.
            return CreateCommand(
                Resources.RL_TriggerMoveDown,
                () => triggerSetting.Owner.MoveTo(triggerSetting.Index + 1, triggerSetting));
        }

        /// <summary>
        /// Создает команду изменения наименования триггера.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, у которого нужно изменить наименование.
        /// </param>
        /// <param name="newName">
        /// Новое значение наименования триггера.
        /// </param>
        /// <returns>Команда изменения наименования триггера.</returns>
        public ICzgCommand TriggerNameChangeCommand(TriggerSetting triggerSetting, string newName)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            return CreateCommand(
                Resources.RL_TriggerNameChange,
                () => triggerSetting.Name = newName);
        }

        /// <summary>
        /// Создает команду изменения типа триггера.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, у которого нужно изменить тип.
        /// </param>
        /// <param name="type">
        /// Новый тип триггера.
        /// </param>
        /// <returns>Команда изменения типа триггера.</returns>
        public ICzgCommand TriggerTypeChangeCommand(
            TriggerSetting triggerSetting,
            MeasurementTriggerType type)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            // The type is assigned as given; any consistency with the condition or key is left to
            // the TriggerSetting setter.
            return CreateCommand(
                Resources.RL_TriggerTypeChange,
                () => triggerSetting.TriggerType = type);
        }

        /// <summary>
        /// Создает команду изменения условия срабатывания триггера.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, у которого нужно изменить условие срабатывания.
        /// </param>
        /// <param name="condition">
        /// Новое условие срабатывания триггера.
        /// </param>
        /// <returns>Команда изменения условия срабатывания триггера.</returns>
        public ICzgCommand TriggerConditionChangeCommand(
            TriggerSetting triggerSetting,
            MeasurementTriggerCondition condition)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            return CreateCommand(
                Resources.RL_TriggerConditionChange,
                () => triggerSetting.TriggerCondition = condition);
        }

        /// <summary>
        /// Создает команду изменения ключа матрицы.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, у которого нужно изменить ключ матрицы.
        /// </param>
        /// <param name="imos">
        /// Новый ключ матрицы.
        /// </param>
        /// <returns>Команда изменения ключа матрицы.</returns>
        public ICzgCommand TriggerImosChangeCommand(
            TriggerSetting triggerSetting,
            CzgImos2 imos)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            // Choosing a key for a trigger also makes sure the key's event is registered in at
            // least one journal.
            return CreateCommand(
                Resources.RL_TriggerImosChange,
                () =>
                    {
                        // imos is dereferenced on the next line, so a null key throws when the
                        // command runs, not when it is created.
                        triggerSetting.Imos = imos;
                        // Registration is switched on in the enabled journals only when no journal
                        // records the event yet, so an existing per-journal choice is kept.
                        if (!imos.RegistratorEvent.RegistrationState.GetAnyValueTrueJournal())
                            imos.RegistratorEvent
                                .RegistrationState.SetRegistrationInEnabledJournals(true);
                    });
        }

        /// <summary>
        /// Создает команду изменения периодичности срабатывания триггера.
        /// </summary>
        /// <param name="triggerSetting">
        /// Триггер, у которого нужно изменить периодичность срабатывания.
        /// </param>
        /// <param name="period">
        /// Новая периодичность срабатывания.
        /// </param>
        /// <returns>Команда изменения периодичности срабатывания триггера.</returns>
        public ICzgCommand TriggerPeriodChangeCommand(TriggerSetting triggerSetting, uint period)
        {
            if (triggerSetting == null)
                throw new ArgumentNullException("triggerSetting");
            // period is a uint, so negative values are excluded by type; zero is passed through
            // unchanged.
            return CreateCommand(
                Resources.RL_TriggerPeriodChange,
                () => triggerSetting.Period = period);
        }

        /// <summary>
        /// Создает команду добавления измерения к регистратору.
        /// </summary>
        /// <param name="registratorLog">
        /// Регистратор, который нужно добавить измерение.
        /// </param>
        /// <returns>Команда добавления измерения к регистратору.</returns>
        public ICzgCommand AddMeasurementCommand(RegistratorLog registratorLog)
        {
            if (registratorLog == null)
                throw new ArgumentNullException("registratorLog");
            // The new measurement is appended with default settings to this recorder's measurement
            // list.
            return CreateCommand(
                Resources.RL_MeasAdd,
                () => registratorLog.MeasurementSettingList.Add(new MeasurementSetting()));
        }

        /// <summary>
        /// Создает команду удаления измерения.
        /// </summary>
        /// <param name="measurementSetting">
        /// Измерение, которое нужно удалить.
        /// </param>
        /// <returns>Команда удаления измерения.</returns>
        public ICzgCommand RemoveMeasurementCommand(MeasurementSetting measurementSetting)
        {
            if (measurementSetting == null)
                throw new ArgumentNullException("measurementSetting");
            // The measurement is removed through its Owner list, so it must still be attached when
            // the command runs.
            return CreateCommand(
                Resources.RL_MeasRemove,
                () => measurementSetting.Owner.Remove(measurementSetting));
        }

        /// <summary>
        /// Создает команду перемещения вверх измерения.
        /// </summary>
        /// <param name="measurementSetting">
        /// Измерение, которое нужно переместить.
        /// </param>
        /// <returns>Команда перемещения вверх измерения.</returns>
        public ICzgCommand MeasurementMoveUpCommand(MeasurementSetting measurementSetting)
        {
            if (measurementSetting == null)
                throw new ArgumentNullException("measurementSetting");
            // Like the trigger moves, the target index comes from the measurement's position at
            // run time.
            return CreateCommand(
                Resources.RL_MeasMoveUp,
                () => measurementSetting.Owner.MoveTo(measurementSetting.Index - 1, measurementSetting));
        }

        /// <summary>
        /// Создает команду перемещения вниз измерения.
        /// </summary>
        /// <param name="measurementSetting">
        /// Измерение, которое нужно переместить.
        /// </param>
        /// <returns>Команда перемещения вниз измерения.</returns>
        public ICzgCommand MeasurementMoveDownCommand(MeasurementSetting measurementSetting)
        {
            if (measurementSetting == null)
                throw new ArgumentNullException("measurementSetting");
            return CreateCommand(
                Resources.RL_MeasMoveDown,
                () => measurementSetting.Owner.MoveTo(measurementSetting.Index + 1, measurementSetting));
        }

        /// <summary>
        /// Создает команду изменения наименования измерения.
        /// </summary>
        /// <param name="measurementSetting">
        /// Измерение, перименование которого нужно изменить.
        /// </param>
        /// <param name="newName">
        /// Новое наименование измерения.
        /// </param>
        /// <returns>Команда изменения наименования измерения.</returns>
        public ICzgCommand MeasurementNameChangeCommand(MeasurementSetting measurementSetting, string newName)
        {
            if (measurementSetting == null)
                throw new ArgumentNullException("measurementSetting");
            return CreateCommand(
                Resources.RL_MeasNameChange,
                () => measurementSetting.Name = newName);
        }

        /// <summary>
        /// Создает комаду изменения расчетного измерения данного измерения.
        /// </summary>
        /// <param name="measurementSetting">
        /// Измерение, расчетное измерение которого нужно изменить.
        /// </param>
        /// <param name="calculatedMeasuring">
        /// Новое значение расчетного измерения.
        /// </param>
        /// <returns>Комаду изменения расчетного измерения данного измерения.</returns>
        public ICzgCommand MeasurementCalcMeasChangeCommand(
            MeasurementSetting measurementSetting,
            ICalculatedValue calculatedMeasuring)
        {
            if (measurementSetting == null)
                throw new ArgumentNullException("measurementSetting");
            // calculatedMeasuring is not checked, so null is assigned as given.
            return CreateCommand(
                Resources.RL_MeasCalcChange,
                () => measurementSetting.CalculatedValue = calculatedMeasuring);
        }

        /// <summary>
        /// Создает команду изменения единицы измерения для данного измерения.
        /// </summary>
        /// <param name="measurementSetting">
        /// Измерение, для которого нужно изменить значение единицы измерения.
        /// </param>
        /// <param name="unit">
        /// Новая единица измерения.
        /// </param>
        /// <returns>Команда изменения единицы измерения.</returns>
        public ICzgCommand MeasurementUnitChangeCommand(
            MeasurementSetting measurementSetting,
            LZGUnit unit)
        {
            if (measurementSetting == null)
                throw new ArgumentNullException("measurementSetting");
            // The unit is assigned as given, whether or not it matches the calculated value.
            return CreateCommand(
                Resources.RL_MeasUnitChange,
                () => measurementSetting.Unit = unit);
        }
    }
}
