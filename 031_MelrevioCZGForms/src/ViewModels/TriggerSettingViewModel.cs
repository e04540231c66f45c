/*
 * Wraps one trigger setting for editing and sends every property change through a command object
 * instead of writing the setting directly. Each setter first compares the new value with the
 * current one. Name and period are then validated, and a rejected value raises a DataException
 * with a resource message rather than being ignored. The command goes to the document's command
 * manager when one is set, or is executed directly otherwise.
 */
using System;
using System.Data;
using System.Linq;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.ViewModels
{
    public class TriggerSettingViewModel
    {
        private const uint MinValidPeriod = 1;
        private const uint MaxValidPeriod = 99999;
        private const int MaxNameLength = 80;

        private readonly CzgDocumentView2 _document;
        private readonly MeasurementLoggerCommands _commands;

        public TriggerSetting TriggerSetting { get; }

        /// <summary>
        /// Converts the zero-based setting index to a one-based number, so an Index of 0 shows as
        /// 1.
        /// </summary>
        public int Index => TriggerSetting.Index + 1;

        public string Name
        {
            get { return TriggerSetting.Name; }
            set
            {
                // Because ValidateName throws on a bad name instead of returning false, an invalid
                // name raises an exception here. A null or blank name passes and is sent to the
                // command untrimmed.
                if (TriggerSetting.Name != value && ValidateName(value))
                    ExecuteCommand(_commands.TriggerNameChangeCommand(TriggerSetting, value));
            }
        }

        public MeasurementTriggerType TriggerType
        {
            get { return TriggerSetting.TriggerType; }
            set
            {
                if (TriggerSetting.TriggerType != value)
                    ExecuteCommand(_commands.TriggerTypeChangeCommand(TriggerSetting, value));
            }
        }

        public MeasurementTriggerCondition TriggerCondition
        {
            get { return TriggerSetting.TriggerCondition; }
            set
            {
                if (TriggerSetting.TriggerCondition != value)
                    ExecuteCommand(_commands.TriggerConditionChangeCommand(TriggerSetting, value));
            }
        }

        public CzgImos2 Imos
        {
            get { return TriggerSetting.Imos; }
            set
            {
                // Compares by reference, so an equal but distinct Imos instance still issues a
                // command.
                if (!ReferenceEquals(TriggerSetting.Imos, value))
                    ExecuteCommand(_commands.TriggerImosChangeCommand(TriggerSetting, value));
            }
        }

        public uint Period
        {
            get { return TriggerSetting.Period; }
            set
            {
                if (TriggerSetting.Period != value && ValidatePeriod(value))
                    ExecuteCommand(_commands.TriggerPeriodChangeCommand(TriggerSetting, value));
            }
        }

        public TriggerSettingViewModel(TriggerSetting triggerSetting, CzgDocumentView2 document, 
            MeasurementLoggerCommands commands)
        {
            TriggerSetting = triggerSetting ?? throw new ArgumentNullException(nameof(triggerSetting));
            _document = document ?? throw new ArgumentNullException(nameof(document));
            _commands = commands ?? throw new ArgumentNullException(nameof(commands));
        }

        private static bool ValidatePeriod(uint value)
        {
            // The valid range is 1 to 99999 inclusive, so 0 or 100000 throws.
            if (value < MinValidPeriod ||
                value > MaxValidPeriod)
                throw new DataException(Resources.RL_PeriodLengthError);

            return true;
        }

        private bool ValidateName(string name)
        {
            var clearName = name?.Trim();

            // A blank name skips the duplicate and length checks. Any other name is trimmed and
            // compared ordinally, so case-sensitively, against the names in Owner.
            if (string.IsNullOrEmpty(clearName))
                return true;

            // Duplicate names are prohibited
            if (TriggerSetting.Owner.Any((TriggerSetting ts) => string.CompareOrdinal(ts.Name, clearName) == 0
            ))
                throw new DataException(Resources.RL_DuplicateName);

            // Validation of name length limitation
            if (clearName.Length > MaxNameLength)
                throw new DataException(string.Format(Resources.RL_NameLengthError,
                    MaxNameLength));

            return true;
        }

        private void ExecuteCommand(ICzgCommand command)
        {
            // The command manager is used when present; otherwise the command runs on its own.
            if (_document.CzgCommandManager != null)
                _document.CzgCommandManager.Execute(command);
            else
                command.Execute();
        }
    }
}
