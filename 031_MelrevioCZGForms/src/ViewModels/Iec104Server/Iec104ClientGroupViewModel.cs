/*
 * Presents one IEC 104 client group for editing. It exposes the group's SendRequestType settings
 * and a filtered list of the group's signals, each wrapped as an Iec104ClientSignalViewModel.
 * Every setting change is built as a command by Iec104ServerCzgCommands and run by ExecuteCommand,
 * either through the document's command manager or directly. UpdateSignals rebuilds the Signals
 * list whenever the type selection or one of the sixteen group filter flags changes, and it
 * applies both filters together. The constructor selects every signal type present, so the list
 * starts with all signals. UpdateFilterTypes recomputes the available types from the group's
 * current signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;

namespace Melrevio.CZGForms.ViewModels.Iec104Server
{
	public class Iec104ClientGroupViewModel
	{
		public readonly CzgIec104ClientGroup Group;
		private readonly CzgDocumentView2 _document;
		private readonly Iec104ServerCzgCommands _commands;
		/// <summary>
		/// Rebuilt from scratch on each UpdateSignals, so after every filter change it holds fresh
		/// view-model instances; references kept from an earlier rebuild no longer belong to the
		/// list.
		/// </summary>
		public readonly List<Iec104ClientSignalViewModel> Signals = new List<Iec104ClientSignalViewModel>();
		/// <summary>
		/// Pairs each display string from CzgIec104ClientGroup.GetList with the SendRequestType
		/// whose numeric value is its position, e.g. the third string maps to (SendRequestType)2.
		/// </summary>
		public readonly List<KeyValuePair<string, SendRequestType>> TypesDs;
		/// <summary>
		/// One flag per filter group, indexed 0 to 15 for Group1 to Group16; when all are false, no
		/// group filtering is applied.
		/// </summary>
		private readonly bool[] _groupFiltersFlags = new bool[16];
		public int DescriptionColumnWidth = 100;
		
		/// <summary>
		/// The index must be 0 to 15; anything else throws IndexOutOfRangeException from the array.
		/// </summary>
		public bool GetGroupState(int index) => _groupFiltersFlags[index];

		/// <summary>
		/// Toggles the flag rather than setting it, so calling twice with the same index restores
		/// the previous filter; Signals is rebuilt after each call.
		/// </summary>
		public void SetGroupState(int index)
		{
			_groupFiltersFlags[index] = !_groupFiltersFlags[index];
			UpdateSignals();
		}

		/// <summary>
		/// Passes the currently filtered Signals to the command, so only the signals that are
		/// visible at that moment are handed over.
		/// </summary>
		public void SetAllSignals(string paramName, bool val)
			=> ExecuteCommand(
				_commands.SetAllSignalsParamValueCzgCommand(paramName, Signals, val));

		public void UpdateSignals()
		{
			Signals.Clear();
			// The type filter applies in both branches below: a signal is kept only if its
			// SignalType passes In against SelectedSignalTypes.
			var signalsTobeAdded = Group.Signals
				.Where(s => s.Signal.SignalType.In(SelectedSignalTypes))
				.ToArray();
			// With no group flag checked, every type-matched signal is shown. Otherwise a signal
			// is kept when it belongs to at least one checked group. For example, with flags 0 and
			// 2 set, a signal whose only true flag is Group3 passes, while one whose only true
			// flag is Group2 does not.
			if (_groupFiltersFlags.All(f => !f))
			{
				if(signalsTobeAdded.Any())
					Signals.AddItems(signalsTobeAdded.Select(s => new Iec104ClientSignalViewModel(_document, _commands, s)));
			}
			else
				Signals.AddItems(signalsTobeAdded
						.Where(s => _groupFiltersFlags.Select((flag, index) => flag && SignalInGroup(s, index)).Any(x => x))
						.Select(s => new Iec104ClientSignalViewModel(_document, _commands, s)));
		}

		/// <summary>
		/// Maps a 0-based filter index to the signal's Group1..Group16 flag; an index outside 0 to
		/// 15 returns false and so never matches.
		/// </summary>
		private static bool SignalInGroup(CzgIec104ClientSignal signal, int groupIndex)
		{
			switch (groupIndex)
			{
				case 0:  return signal.Group1;
				case 1:  return signal.Group2;
				case 2:  return signal.Group3;
				case 3:  return signal.Group4;
				case 4:  return signal.Group5;
				case 5:  return signal.Group6;
				case 6:  return signal.Group7;
				case 7:  return signal.Group8;
				case 8:  return signal.Group9;
				case 9:  return signal.Group10;
				case 10: return signal.Group11;
				case 11: return signal.Group12;
				case 12: return signal.Group13;
				case 13: return signal.Group14;
				case 14: return signal.Group15;
				case 15: return signal.Group16;
				default: return false;
			}
		}

		public void UpdateFilterTypes()
		{
			// Recomputed from the group's current signals, with each type listed once.
			AllSignalTypes = Group.Signals.Select(s => s.Signal.SignalType).Distinct().ToArray();
			// Resets the selection to all types when it is empty or names a type no longer present
			// among the signals; the setter then rebuilds Signals only if the set really changed.
			if (SelectedSignalTypes.IsEmpty() || SelectedSignalTypes.Except(AllSignalTypes).Any()) 
				SelectedSignalTypes = AllSignalTypes;
		}

		private Type[] _selectedSignalTypes;
		/// <summary>
		/// True when every available type is selected; UpdateFilterTypes keeps the selection within
		/// AllSignalTypes.
		/// </summary>
		public bool TypesIsEqual => AllSignalTypes.Except(SelectedSignalTypes).IsEmpty();
		public Type[] AllSignalTypes { get; private set; }
		
		public Type[] SelectedSignalTypes
		{
			get { return _selectedSignalTypes; }
			set
			{
				// Treats both arrays as sets: the same length with full overlap skips the rebuild,
				// so replacing {A, B} with {B, A} does nothing. A null value throws here, because
				// value.Length is read.
				if(_selectedSignalTypes?.Length == value.Length && _selectedSignalTypes.Intersect(value).Count() == _selectedSignalTypes.Length)
					return;
				_selectedSignalTypes = value;
				UpdateSignals();
			}
		}

		/// <summary>
		/// Like every SendRequestType property below, this reads straight from Group. Only a
		/// different value issues ChangeGroupParamCzgCommand, so assigning the current value
		/// creates no command. The string argument matches the name of the Group property being
		/// read.
		/// </summary>
		public SendRequestType RequestedTransmission
		{
			get { return Group.RequestedTransmission; }
			set
			{
				if (Group.RequestedTransmission != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "RequestedTransmission", value));
			}
		}

		public SendRequestType GeneralInterrogation
		{
			get { return Group.GeneralInterrogation; }
			set
			{
				if (Group.GeneralInterrogation != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "GeneralInterrogation", value));
			}
		}

		public SendRequestType SporadicTransmission
		{
			get { return Group.SporadicTransmission; }
			set
			{
				if (Group.SporadicTransmission != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "SporadicTransmission", value));
			}
		}

		public SendRequestType PeriodicTransmission
		{
			get { return Group.PeriodicTransmission; }
			set
			{
				if (Group.PeriodicTransmission != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "PeriodicTransmission", value));
			}
		}

		public SendRequestType InterrogationOfGroup1
		{
			get { return Group.InterrogationOfGroup1; }
			set
			{
				if (Group.InterrogationOfGroup1 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup1", value));
			}
		}

		public SendRequestType InterrogationOfGroup2
		{
			get { return Group.InterrogationOfGroup2; }
			set
			{
				if (Group.InterrogationOfGroup2 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup2", value));
			}
		}

		public SendRequestType InterrogationOfGroup3
		{
			get { return Group.InterrogationOfGroup3; }
			set
			{
				if (Group.InterrogationOfGroup3 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup3", value));
			}
		}

		public SendRequestType InterrogationOfGroup4
		{
			get { return Group.InterrogationOfGroup4; }
			set
			{
				if (Group.InterrogationOfGroup4 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup4", value));
			}
		}

		public SendRequestType InterrogationOfGroup5
		{
			get { return Group.InterrogationOfGroup5; }
			set
			{
				if (Group.InterrogationOfGroup5 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup5", value));
			}
		}

		public SendRequestType InterrogationOfGroup6
		{
			get { return Group.InterrogationOfGroup6; }
			set
			{
				if (Group.InterrogationOfGroup6 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup6", value));
			}
		}

		public SendRequestType InterrogationOfGroup7
		{
			get { return Group.InterrogationOfGroup7; }
			set
			{
				if (Group.InterrogationOfGroup7 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup7", value));
			}
		}

		public SendRequestType InterrogationOfGroup8
		{
			get { return Group.InterrogationOfGroup8; }
			set
			{
				if (Group.InterrogationOfGroup8 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup8", value));
			}
		}

		public SendRequestType InterrogationOfGroup9
		{
			get { return Group.InterrogationOfGroup9; }
			set
			{
				if (Group.InterrogationOfGroup9 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup9", value));
			}
		}

		public SendRequestType InterrogationOfGroup10
		{
			get { return Group.InterrogationOfGroup10; }
			set
			{
				if (Group.InterrogationOfGroup10 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup10", value));
			}
		}

		public SendRequestType InterrogationOfGroup11
		{
			get { return Group.InterrogationOfGroup11; }
			set
			{
				if (Group.InterrogationOfGroup11 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup11", value));
			}
		}

		public SendRequestType InterrogationOfGroup12
		{
			get { return Group.InterrogationOfGroup12; }
			set
			{
				if (Group.InterrogationOfGroup12 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup12", value));
			}
		}

		public SendRequestType InterrogationOfGroup13
		{
			get { return Group.InterrogationOfGroup13; }
			set
			{
				if (Group.InterrogationOfGroup13 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup13", value));
			}
		}

		public SendRequestType InterrogationOfGroup14
		{
			get { return Group.InterrogationOfGroup14; }
			set
			{
				if (Group.InterrogationOfGroup14 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup14", value));
			}
		}

		public SendRequestType InterrogationOfGroup15
		{
			get { return Group.InterrogationOfGroup15; }
			set
			{
				if (Group.InterrogationOfGroup15 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup15", value));
			}
		}

		public SendRequestType InterrogationOfGroup16
		{
			get { return Group.InterrogationOfGroup16; }
			set
			{
				if (Group.InterrogationOfGroup16 != value)
					ExecuteCommand(_commands.ChangeGroupParamCzgCommand(Group, "InterrogationOfGroup16", value));
			}
		}

		public Iec104ClientGroupViewModel(CzgIec104ClientGroup group, CzgDocumentView2 document, Iec104ServerCzgCommands commands)
		{
			// All three arguments are required and are checked before anything reads Group.
			Group = group ?? throw new ArgumentNullException(nameof(group));
			_document = document ?? throw new ArgumentNullException(nameof(document));
			_commands = commands ?? throw new ArgumentNullException(nameof(commands));
			TypesDs = new List<KeyValuePair<string, SendRequestType>>(
				CzgIec104ClientGroup.GetList(Group).Select((x, i) => new KeyValuePair<string, SendRequestType>(x, (SendRequestType)i)));
			// The assignment runs right to left. The SelectedSignalTypes setter runs first, finds
			// no previous selection, stores the array and fills Signals with every signal, since
			// no group flag is set yet. AllSignalTypes then receives the same array instance.
			AllSignalTypes = SelectedSignalTypes = Group.Signals.Select(s => s.Signal.SignalType).Distinct().ToArray();
		}
		
		/// <summary>
		/// Uses the document's CzgCommandManager when it exists; without one, the command runs
		/// directly.
		/// </summary>
		private void ExecuteCommand(Melrevio.CzgServices.TransactionService.ICzgCommand command)
		{
			if (_document.CzgCommandManager != null)
				_document.CzgCommandManager.Execute(command);
			else
				command.Execute();
		}
	}
}
