/*
 * Wraps one MeasurementSetting as a grid row. Getters read the model directly. Setters act only
 * when the value actually differs, and then build a change command that goes through the
 * document's command manager, or runs directly when there is none. A new name is validated first,
 * and a rejected name throws DataException instead of returning false.
 */
using System;
using System.Data;
using System.Linq;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGForms.ViewModels
{
    public class MeasurementSettingViewModel
    {
        private readonly CzgDocumentView2 _document;
        private readonly MeasurementLoggerCommands _commands;

        private MeasurementSetting MeasurementSetting { get; }

        /// <summary>
        /// Shows a one-based number, so model index 0 appears as 1.
        /// </summary>
        public int Index => MeasurementSetting.Index + 1;

        public string Name
        {
            get => MeasurementSetting.Name;
            set
            {
                // The inequality check runs first, so re-entering the current name skips
                // ValidateName, whose duplicate scan would otherwise match this setting itself.
                if ((MeasurementSetting.Name != value) && ValidateName(value))
                    ExecuteCommand(_commands.MeasurementNameChangeCommand(MeasurementSetting, value));
            }
        }

        public ICalculatedValue CalculatedMeasuring
        {
            get { return MeasurementSetting.CalculatedValue; }
            set
            {
                // Compares references, so only assigning a different object issues a command.
                if (!ReferenceEquals(MeasurementSetting.CalculatedValue, value))
                    ExecuteCommand(_commands.MeasurementCalcMeasChangeCommand(MeasurementSetting, value));
            }
        }

        public LZGUnit Unit
        {
            get
            {
                return MeasurementSetting.Unit;
            }
            set
            {
                if (!ReferenceEquals(MeasurementSetting.Unit, value))
                    ExecuteCommand(_commands.MeasurementUnitChangeCommand(MeasurementSetting, value));
            }
        }

        public MeasurementSettingViewModel(MeasurementSetting measurementSetting, CzgDocumentView2 document, MeasurementLoggerCommands commands)
        {
            MeasurementSetting = measurementSetting ?? throw new ArgumentNullException("measurementSetting");
            _document = document ?? throw new ArgumentNullException("document");
            _commands = commands ?? throw new ArgumentNullException("commands");
        }

        private bool ValidateName(string name)
        {
            // Ordinal, case-sensitive comparison against every setting in Owner, so "A" and "a"
            // may coexist here, unlike log names.
            if (MeasurementSetting.Owner.Any(ms => string.CompareOrdinal(ms.Name, name) == 0))
                throw new DataException(Resources.RL_DuplicateName);
            // A null name passes this check because null?.Length > 80 is false; a name of 81
            // characters throws.
            if (name?.Length > 80)
                throw new DataException(string.Format(Resources.RL_NameLengthError, 80));
            return true;
        }

        private void ExecuteCommand(Melrevio.CzgServices.TransactionService.ICzgCommand command)
        {
            if (_document.CzgCommandManager != null)
                _document.CzgCommandManager.Execute(command);
            else
                command.Execute();
        }
    }
}
