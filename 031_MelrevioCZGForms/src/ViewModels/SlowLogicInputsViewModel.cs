using System;
using System.Linq;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGForms.Properties;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.ViewModels {
	/// <summary>
	/// Working with logic inputs at slow logic tab
	/// </summary>
	public class SlowLogicInputsViewModel {
		CzgDocumentView2 _czgDocumentView2;
		readonly LogicInputsCommands commands;

		/// <summary>
		/// View model behind the slow logic inputs table; every edit goes through an ICzgCommand so
		/// it can be undone when a command manager is present.
		/// </summary>
		public SlowLogicInputsViewModel(CzgDocumentView2 docView) {
			_czgDocumentView2 = docView;
			commands = new LogicInputsCommands(docView.CZGConfig);
		}

		/// <summary>
		/// With a command manager the command is recorded for undo; without one it still runs, but
		/// cannot be undone.
		/// </summary>
		protected void ExecuteCommand(ICzgCommand czgCommand) {
			if (_czgDocumentView2.CzgCommandManager != null) {
				_czgDocumentView2.CzgCommandManager.Execute(czgCommand);
			}
			else {
				czgCommand.Execute();
			}
		}

		/// Creates new inputs
		/// @arg {LogicSignalType} sType - new inputs signal type
		/// @arg {int} count - new inputs count
		/// @arg {int?} pos - new inputs position in inputs table
		/// @returns {void}
		public void AddInput(LogicSignalType sType, int count, int pos = -1) {
			// Zero or negative counts do nothing, so no empty command ever reaches the undo
			// history.
			if (count < 1) return;

			ExecuteCommand(commands.AddNew_CreateCommand(sType, count, pos));
		}

		/// Changes input address
		/// @arg {CzgSlowLogicInputItem} item - input for changing
		/// @arg {string} value - address value
		/// @returns {void}
		public void ChangeAddress(CzgSlowLogicInputItem item, string value) {
			// Compares against Name, not Address, so a value equal to the current Name is treated
			// as no change.
			if (item.Name == value) return;

			ExecuteCommand(commands.ChangeAddress_CreateCommand(item, value));
		}

		/// Assignes IMOS to input
		/// @arg {CzgSlowLogicInputItem} item - input
		/// @arg {CzgImos2} imos - IMOS
		/// @returns {bool} - result of operation
		public bool ChangeImos(CzgSlowLogicInputItem item, CzgImos2 imos) {
			// Returns false both for a missing item and for a link that is already set, so callers
			// cannot tell a refusal from a no-op.
			if (item == null || item.Imos == imos) return false;

			if (CanSetImos(item, imos)) {
				ExecuteCommand(commands.ChangeImos_CreateCommand(item, imos));
				return true;
			}

			return false;
		}

		/// Changes input special property "For recording"
		/// @arg {CzgSlowLogicInputItem} item - input for changing
		/// @arg {bool} value - new property value
		/// @returns {void}
		public void ChangeOscillography(CzgSlowLogicInputItem item, bool value) {
			ExecuteCommand(commands.ChangeOscillography_CreateCommand(item, value));
		}

		/// Gets whether it is possible to assign IMOS to SW input
		/// @arg {CzgSlowLogicInputItem} item - input
		/// @arg {CzgImos2} imos - IMOS
		/// @returns {bool} - result of operation
		public static bool CanSetImos(CzgSlowLogicInputItem item, CzgImos2 imos) {
			// A null IMOS means unlinking, which is always allowed for any input type.
			if (imos == null) return true;
			// An IMOS without a discrete signal has no type to check against, so it is refused.
			if (imos.DiscreteSignal == null) return false;

			CzgDiscreteSignalType signalType = imos.DiscreteSignal.SignalType;

			// Float inputs accept the listed boolean and bit sources as well.
			if (item.SignalType == LogicSignalType.@float && signalType.In(
				CzgDiscreteSignalType.ExternalDiscrete,
				CzgDiscreteSignalType.LogicOutputBool,
				CzgDiscreteSignalType.LogicInputBool,
				CzgDiscreteSignalType.LogicOutputBit,
				CzgDiscreteSignalType.MathReaderBool,
				CzgDiscreteSignalType.LogicInputBit,
				CzgDiscreteSignalType.CpSignal)
			) return true;

			// DbPoint inputs accept only InputDbPoint sources.
			if (item.SignalType == LogicSignalType.DbPoint && imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.InputDbPoint) return true;

			// Bool inputs accept Discrete sources, any IMOS that is not a CP signal, or any of the
			// listed analog and setting types.
			if (item.SignalType == LogicSignalType.@bool && (signalType == CzgDiscreteSignalType.Discrete || !imos.IsCPSignal || new[] {
				CzgDiscreteSignalType.ExtRTS,
				CzgDiscreteSignalType.RTS,
				CzgDiscreteSignalType.ZRMS,
				CzgDiscreteSignalType.MathReaderFloat,
				CzgDiscreteSignalType.ExtZRMS,
				CzgDiscreteSignalType.LogicOutputFloat,
				CzgDiscreteSignalType.LogicInputFloat,
				CzgDiscreteSignalType.SettingsNumber
			}.Contains(signalType))) return true;

			// Fallback for the remaining cases: the input type must equal the signal's
			// SchemeSignalType and the source must be one of the integer or event types.
			return item.SignalType == imos.DiscreteSignal.SchemeSignalType && signalType.In(
				CzgDiscreteSignalType.Int32,
				CzgDiscreteSignalType.EventShort,
				CzgDiscreteSignalType.LogicInputLong,
				CzgDiscreteSignalType.LogicOutputLong
			);
		}

		/// Updates input type and address
		/// @arg {CzgSlowLogicInputItem} item - input
		/// @arg {LogicSignalType} sType - new input type
		/// @arg {string} addr - new input address
		/// @returns {void}
		public void ChangeTypeAndAddress(CzgSlowLogicInputItem item, LogicSignalType sType, string addr) {
			// Nothing happens when both type and address are unchanged.
			if (item.SignalType == sType && item.Address == addr) return;

			// The address check needs the logic scheme, so without one the change is rejected with
			// an error.
			var lschm = _czgDocumentView2.CzgDocument.LogicSchemeCP;
			if (lschm == null) {
				Common.Common.ShowError(Resources.SlowLogicInputSchemeError);
				return;
			}
			// A blank or whitespace address is exempt from the duplicate check, so several inputs
			// may be left without an address.
			if (addr.Trim() != string.Empty && lschm.CheckOutputLabelForUsing(addr, new object[] { item })) {
				Common.Common.ShowError(Resources.SlowLogicInputWithSameAddress);
				return;
			}

			ExecuteCommand(commands.ChangeTypeAndAddress_CreateCommand(item, sType, addr));
		}

		/// Links logic inputs with received signals automatically
		/// @returns {void}
		public void AutoLink() {
			ExecuteCommand(commands.AutoLink_CreateCommand());
		}

		/// Removes input
		/// @arg {CzgSlowLogicInputItem} item - input
		/// @returns {void}
		public void Remove(CzgSlowLogicInputItem item) {
			if (item == null) return;
			ExecuteCommand(commands.Remove_CreateCommand(item));
		}

		/// Moves input in table
		/// @arg {CzgSlowLogicInputItem} item - input
		/// @arg {int} i - direction of moving (must be 1 or -1)
		/// @returns {void}
		public void Move(CzgSlowLogicInputItem item, int i) {
			// The target index item.Index + i must fall inside the owner list, for example
			// 0..Count-1. When Owner is null, the comparison with a null Count is false, so only
			// the lower bound applies.
			if (item == null || item.Index + i >= item.Owner?.Count || item.Index + i < 0) return;
			ExecuteCommand(commands.Move_CreateCommand(item, item.Index + i));
		}
	}
}
