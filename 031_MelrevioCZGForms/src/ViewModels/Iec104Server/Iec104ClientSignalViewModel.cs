/*
 * Wraps one IEC 104 client signal for display and editing. Getters read the signal directly, but
 * each flag setter never writes the signal itself: it builds a parameter-change command from the
 * shared command factory and runs it through ExecuteCommand. SetParamValue and GetParamValue reach
 * those same properties by name through reflection, so a toggle by name takes the same command
 * path. SignalInGroupIsChange is a static lookup from a numeric index to the change marker of one
 * flag on the signal.
 */
using System;
using System.Globalization;
using System.Reflection;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.ViewModels.Iec104Server {
	public class Iec104ClientSignalViewModel {
		public readonly CzgIec104ClientSignal Signal;
		readonly CzgDocumentView2 _document;
		readonly Iec104ServerCzgCommands _commands;

		/// <summary>
		/// All three arguments are checked for null here, so every member below can use them
		/// without further checks.
		/// </summary>
		public Iec104ClientSignalViewModel(CzgDocumentView2 document, Iec104ServerCzgCommands commands, CzgIec104ClientSignal signal) {
			_document = document ?? throw new ArgumentNullException("document");
			_commands = commands ?? throw new ArgumentNullException("commands");
			Signal = signal ?? throw new ArgumentNullException("signal");
		}

		public string Description {
			get { return Signal.Description; }
		}

		public string Iec104Address {
			// The address is formatted with the invariant culture so the shown text does not
			// depend on the user's locale.
			get { return Signal.Address.ToString(CultureInfo.InvariantCulture); }
		}

		public bool GeneralInterrogation {
			get { return Signal.GeneralInterrogation; }
			// The string names the signal parameter the command changes and is spelled like this
			// property; every flag below repeats the pattern with its own name, so renaming a
			// property means changing its string too.
			set { ExecuteCommand(_commands.ChangeSignalParam("GeneralInterrogation", Signal, value)); }
		}

		public bool SporadicTransmission {
			get { return Signal.SporadicTransmission; }
			set { ExecuteCommand(_commands.ChangeSignalParam("SporadicTransmission", Signal, value)); }
		}

		public bool PeriodicTransmission {
			get { return Signal.PeriodicTransmission; }
			set { ExecuteCommand(_commands.ChangeSignalParam("PeriodicTransmission", Signal, value)); }
		}

		public bool Group1 {
			get { return Signal.Group1; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group1", Signal, value)); }
		}

		public bool Group2 {
			get { return Signal.Group2; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group2", Signal, value)); }
		}

		public bool Group3 {
			get { return Signal.Group3; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group3", Signal, value)); }
		}

		public bool Group4 {
			get { return Signal.Group4; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group4", Signal, value)); }
		}

		public bool Group5 {
			get { return Signal.Group5; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group5", Signal, value)); }
		}

		public bool Group6 {
			get { return Signal.Group6; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group6", Signal, value)); }
		}

		public bool Group7 {
			get { return Signal.Group7; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group7", Signal, value)); }
		}

		public bool Group8 {
			get { return Signal.Group8; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group8", Signal, value)); }
		}

		public bool Group9 {
			get { return Signal.Group9; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group9", Signal, value)); }
		}

		public bool Group10 {
			get { return Signal.Group10; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group10", Signal, value)); }
		}

		public bool Group11 {
			get { return Signal.Group11; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group11", Signal, value)); }
		}

		public bool Group12 {
			get { return Signal.Group12; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group12", Signal, value)); }
		}

		public bool Group13 {
			get { return Signal.Group13; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group13", Signal, value)); }
		}

		public bool Group14 {
			get { return Signal.Group14; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group14", Signal, value)); }
		}

		public bool Group15 {
			get { return Signal.Group15; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group15", Signal, value)); }
		}

		public bool Group16 {
			get { return Signal.Group16; }
			set { ExecuteCommand(_commands.ChangeSignalParam("Group16", Signal, value)); }
		}

		/// <summary>
		/// When the document has a command manager the command goes through it; otherwise it is
		/// executed directly.
		/// </summary>
		void ExecuteCommand(ICzgCommand command) {
			if (_document.CzgCommandManager != null)
				_document.CzgCommandManager.Execute(command);
			else
				command.Execute();
		}

		/// <summary>
		/// Looks up a public property of this view model by name and flips it only when its current
		/// value is a bool, so the change still goes through that property's command-building
		/// setter. Names of non-bool properties such as Description are read and then ignored.
		/// Unknown names, including the Signal field, which is not a property, throw.
		/// </summary>
		public void SetParamValue(string paramName) {
			var propertyInfo = GetType().GetProperty(paramName);
			if (propertyInfo == null)
				throw new ArgumentNullException("paramName");
			var param = propertyInfo.GetValue(this, null);
			// Example: if Group3 is true, isTrue is true and the setter receives false. For
			// non-bool values isTrue is false, but the check below skips the write.
			var isTrue = param is bool && (bool)param;
			if (param is bool)
				propertyInfo.SetValue(this, !isTrue, null);
		}

		/// <summary>
		/// Returns the boxed property value, a bool for the flags or a string for Description and
		/// Iec104Address; unknown names throw as in SetParamValue.
		/// </summary>
		public object GetParamValue(string paramName) {
			var propertyInfo = GetType().GetProperty(paramName);
			if (propertyInfo == null)
				throw new ArgumentNullException("paramName");
			return propertyInfo.GetValue(this, null);
		}

		/// <summary>
		/// Index 2 maps to GeneralInterrogation, 3 to SporadicTransmission, 4 to
		/// PeriodicTransmission, and 5 to 20 map to Group1 to Group16 (index minus 4 gives the
		/// group number, e.g. 9 gives Group5).
		/// </summary>
		public static bool SignalInGroupIsChange(CzgIec104ClientSignal signal, int index) {
			switch (index) {
				case 2:
					return signal.GeneralInterrogation_Param.IsChanged;
				case 3:
					return signal.SporadicTransmission_Param.IsChanged;
				case 4:
					return signal.PeriodicTransmission_Param.IsChanged;
				case 5:
					return signal.Group1_Param.IsChanged;
				case 6:
					return signal.Group2_Param.IsChanged;
				case 7:
					return signal.Group3_Param.IsChanged;
				case 8:
					return signal.Group4_Param.IsChanged;
				case 9:
					return signal.Group5_Param.IsChanged;
				case 10:
					return signal.Group6_Param.IsChanged;
				case 11:
					return signal.Group7_Param.IsChanged;
				case 12:
					return signal.Group8_Param.IsChanged;
				case 13:
					return signal.Group9_Param.IsChanged;
				case 14:
					return signal.Group10_Param.IsChanged;
				case 15:
					return signal.Group11_Param.IsChanged;
				case 16:
					return signal.Group12_Param.IsChanged;
				case 17:
					return signal.Group13_Param.IsChanged;
				case 18:
					return signal.Group14_Param.IsChanged;
				case 19:
					return signal.Group15_Param.IsChanged;
				case 20:
					return signal.Group16_Param.IsChanged;
				default:
					// Indexes 0, 1 and anything above 20 or below 0 report no change.
					return false;
			}
		}
	}
}
