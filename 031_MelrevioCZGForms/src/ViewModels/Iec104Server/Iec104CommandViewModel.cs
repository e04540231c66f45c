/*
 * Exposes one IEC 104 command to the editor. Name and Model changes are not written to the command
 * but turned into commands and run through the document's command manager when one exists. Names
 * are validated first.
 */
using System;
using System.Data;
using System.Linq;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG2;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.ViewModels.Iec104Server {
	public class Iec104CommandViewModel {
		public CzgIec104Command Command { get; }

		public string Name {
			get { return Command.Name; }
			// A new name is applied only if it differs from the current one and ValidateName
			// returns true; a blank name is dropped silently, while a duplicate or too long name
			// throws.
			set {
				if (Command.Name != value)
					if (ValidateName(value))
						ExecuteCommand(_commands.CommandNameChangeCzgCommand(Command, value));
			}
		}

		public int Address {
			get { return Command.Address; }
		}

		public LzgCtlModelBase Model {
			get { return Command.CtlModel; }
			set {
				if (Command.CtlModel != value)
					ExecuteCommand(_commands.CommandModelChangeCzgCommand(Command, value));
			}
		}

		readonly CzgDocumentView2 _document;
		readonly Iec104ServerCzgCommands _commands;

		public Iec104CommandViewModel(CzgIec104Command command, CzgDocumentView2 document, Iec104ServerCzgCommands commands) {
			Command = command;
			_document = document;
			_commands = commands;
		}
		
		bool ValidateName(string name) {
			// Validation uses the trimmed text, so " A " is checked as "A"; the comparison is
			// ordinal, so "Pump" and "pump" are not duplicates.
			var clearName = name?.Trim();
			if (string.IsNullOrEmpty(clearName))
				return false;
			// Owner includes this command, so a value that trims to the current name also counts
			// as a duplicate.
			if (Command.Owner.Any(ts => string.CompareOrdinal(ts.Name, clearName) == 0))
				throw new DataException(Properties.Resources.RL_DuplicateName);
			if (clearName.Length > 60)
				throw new DataException(string.Format(Properties.Resources.RL_NameLengthError, 60));
			return true;
		}

		void ExecuteCommand(ICzgCommand command) {
			if (_document.CzgCommandManager != null)
				_document.CzgCommandManager.Execute(command);
			else
				command.Execute();
		}
	}
}
