/*
 * Turns edits from the line-interface settings form into commands and runs them. Each Change
 * method compares the new value with the current one and returns early when they match. Otherwise
 * it asks the registered settings command suite to build a command and passes that to
 * ExecuteCommand. Signal-level edits also ask the form to refresh its command settings. The matrix
 * methods decide whether a receiver/transmitter cell may be edited, toggle bindings and recolour
 * grid cells. Update rebuilds the per-interface lists of signal wrappers, whose setters call back
 * into this view model.
 */
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;

// ReSharper disable MergeCastWithTypeCheck
// ReSharper disable DelegateSubtraction

namespace Melrevio.CZGForms.ViewModels
{
    public class LineInterfaceViewModel : ViewModelBase
    {
        /// <summary>
        /// Builds every command executed here; the constructor registers it with the base class
        /// through RegisterCommandSuite before any Change method can use it.
        /// </summary>
        private readonly Commands.LineInterfaceSettingsCommand _settingsCommand;
        /// <summary>
        /// Public because LineInterfaceSignalItem.IsInputBinding reads its MatrixCommand, and the
        /// matrix methods recolour and invalidate cells in its dataGridViewMatrix.
        /// </summary>
        public readonly LineInterfaceSettingsForm form;

        public bool IsUpdating { get; set; }
        /// <summary>
        /// One slot per line interface, indexed from 0. The constructor allocates two slots. Update
        /// clears and refills slot x for each x below LineInterfaceCount, so that count must not
        /// exceed the array length.
        /// </summary>
        public List<LineInterfaceSignalItem>[] LineInterfaceCommands { get; private set; }

        public LineInterfaceViewModel(LineInterfaceSettingsForm _form)
        {
            IsUpdating = false;
            _settingsCommand = new Commands.LineInterfaceSettingsCommand();
            RegisterCommandSuite(_settingsCommand);

            LineInterfaceCommands = new List<LineInterfaceSignalItem>[2];
            form = _form;
        }

        /// <summary>
        /// A cell is read-only only when three things hold: the column is a line-interface
        /// transmitter, the row is not a line-interface receiver signal, and the row is not already
        /// bound to this transmitter while its non-receiver bindings have reached
        /// MaxMatrixCommands. Example: with MaxMatrixCommands 2 and two bindings already made, any
        /// further unbound non-receiver row is locked, but the two bound rows stay editable so they
        /// can be cleared. A column that is not a transmitter signal returns false.
        /// </summary>
        public bool GetMatrixCellReadOnly(int receiverIndex, int transmitterIndex)
        {
            var matrixCommand = CzgConfig.UpaskInterfaceSettings.MatrixCommand;
            var transmitterImos = matrixCommand.TransmitterCommands[transmitterIndex].DiscreteSignal as CZGLib.CZG2.Matrix.CzgTransmitterLineInterfaceSignal;
            if (transmitterImos == null) return false;
            var currentSignal = matrixCommand.ImosCommands[receiverIndex];

            var isReceiverCommand = currentSignal.DiscreteSignal is CZGLib.CZG2.Matrix.CzgReceiverLineInterfaceSignal;
            // Turns the grid column into an index within its own line interface. For interfaces
            // after the first, and only when interface 0 is enabled, it subtracts the
            // line-interface block's SignalsCount. Example: SignalsCount 16 and column 18 on
            // interface 1 give 2. Columns of interface 0 are unchanged.
            var transmitterIndex1 = transmitterIndex - ((transmitterImos.LineInterface > 0 && matrixCommand.Owner.UpaskInterfaceSettings.LineInterfaces[0].GeneralParams.EnableLineInterface) ? matrixCommand.Owner.BlockList.LineInterfaceBlock.SignalsCount : 0);
            // The query is lazy, so each Any and Count below enumerates UserCommands again.
            var transmitterCommandList = matrixCommand.UserCommands.Where(x => x.LineInterface == transmitterImos.LineInterface && x.TransmitterCommandIndex == transmitterIndex1);


            return (isReceiverCommand == false && !transmitterCommandList.Any(x => ReferenceEquals(x.UserCommand, currentSignal)) &&
                    transmitterCommandList.Count(x => !(x.UserCommand.DiscreteSignal is CZGLib.CZG2.Matrix.CzgReceiverLineInterfaceSignal)) >= matrixCommand.MaxMatrixCommands);
        }

