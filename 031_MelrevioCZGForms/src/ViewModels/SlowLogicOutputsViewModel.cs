using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CzgServices.TransactionService;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.ViewModels {
	/// <summary>
	/// Working with logic outputs from slow logic tab
	/// </summary>
	public class SlowLogicOutputsViewModel : ViewModelBase {
		CzgDocumentView2 _czgDocumentView2;
		readonly LogicOutputsCommands commands;

		/// <summary>
		/// View model behind the slow logic outputs table; edits are run as commands in the same
		/// way as for inputs.
		/// </summary>
		public SlowLogicOutputsViewModel(CzgDocumentView2 docView) {
			_czgDocumentView2 = docView;
			commands = new LogicOutputsCommands(_czgDocumentView2.CZGConfig);
		}

		protected void ExecuteCommand(ICzgCommand czgCommand) {
			if (_czgDocumentView2.CzgCommandManager != null) {
				_czgDocumentView2.CzgCommandManager.Execute(czgCommand);
			}
			else {
				czgCommand.Execute();
			}
		}

		/// Creates new outputs
		/// @arg {LogicSignalType} sType - new outputs signal type
		/// @arg {int} count - new outputs count
		/// @arg {int?} pos - new outputs position in outputs table
		/// @returns {void}
		public void AddOutputs(LogicSignalType sType, int count, int pos = -1) {
			if (count < 1) return;

			ExecuteCommand(commands.AddNew_CreateCommand(sType, count, pos));
		}

		/// Changes logic output address
		/// @arg {CzgSlowLogicOutputItem} item - output for changing
		/// @arg {string} value - address value
		/// @returns {void}
		public void ChangeAddress(CzgSlowLogicOutputItem item, string value) {
			// An address already held by another output is silently ignored here; empty values
			// skip the duplicate test, so clearing an address is always allowed.
			if (item.Address == value || item.Owner.Any(i => i.Address == value && value.IsNotEmpty())) return;

			ExecuteCommand(commands.ChangeAddress_CreateCommand(item, value));
		}

		/// Changes logic output type
		/// @arg {CzgSlowLogicOutputItem} item - output for changing
		/// @arg {LogicSignalType} value - output type
		/// @returns {void}
		public void ChangeType(CzgSlowLogicOutputItem item, LogicSignalType value) {
			if (item.SignalType == value) return;

			ExecuteCommand(commands.ChangeTypes_CreateCommand(item, value));
		}

		/// Moves outputs up
		/// @arg {int[]} indexes - outputs indexes
		/// @returns {void}
		public void MoveUp(int[] indexes) {
			if (indexes == null || indexes.Length == 0) return;

			// Selection is by table Index, so indexes that no output has are dropped instead of
			// failing.
			var items = _czgDocumentView2.CZGConfig.SlowLogicOutputs
				.Where(x => indexes.Contains(x.Index))
				.ToArray();

			// The collection decides whether the whole selection can shift; if any item cannot
			// move, nothing moves, so the group keeps its relative order.
			if (!_czgDocumentView2.CZGConfig.SlowLogicOutputs.GetMovingEnabled(items, -1)) return;

			ExecuteCommand(commands.Move_CreateCommand(items, -1));
		}

		/// Moves outputs down
		/// @arg {int[]} indexes - outputs indexes
		/// @returns {void}
		public void MoveDown(int[] indexes) {
			if (indexes == null || indexes.Length == 0) return;

			var items = _czgDocumentView2.CZGConfig.SlowLogicOutputs
				.Where(x => indexes.Contains(x.Index))
				.ToArray();

			if (!_czgDocumentView2.CZGConfig.SlowLogicOutputs.GetMovingEnabled(items, 1)) return;

			ExecuteCommand(commands.Move_CreateCommand(items, 1));
		}

		/// Updates output description
		/// @arg {CzgSlowLogicOutputItem} item - output for changing
		/// @arg {string} value - description text
		/// @returns {void}
		public void ChangeDescription(CzgSlowLogicOutputItem item, string value) {
			if (item.Description == value) return;
			ExecuteCommand(commands.ChangeDescription_CreateCommand(item, value));
		}

		/// Updates output parameter associated with sending to FeederProtection
		/// When true, signal sends to FP, otherwise signal not sends to FP
		/// @arg {CzgSlowLogicOutputItem} item - output
		/// @arg {bool} value - flag value
		/// @returns {void}
		public void ChangeSendToFP(CzgSlowLogicOutputItem item, bool value) {
			if (item.SendToFP == value) return;

			ExecuteCommand(commands.ChangeSendToFP_CreateCommand(item, value));
		}

		/// Removes output
		/// @arg {CzgSlowLogicOutputItem[]} items - outputs
		/// @returns {void}
		public void Remove(CzgSlowLogicOutputItem[] items) {
			if (items == null || items.Length == 0) return;

			ExecuteCommand(commands.Remove_CreateCommand(items));
		}

		/// Removes output
		/// @arg {int[]} indexes - outputs indexes
		/// @returns {void}
		public void Remove(int[] indexes) {
			if (indexes == null || indexes.Length == 0) return;

			// Indexes are resolved to items before the command is created, so the command holds
			// the objects and not positions that change after removal.
			ExecuteCommand(commands.Remove_CreateCommand(_czgDocumentView2.CZGConfig.SlowLogicOutputs.Where(x => indexes.Contains(x.Index)).ToArray()));
		}
	}


	/// <summary>
	/// Represents logic output in data grid with bindings
	/// </summary>
	public class LogicOutputViewModel {
		CzgSlowLogicOutputItem output;
		SlowLogicOutputsViewModel viewModel;

		/// <summary>
		/// Only Bool, DbPoint and Float have labels; Type throws KeyNotFoundException for any other
		/// signal type.
		/// </summary>
		static Dictionary<LogicSignalType, string> types = new Dictionary<LogicSignalType, string>() {
			{ LogicSignalType.@bool, "bool" },
			{ LogicSignalType.DbPoint, "dp" },
			{ LogicSignalType.@float, "float" },
		};

		/// Signal type
		public string Type {
			get {
				return types[output.SignalType];
			}
		}

		/// Number
		public string Num {
			get {
				return output.NumberName;
			}
		}

		/// Service output flag
		/// @returns {bool} - service flag
		public bool IsService {
			get {
				return output.IsService;
			}
		}

		/// Address
		public string Address {
			set {
				if (output.Address == value) return;
				// Checked here as well as in ChangeAddress so the user sees an error instead of
				// the edit being dropped silently; empty addresses are never treated as
				// duplicates.
				if (output.Owner.Any(x => !string.IsNullOrEmpty(x.Address) && x.Address == value)) {
					Common.Common.ShowError(Properties.Resources.SlowLogicInputWithSameAddress);
					return;
				}

				viewModel.ChangeAddress(output, value);
			}
			get {
				return output.Address;
			}
		}

		/// Description
		public string Description {
			set {
				if (output.Description == value) return;
				viewModel.ChangeDescription(output, value);
			}
			get {
				return output.Description;
			}
		}

		/// Flag property which allows to send signal by 
		/// communication channel in case if signal receiver is device of
		/// FeederProtection type
		/// When true, signal sends to FP, otherwise signal not sends to FP
		public bool SendToFP {
			set {
				// Skipping equal values stops grid rebinds from adding commands to the undo
				// history that change nothing.
				if (output.SendToFP == value) return;

				viewModel.ChangeSendToFP(output, value);
			}
			get {
				return output.SendToFP;
			}
		}

		/// Creates logic output view model
		/// @arg {SlowLogicOutputsViewModel} vm - slow logic outputs view model
		/// @arg {CzgSlowLogicOutputItem} item - logic output
		public LogicOutputViewModel(SlowLogicOutputsViewModel vm, CzgSlowLogicOutputItem item) {
			viewModel = vm;
			output = item;
		}
	}
}