        /// <summary>
        /// Every Change method follows the same pattern. The guard skips creating a command when
        /// the value is unchanged, so redundant commands never reach ExecuteCommand.
        /// </summary>
        public void ChangeEnableLineInterface(CZGLib.CZG2.LineInterface.LineInterfaceParams param, bool newValue)
        {
            if (param.EnableLineInterface == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeEnableLineInterface_CreateCommand(param, newValue));
        }
        public void ChangeTypeLineInterface(CZGLib.CZG2.LineInterface.LineInterfaceParams param, CZGLib.CZG2.LineInterface.LineInterfaceData.TypeLineInterface newValue)
        {
            if (param.TypeLineInterface == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeTypeLineInterface_CreateCommand(param, newValue));
        }
        public void ChangeSyncLineInterface(CZGLib.CZG2.LineInterface.LineInterfaceParams param, int newValue)
        {
            if (param.SyncLineInterface == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSyncLineInterface_CreateCommand(param, newValue));
        }
        public void ChangeEnableLoopbackTest(CZGLib.CZG2.LineInterface.LineInterfaceParams param, bool newValue)
        {
            if (param.EnableLoopbackTest == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeEnableLoopTesting_CreateCommand(param, newValue));
        }
        public void ChangeTimeThresHold(CZGLib.CZG2.LineInterface.LineInterfaceParams param, int newValue)
        {
            if (param.TimeThresHold == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeTimeThresHold_CreateCommand(param, newValue));
        }
        public void ChangeSpeed(CZGLib.CZG2.LineInterface.LineInterfaceParams param, int newValue)
        {
            if (param.Speed == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSpeed_CreateCommand(param, newValue));
        }
        public void ChangeDataBytes(CZGLib.CZG2.LineInterface.LineInterfaceParams param, int newValue)
        {
            if (param.DataBytes == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeDataBytes_CreateCommand(param, newValue));
        }
        public void ChangeControlParity(CZGLib.CZG2.LineInterface.LineInterfaceParams param, int newValue)
        {
            if (param.ControlParity == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeParity_CreateCommand(param, newValue));
        }
        public void ChangeTypeInterface(CZGLib.CZG2.LineInterface.LineInterfaceParams param, int newValue)
        {
            if (param.TypeInterface == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeTypeInterface_CreateCommand(param, newValue));
        }
        /// <summary>
        /// ind selects an entry in the parameter's indexed list and defaults to the first one. An
        /// index outside that list throws before any command is built.
        /// </summary>
        public void ChangeEnableCmdTransm(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, bool newValue, int ind = 0)
        {
            if (param.EnableCmdTransm_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeEnableCmdTransm_CreateCommand(param, newValue, ind));
        }
        public void ChangeEnableCmdRec(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, bool newValue, int ind = 0)
        {
            if (param.EnableCmdRec_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeEnableCmdRec_CreateCommand(param, newValue, ind));
        }
        public void ChangeTransmAddr(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, int newValue, int ind)
        {
            if (param.TransmAddr_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeTransmAddr_CreateCommand(param, newValue, ind));
        }
        public void ChangeRecAddr(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, int newValue, int ind)
        {
            if (param.RecAddr_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeRecAddr_CreateCommand(param, newValue, ind));
        }
        public void ChangeCmdCount(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, int newValue, int ind)
        {
            if (param.CmdCount_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeCmdCount_CreateCommand(param, newValue, ind));
        }
        public void ChangeCmdReserv(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, int newValue, int ind)
        {
            if (param.CmdReserv_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeCmdReserv_CreateCommand(param, newValue, ind));
        }
        public void ChangeTransAddrReserv(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, int newValue, int ind)
        {
            if (param.TransAddrReserv_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeTransmAddrReserv_CreateCommand(param, newValue, ind));
        }
        public void ChangeRecAddrReserv(CZGLib.CZG2.LineInterface.LineInterfaceCommandSetParams param, int newValue, int ind)
        {
            if (param.RecAddrReserv_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeRecAddrReserv_CreateCommand(param, newValue, ind));
        }
        public void ChangeByteShift(CZGLib.CZG2.LineInterface.LineInterfaceParams param, bool newValue)
        {
            if (param.ByteShift == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeByteShift_CreateCommand(param, newValue));
        }
        /// <summary>
        /// After the command runs, the form refreshes its command settings. It receives the owner's
        /// LineInterface value plus one.
        /// </summary>
        public void ChangeSignalRecInOut(CZGLib.CZG2.LineInterface.LineInterfaceSignal signal, bool newValue)
        {
            if (signal == null || signal.RecInOut == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSignalRecInOut_CreateCommand(signal, newValue));
            form.UpdateCommandSettings(signal.Owner.LineInterface + 1);
        }
        public void ChangeSignalTransferInOut(CZGLib.CZG2.LineInterface.LineInterfaceSignal signal, bool newValue)
        {
            if (signal == null || signal.TransferInOut == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSignalTransferInOut_CreateCommand(signal, newValue));
            form.UpdateCommandSettings(signal.Owner.LineInterface + 1);
        }
        public void ChangeSignalTransferMode(CZGLib.CZG2.LineInterface.LineInterfaceSignal signal, int newValue)
        {
            if (signal == null || signal.TransferMode == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSignalTransferMode_CreateCommand(signal, newValue));
            form.UpdateCommandSettings(signal.Owner.LineInterface + 1);
        }
        /// <summary>
        /// Unlike the three methods above, this one and ChangeSignalInputBinding do not refresh the
        /// form's command settings.
        /// </summary>
        public void ChangeSignalTransferDuration(CZGLib.CZG2.LineInterface.LineInterfaceSignal signal, int newValue)
        {
            if (signal?.TransferDuration == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSignalTransferDuration_CreateCommand(signal, newValue));
        }
        public void ChangeSignalInputBinding(CZGLib.CZG2.LineInterface.LineInterfaceSignal signal, bool newValue)
        {
            if (signal?.IsInputBinding == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSignalInputBinding_CreateCommand(signal, newValue));
        }
        public void ChangeTransmitterSignalTransferDurationForAll(CZGLib.CZG2.LineInterface.LineInterfaceSignalList signals, int newValue)
        {
            // All returns true for an empty list, so an empty list produces no command, just as a
            // list whose durations already match does.
            if (signals == null || signals.All(s => s.TransferDuration == newValue)) return;
            ExecuteCommand(_settingsCommand.ChangeLineInterfaceSignalTransferDurationForAll_CreateCommand(signals, newValue));
        }
        public void SetLineInterfaceCommandSignalsDefault(CZGLib.CZG2.LineInterface.LineInterfaceSignalList signals)
        {
            // No equality check is made here: any non-null list always gets a reset command, even
            // if it already holds default values.
            if (signals == null) return;
            ExecuteCommand(_settingsCommand.SeLineInterfaceSignalsDefaultValues_CreateCommand(signals));
        }
        /// <summary>
        /// Toggles the binding between the row signal and the transmitter column.
        /// transmitterCmdChange is true when the row is not yet bound, meaning this is an add. When
        /// a receiver row is added, the transmitter's first existing receiver binding becomes
        /// changedCommand and is passed to the command to be replaced. Non-receiver rows stop here
        /// if the cell is read-only.
        /// </summary>
        public void ChangeLineInterfaceMatrixCommand(CZGLib.CZG2.LineInterface.LineInterfaceMatrixCommands matrixCommand, int receiverIndex, int transmitterIndex)
        {
            if (matrixCommand == null) return;

            var transmitterImos = matrixCommand.TransmitterCommands[transmitterIndex].DiscreteSignal as CZGLib.CZG2.Matrix.CzgTransmitterLineInterfaceSignal;
            if (transmitterImos == null) return;
            var currentSignal = matrixCommand.ImosCommands[receiverIndex];
            var transmitterIndex1 = transmitterIndex - ((transmitterImos.LineInterface > 0 && matrixCommand.Owner.UpaskInterfaceSettings.LineInterfaces[0].GeneralParams.EnableLineInterface) ? matrixCommand.Owner.BlockList.LineInterfaceBlock.SignalsCount : 0);

            var transmitterCommandList = matrixCommand.UserCommands.Where(x => x.LineInterface == transmitterImos.LineInterface && x.TransmitterCommandIndex == transmitterIndex1);
            var transmitterCmdChange = !transmitterCommandList.Any(x => ReferenceEquals(x.UserCommand, currentSignal));

            var isReceiverCommand = currentSignal.DiscreteSignal is CZGLib.CZG2.Matrix.CzgReceiverLineInterfaceSignal;
            var changedCommand = (transmitterCmdChange && isReceiverCommand)
                ? transmitterCommandList.FirstOrDefault(x => x.UserCommand.DiscreteSignal is CZGLib.CZG2.Matrix.CzgReceiverLineInterfaceSignal)?.UserCommand
                : null;

            if (!isReceiverCommand && GetMatrixCellReadOnly(receiverIndex, transmitterIndex))
                return;

            // The grid is recoloured only when this toggle crosses the limit. When adding, the
            // count must equal Max minus 1; when removing, it must equal Max. Example: with Max 3
            // and two bindings, adding a third greys out the other rows. With three bindings,
            // removing one turns them white again.
            if (!isReceiverCommand && transmitterCommandList.Count(x => !(x.UserCommand.DiscreteSignal is CZGLib.CZG2.Matrix.CzgReceiverLineInterfaceSignal)) == (matrixCommand.MaxMatrixCommands - (transmitterCmdChange ? 1 : 0)))
            {
                // Rows run from ReceiverCommands.Count + 1 for ImosCommands.Count -
                // ReceiverCommands.Count rows. Grid row x maps to ImosCommands[x - 1], and the
                // column is transmitterIndex + 1. Example: 4 receivers and 10 IMOS commands give
                // rows 5 to 10, which are indices 4 to 9. The clicked row and rows already bound
                // to this transmitter keep their colour.
                Enumerable.Range(matrixCommand.ReceiverCommands.Count + 1, matrixCommand.ImosCommands.Count - matrixCommand.ReceiverCommands.Count).Where(x =>
                    x != receiverIndex + 1 && !transmitterCommandList.Any(com => com.UserCommand.Equals(matrixCommand.ImosCommands[x - 1]))
                    ).Each(command => form.dataGridViewMatrix.DataGridView[transmitterIndex + 1, command].Style.BackColor = transmitterCmdChange ? Properties.Settings.Default.DisabledDataGridViewCellBackColor : System.Drawing.Color.White);
            }
                // Runs whether or not any recolouring happened. It receives the interface-local
                // index and the interface number computed above, not the raw column.
                ExecuteCommand(_settingsCommand.ChangeLineInterfaceMatrixCommand_CreateCommand(matrixCommand, currentSignal, changedCommand, transmitterIndex1, transmitterImos.LineInterface, transmitterCmdChange));


            // When a receiver binding was replaced, the old receiver's cell in this column is
            // redrawn. Its row is looked up through the global configuration's matrix rather than
            // the matrixCommand argument.
            if (changedCommand != null)
                form.dataGridViewMatrix.InvalidateMatrixCell(transmitterIndex, CzgConfig.UpaskInterfaceSettings.MatrixCommand.ImosCommands.IndexOf(changedCommand));
        }
        public void SetLineInterfaceMatrixCommandDefault(CZGLib.CZG2.LineInterface.LineInterfaceMatrixCommands matrixCommand)
        {
            if (matrixCommand == null) return;
            // Like the signal reset above, this always runs for a non-null matrix.
            ExecuteCommand(_settingsCommand.SeLineInterfaceMatrixCommandDefaultValues_CreateCommand(matrixCommand));
        }
        public void ChangeUseCommand(CZGLib.CZG2.LineInterface.LineInterfaceTimeSlot param, bool newValue, int ind)
        {
            // Each time-slot flag list is indexed by ind and compared before a command is built,
            // like the command-set parameters.
            if (param.Commands_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUseCommand_CreateCommand(param, newValue, ind));
        }
        public void ChangeUseTelemehanic(CZGLib.CZG2.LineInterface.LineInterfaceTimeSlot param, bool newValue)
        {
            if (param.Telemehanic == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUseTelemehanic_CreateCommand(param, newValue));
        }
        public void ChangeFirstReservUseCommand(CZGLib.CZG2.LineInterface.LineInterfaceTimeSlot param, bool newValue, int ind)
        {
            if (param.FirstReservCommands_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeFirstReservUseCommand_CreateCommand(param, newValue, ind));
        }
        public void ChangeSecondReservUseCommand(CZGLib.CZG2.LineInterface.LineInterfaceTimeSlot param, bool newValue, int ind)
        {
            if (param.SecondReservCommands_Param[ind].Value == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSecondReservUseCommand_CreateCommand(param, newValue, ind));
        }
        public void ChangeLineInterfaceTimeSlotDefault(CZGLib.CZG2.LineInterface.LineInterfaceTimeSlotList timeSlot)
        {
            // A null or empty time-slot list returns without a command. For any other list a reset
            // command is always built.
            if (timeSlot?.Any() != true) return;
            ExecuteCommand(_settingsCommand.SeLineInterfaceTimeSlotDefaultValues_CreateCommand(timeSlot));
        }
        public void ChangeControl(CZGLib.CZG2.LineInterface.LineInterfaceSfpModule param, bool newValue, int ind)
        {
            // ind selects one entry in the SFP module's SfpParameterList; Control and Setting are
            // compared on that entry.
            if (param.SfpParameterList[ind].Control == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeControl_CreateCommand(param, newValue, ind));
        }
        public void ChangeSettings(CZGLib.CZG2.LineInterface.LineInterfaceSfpModule param, int newValue, int ind)
        {
            if (param.SfpParameterList[ind].Setting == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeSetting_CreateCommand(param, newValue, ind));
        }
        public void ChangeThresHoldUpErr(CZGLib.CZG2.LineInterface.LineInterfaceSfpModule param, double newValue, int ind)
        {
            // Threshold doubles are compared by rounding their difference to
            // DoubleParameterPrecision digits and treating an absolute result below 0.001 as
            // unchanged. Example: with precision 3, 1.2345 and 1.2349 differ by -0.0004. That
            // rounds to 0, so no command is made. The three methods below use the same test.
            if (System.Math.Abs(System.Math.Round(param.SfpParameterList[ind].ThresHoldUpErr - newValue, CZGLib.Features.DoubleParameterPrecision)) < 0.001) return;
            ExecuteCommand(_settingsCommand.ChangeThresHoldUpErr_CreateCommand(param, newValue, ind));
        }
        public void ChangeThresHoldDownErr(CZGLib.CZG2.LineInterface.LineInterfaceSfpModule param, double newValue, int ind)
        {
            if (System.Math.Abs(System.Math.Round(param.SfpParameterList[ind].ThresHoldDownErr - newValue, CZGLib.Features.DoubleParameterPrecision)) < 0.001) return;
            ExecuteCommand(_settingsCommand.ChangeThresHoldDownErr_CreateCommand(param, newValue, ind));
        }
        public void ChangeThresHoldUpWarn(CZGLib.CZG2.LineInterface.LineInterfaceSfpModule param, double newValue, int ind)
        {
            if (System.Math.Abs(System.Math.Round(param.SfpParameterList[ind].ThresHoldUpWarn - newValue, CZGLib.Features.DoubleParameterPrecision)) < 0.001) return;
            ExecuteCommand(_settingsCommand.ChangeThresHoldUpWarn_CreateCommand(param, newValue, ind));
        }
        public void ChangeThresHoldDownWarn(CZGLib.CZG2.LineInterface.LineInterfaceSfpModule param, double newValue, int ind)
        {
            if (System.Math.Abs(System.Math.Round(param.SfpParameterList[ind].ThresHoldDownWarn - newValue, CZGLib.Features.DoubleParameterPrecision)) < 0.001) return;
            ExecuteCommand(_settingsCommand.ChangeThresHoldDownWarn_CreateCommand(param, newValue, ind));
        }
        public void ChangeInOutFunctionDdm(CZGLib.CZG2.LineInterface.LineInterfaceSfpModule param, bool newValue)
        {
            if (param.DDMInOutFunctionEnabled == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeInOutFunctionDdm_CreateCommand(param, newValue));
        }
        /// <summary>
        /// base.Update runs first. Then each interface's list is cleared and refilled with new
        /// wrappers over GeneralParams.Signals, so wrappers held from an earlier call no longer
        /// appear in the lists.
        /// </summary>
        public override void Update()
        {
            base.Update();
            Enumerable.Range(0, CzgConfig.UpaskInterfaceSettings.LineInterfaceCount).Each(x =>
            {
                LineInterfaceCommands[x].Clear();
                LineInterfaceCommands[x].AddRange(CzgConfig.UpaskInterfaceSettings.LineInterfaces[x].GeneralParams.Signals.Select(item => new LineInterfaceSignalItem(this, item)));
            });
        }
    }

    /// <summary>
    /// Wraps one signal for grid binding. Its getters read straight from Signal. Its setters skip
    /// equal values and pass the change to the owner view model, so the wrapper never writes to
    /// Signal itself.
    /// </summary>
    public class LineInterfaceSignalItem
    {
        private readonly LineInterfaceViewModel _ownerViewModel;
        public CZGLib.CZG2.LineInterface.LineInterfaceSignal Signal;

        public LineInterfaceSignalItem(LineInterfaceViewModel viewModel, CZGLib.CZG2.LineInterface.LineInterfaceSignal signal)
        {
            _ownerViewModel = viewModel;
            Signal = signal;
        }
        /// <summary>
        /// One-based display number derived from the signal's zero-based Index.
        /// </summary>
        public int Number { get { return Signal.Index + 1; } }
        public bool RecInOut
        {
            get { return Signal.RecInOut; }
            set
            {
                if (value == Signal.RecInOut) return;
                // This path also makes the view model refresh the form's command settings for the
                // signal's interface.
                _ownerViewModel.ChangeSignalRecInOut(Signal, value);
            }
        }
        public int TransferDuration
        {
            get { return Signal.TransferDuration; }
            set
            {
                if (value == Signal.TransferDuration) return;
                // Unlike RecInOut, TransferMode and TransferInOut, this path does not refresh the
                // form's command settings.
                _ownerViewModel.ChangeSignalTransferDuration(Signal, value);
            }
        }
        public int TransferMode
        {
            get { return Signal.TransferMode; }
            set
            {
                if (value == Signal.TransferMode) return;
                _ownerViewModel.ChangeSignalTransferMode(Signal, value);
            }
        }
        public bool TransferInOut
        {
            get { return Signal.TransferInOut; }
            set
            {
                if (value == Signal.TransferInOut) return;
                _ownerViewModel.ChangeSignalTransferInOut(Signal, value);
            }
        }
        /// <summary>
        /// True when the form's matrix holds any user command whose interface matches this signal's
        /// owner and whose transmitter index equals Signal.Index. That is the same interface-local
        /// index the matrix methods compute for a column. The value is recomputed on every read.
        /// </summary>
        public bool IsInputBinding { get { return _ownerViewModel.form.MatrixCommand.UserCommands.Any(x => x.LineInterface == Signal.Owner.LineInterface && x.TransmitterCommandIndex == Signal.Index); } }
    }
}
