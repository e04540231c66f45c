/*
 * Builds named, deferred commands that edit the line-interface settings: general parameters,
 * command-set addresses and reserves, per-signal transfer options, matrix user commands, time
 * slots and SFP module thresholds. Each factory method formats a localized description, usually
 * with a one-based interface number, and passes it with a closure to CreateCommand from
 * CzgCommandSuiteBase, so the setting itself changes only when that delegate runs. A few closures
 * also reset dependent data, such as the time-slot settings after a speed or reserve change, or
 * the SFP module defaults when DDM is turned off. Callers therefore get those follow-up resets
 * without issuing them separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2.Matrix;
using System.Globalization;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Holds no fields of its own, so every factory method depends only on its arguments, the
    /// static Features and LineInterfaceData values, and the inherited CreateCommand.
    /// </summary>
    class LineInterfaceSettingsCommand :
        CzgCommandSuiteBase
    {
        public ICzgCommand ChangeEnableLineInterface_CreateCommand(LineInterfaceParams param, bool newValue)
        {
            // LineInterface is zero-based, so interface 0 appears as 1 in the description. The
            // enable flag is written through the owner's settings tree at that same index rather
            // than on param itself, so param.Owner must be set and the index must be valid when
            // the closure runs.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeEnableLineInterface, (param.LineInterface + 1)),
                    () =>
                    {
                        param.Owner.UpaskInterfaceSettings.LineInterfaces[param.LineInterface].GeneralParams.EnableLineInterface = newValue;
                    });
        }

        public ICzgCommand ChangeTypeLineInterface_CreateCommand(LineInterfaceParams param, LineInterfaceData.TypeLineInterface newValue)
        {
            // The closure captures param and newValue, and the type is assigned directly on param
            // when it runs, not when the command is created.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeTypeLineInterface, (param.LineInterface + 1)),
                () =>
                {
                    param.TypeLineInterface = newValue;
                });
        }

        public ICzgCommand ChangeSyncLineInterface_CreateCommand(LineInterfaceParams param, int newValue)
        {
            // Same pattern as the type change: the description uses the one-based interface number
            // and the closure assigns SyncLineInterface on param.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeSyncLineInterface, (param.LineInterface + 1)),
                () =>
                {
                    param.SyncLineInterface = newValue;
                });
        }

        public ICzgCommand ChangeEnableLoopTesting_CreateCommand(LineInterfaceParams param, bool newValue)
        {
            // The loopback-test flag is stored on param; the description string is formatted from
            // the loopback resource at creation time.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeLoopbackTest, (param.LineInterface + 1)),
                () =>
                {
                    param.EnableLoopbackTest = newValue;
                });
        }

        public ICzgCommand ChangeTimeThresHold_CreateCommand(LineInterfaceParams param, int newValue)
        {
            // The threshold is stored as given; no range check is made here, so any limits must be
            // enforced by LineInterfaceParams or by the caller.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeTimeThresHold, (param.LineInterface + 1)),
                () =>
                {
                    param.TimeThresHold = newValue;
                });
        }

        public ICzgCommand ChangeSpeed_CreateCommand(LineInterfaceParams param, int newValue)
        {
            // Besides storing the speed, this closure can reset the time slots of the same
            // interface.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeSpeed, (param.LineInterface + 1)),
                () =>
                {
                    param.Speed = newValue;
                    // A speed of zero restores the default time-slot settings of this interface,
                    // after the speed itself is stored; any other value leaves the time slots as
                    // they are.
                    if (newValue == 0)
                        param.Owner.UpaskInterfaceSettings.LineInterfaces[param.LineInterface].TimeSlotParams.SetDefaultSettings();
                });
        }

        public ICzgCommand ChangeDataBytes_CreateCommand(LineInterfaceParams param, int newValue)
        {
            // DataBytes, ControlParity and TypeInterface below are plain int assignments on param
            // with no dependent resets.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeDataBytes, (param.LineInterface + 1)),
                () =>
                {
                    param.DataBytes = newValue;
                });
        }

        public ICzgCommand ChangeParity_CreateCommand(LineInterfaceParams param, int newValue)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeControlParity, (param.LineInterface + 1)),
                () =>
                {
                    param.ControlParity = newValue;
                });
        }

        public ICzgCommand ChangeTypeInterface_CreateCommand(LineInterfaceParams param, int newValue)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeTypeInterface, (param.LineInterface + 1)),
                () =>
                {
                    param.TypeInterface = newValue;
                });
        }

        public ICzgCommand ChangeLineInterfaceSignalTransferDurationForAll_CreateCommand(LineInterfaceSignalList signals, int newValue)
        {
            // The null check has to come before CreateCommand because the description reads
            // signals.LineInterface immediately, while the closure runs later.
            if (signals == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeLineInterfaceSignalTransferDurationForAll, (signals.LineInterface + 1)),
                () =>
                {
                    // Each applies the same TransferDuration to every signal in the list, so an
                    // empty list changes nothing but still yields a command.
                    signals.Each(x => x.TransferDuration = newValue);
                });
        }

        public ICzgCommand SeLineInterfaceSignalsDefaultValues_CreateCommand(LineInterfaceSignalList signals)
        {
            if (signals == null)
                throw new ArgumentNullException(string.Empty);

            // The description reuses the interface resource with the one-based number; the closure
            // restores the whole signal list's defaults, passing true to SetDefaultSettings.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_SetUpaskLineInterface, (signals.LineInterface + 1)),
                () =>
                {
                    signals.SetDefaultSettings(true);
                });
        }

        public ICzgCommand ChangeEnableCmdTransm_CreateCommand(LineInterfaceCommandSetParams param, bool newValue, int index)
        {
            // The description names the range of signals covered by group index: with
            // CommandSetSignalsCount of N, index i spans i*N+1 through (i+1)*N, so N=8 and index 2
            // give 17 to 24, followed by the one-based interface number.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeEnableCmdTrans, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    // The value goes through SetCzgParameterValue with the parameter at position
                    // index, rather than a direct assignment; index must be within
                    // EnableCmdTransm_Param when the closure runs. The other command-set methods
                    // below follow the same pattern with their own parameter arrays.
                    param.SetCzgParameterValue(param.EnableCmdTransm_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeEnableCmdRec_CreateCommand(LineInterfaceCommandSetParams param, bool newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeEnableCmdRec, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    param.SetCzgParameterValue(param.EnableCmdRec_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeTransmAddr_CreateCommand(LineInterfaceCommandSetParams param, int newValue, int index)
        {
            // Address values are passed as ints straight to SetCzgParameterValue; the description
            // uses the same signal-range formula as the enable commands above.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeTransAddres, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    param.SetCzgParameterValue(param.TransmAddr_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeRecAddr_CreateCommand(LineInterfaceCommandSetParams param, int newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeRecAddres, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    param.SetCzgParameterValue(param.RecAddr_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeCmdCount_CreateCommand(LineInterfaceCommandSetParams param, int newValue, int index)
        {
            // Same signal-range description as the other command-set methods, built from its own
            // resource key.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskIntrefaceSettings_ChangeCmdCount, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    param.SetCzgParameterValue(param.CmdCount_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeCmdReserv_CreateCommand(LineInterfaceCommandSetParams param, int newValue, int index)
        {
            // Changing a reserve can also reset the time slots of one of the first two interfaces,
            // depending on the old and new values.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeCmdReserv, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    // The old reserve value must be read before SetCzgParameterValue overwrites
                    // it, because the reset decision below compares the old value with the new
                    // one.
                    int checkValue = param.CmdReserv_Param[index].Value;
                    param.SetCzgParameterValue(param.CmdReserv_Param[index], newValue);
                    // findIndex picks the interface whose time slots get reset: 0 when the old
                    // value equals this interface's one-based number, otherwise 1. On interface 0,
                    // an old value of 1 gives 0 and an old value of 2 gives 1; only interfaces 0
                    // and 1 can be chosen.
                    int findIndex = checkValue == param.LineInterface + 1 ? 0 : 1;
                    // Time slots are reset when the reserve is cleared to 0, or when old and new
                    // values sum to 3, as in a switch between 1 and 2. Trace: interface 0, old 1,
                    // new 2 sums to 3 and resets interface 0; old 0, new 1 sums to 1 and resets
                    // nothing.
                    if (newValue == 0)
                        param.Owner.UpaskInterfaceSettings.LineInterfaces[findIndex].TimeSlotParams.SetDefaultSettings();
                    else if (checkValue + newValue == 3)
                        param.Owner.UpaskInterfaceSettings.LineInterfaces[findIndex].TimeSlotParams.SetDefaultSettings();
                });
        }

        public ICzgCommand ChangeTransmAddrReserv_CreateCommand(LineInterfaceCommandSetParams param, int newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeTransAddrReserv, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    // The reserve transmit and receive addresses are stored without the time-slot
                    // reset that the reserve selector above performs.
                    param.SetCzgParameterValue(param.TransAddrReserv_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeRecAddrReserv_CreateCommand(LineInterfaceCommandSetParams param, int newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeRecAddrReserv, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), (param.LineInterface + 1)),
                () =>
                {
                    param.SetCzgParameterValue(param.RecAddrReserv_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeByteShift_CreateCommand(LineInterfaceParams param, bool newValue)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeByteShift, (param.LineInterface + 1)),
                () =>
                {
                    // ByteShift lives in GeneralParams, so it is written through the owner's
                    // settings tree at param.LineInterface, like the enable flag.
                    param.Owner.UpaskInterfaceSettings.LineInterfaces[param.LineInterface].GeneralParams.ByteShift = newValue;
                });
        }

        public ICzgCommand ChangeSignalRecInOut_CreateCommand(LineInterfaceSignal signal, bool newValue)
        {
            // Signal commands take the interface number from the signal's owning list, so
            // signal.Owner must be set when the command is created.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettingsCommand_ChangeSignalRecInOut, signal.Owner.LineInterface + 1),
                    () =>
                    {
                        signal.RecInOut = newValue;
                    });
        }

        public ICzgCommand ChangeSignalTransferInOut_CreateCommand(LineInterfaceSignal signal, bool newValue)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettingsCommand_ChangeSignalTransferInOut, signal.Owner.LineInterface + 1),
                () =>
                {
                    // The four signal setters here assign one property on a single signal; the
                    // per-list duration change above covers all signals at once.
                    signal.TransferInOut = newValue;
                });
        }

        public ICzgCommand ChangeSignalTransferMode_CreateCommand(LineInterfaceSignal signal, int newValue)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettingsCommand_ChangeSignalTransferMode, signal.Owner.LineInterface + 1),
                () =>
                {
                    signal.TransferMode = newValue;
                });
        }

        public ICzgCommand ChangeSignalTransferDuration_CreateCommand(LineInterfaceSignal signal, int newValue)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettingsCommand_ChangeSignalTransferDuration, signal.Owner.LineInterface + 1),
                () =>
                {
                    signal.TransferDuration = newValue;
                });
        }

        public ICzgCommand ChangeLineInterfaceMatrixCommand_CreateCommand(LineInterfaceMatrixCommands matrixCommand, CzgImos2 imosCommand, CzgImos2 receiverCommand, int transmitterIndex, int lineInterface, bool value)
        {
            // The command's name is read once at creation and embedded in the description.
            string imosCommandName = imosCommand.Name;
            string commandName;
            // Two tests choose the description: whether the command's discrete signal is a
            // CzgReceiverLineInterfaceSignal picks receiver or user wording, and value picks set
            // or remove wording, giving four possible resources.
            if (imosCommand.DiscreteSignal is CzgReceiverLineInterfaceSignal)
                commandName = value ? string.Format(CultureInfo.CurrentCulture, Resources.MatrixCommandsSetReceiverCommand, imosCommandName) : string.Format(CultureInfo.CurrentCulture, Resources.MatrixCommandsRemoveReceiverCommand, imosCommandName);
            else
                commandName = value ? string.Format(CultureInfo.CurrentCulture, Resources.MatrixCommandsSetUserCommand, imosCommandName) : string.Format(CultureInfo.CurrentCulture, Resources.MatrixCommandsRemoveUserCommand, imosCommandName);

            return CreateCommand(
                commandName, 
                () =>
                {
                    // When a receiverCommand is given, the entry for the same interface,
                    // transmitter index and that receiver command is removed first, so setting
                    // imosCommand replaces it in that slot.
                    if (receiverCommand != null)
                        matrixCommand.UserCommands.Remove(matrixCommand.UserCommands.FirstOrDefault(x => x.LineInterface == lineInterface && x.TransmitterCommandIndex == transmitterIndex && x.UserCommand == receiverCommand));
                    // Setting appends a new MatrixCommand built from transmitterIndex,
                    // lineInterface and imosCommand; clearing removes the first entry matching all
                    // three.
                    if (value)
                        matrixCommand.UserCommands.Add(new MatrixCommand(transmitterIndex, lineInterface, imosCommand));
                    else
                        matrixCommand.UserCommands.Remove(matrixCommand.UserCommands.FirstOrDefault(x => x.LineInterface == lineInterface && x.TransmitterCommandIndex == transmitterIndex && x.UserCommand == imosCommand));
                });
        }

        public ICzgCommand SeLineInterfaceMatrixCommandDefaultValues_CreateCommand(LineInterfaceMatrixCommands matrixCommand)
        {
            // Checked before CreateCommand for the same reason as the signal-list methods,
            // although here the description does not dereference matrixCommand.
            if (matrixCommand == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(
                Resources.LineInterfaceMatrixCommandsDefaultSettings, () =>
                {
                    // The always-true predicate empties UserCommands, which is the default state
                    // for the matrix.
                    matrixCommand.UserCommands.RemoveAll(x => true);
                });
        }

        public ICzgCommand ChangeSignalInputBinding_CreateCommand(LineInterfaceSignal signal, bool newValue)
        {
            return CreateCommand(string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettingsCommand_ChangeSignalInputBinding, signal.Owner.LineInterface + 1), () =>
            {
                signal.IsInputBinding = newValue;
            });
        }

        public ICzgCommand ChangeUseCommand_CreateCommand(LineInterfaceTimeSlot param, bool newValue, int index)
        {
            // Time-slot descriptions take the interface number from param.Owner.LineInterfaceIndex
            // rather than a LineInterface property, and use the same signal-range formula as the
            // command-set methods.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.LineInterfaceSetUseCommand, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), param.Owner.LineInterfaceIndex + 1),
                () =>
                {
                    param.SetCzgParameterValue(param.Commands_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeUseTelemehanic_CreateCommand(LineInterfaceTimeSlot param, bool newValue)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.LineInterfaceSetTelemehanicCommand, param.Owner.LineInterfaceIndex + 1), () =>
                {
                    // The telemechanics flag is one property on the time slot, so no index is
                    // needed.
                    param.Telemehanic = newValue;
                });
        }

        public ICzgCommand ChangeFirstReservUseCommand_CreateCommand(LineInterfaceTimeSlot param, bool newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.LineInterfaceSetFirstReservCommand, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), param.Owner.LineInterfaceIndex + 1),
                () =>
                {
                    // The first and second reserve commands use separate parameter arrays, each
                    // indexed by the same group index used in the description.
                    param.SetCzgParameterValue(param.FirstReservCommands_Param[index], newValue);
                });
        }

        public ICzgCommand ChangeSecondReservUseCommand_CreateCommand(LineInterfaceTimeSlot param, bool newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.LineInterfaceSetSecondReservCommand, (Features.CommandSetSignalsCount * index + 1), (Features.CommandSetSignalsCount * (index + 1)), param.Owner.LineInterfaceIndex + 1),
                () =>
                {
                    param.SetCzgParameterValue(param.SecondReservCommands_Param[index], newValue);
                });
        }

        public ICzgCommand SeLineInterfaceTimeSlotDefaultValues_CreateCommand(LineInterfaceTimeSlotList timeSlotList)
        {
            if (timeSlotList == null)
                throw new ArgumentNullException(string.Empty);

            // The closure resets the whole time-slot list of one interface, the same reset that
            // speed and reserve changes trigger indirectly.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.LineInterfaceTimeSlotDefaultSettings, timeSlotList.LineInterfaceIndex + 1),
                () =>
                {
                    timeSlotList.SetDefaultSettings();
                });
        }

        public ICzgCommand ChangeControl_CreateCommand(LineInterfaceSfpModule param, bool newValue, int index)
        {
            // index selects both the group name shown in the description and the entry in
            // SfpParameterList. The name lookup runs at creation, so an out-of-range index fails
            // there, before any command exists.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeSFPModuleControl, LineInterfaceData.SfpModuleGroupNames[index].Value, param.LineInterface + 1),
                () =>
                {
                    param.SfpParameterList[index].Control = newValue;
                });
        }

        public ICzgCommand ChangeSetting_CreateCommand(LineInterfaceSfpModule param, int newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeSFPModuleSetting, LineInterfaceData.SfpModuleGroupNames[index].Value, param.LineInterface + 1),
                () =>
                {
                    param.SfpParameterList[index].Setting = newValue;
                });
        }

        public ICzgCommand ChangeThresHoldUpErr_CreateCommand(LineInterfaceSfpModule param, double newValue, int index)
        {
            // The four threshold setters store doubles on the SFP parameter at index with no check
            // that the upper bound exceeds the lower one or that warnings lie inside errors.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskIntrefaceSettings_ChangeSFPModuleThresHoldUpErr, LineInterfaceData.SfpModuleGroupNames[index].Value, param.LineInterface + 1),
                () =>
                {
                    param.SfpParameterList[index].ThresHoldUpErr = newValue;
                });
        }

        public ICzgCommand ChangeThresHoldDownErr_CreateCommand(LineInterfaceSfpModule param, double newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeSFPModuleThresHoldDownErr, LineInterfaceData.SfpModuleGroupNames[index].Value, param.LineInterface + 1),
                () =>
                {
                    param.SfpParameterList[index].ThresHoldDownErr = newValue;
                });
        }

        public ICzgCommand ChangeThresHoldUpWarn_CreateCommand(LineInterfaceSfpModule param, double newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeSFPModuleThresHoldUpWarn, LineInterfaceData.SfpModuleGroupNames[index].Value, param.LineInterface + 1),
                () =>
                {
                    param.SfpParameterList[index].ThresHoldUpWarn = newValue;
                });
        }

        public ICzgCommand ChangeThresHoldDownWarn_CreateCommand(LineInterfaceSfpModule param, double newValue, int index)
        {
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeSFPModuleThresHoldDownWarn, LineInterfaceData.SfpModuleGroupNames[index].Value, param.LineInterface + 1),
                () =>
                {
                    param.SfpParameterList[index].ThresHoldDownWarn = newValue;
                });
        }

        public ICzgCommand ChangeInOutFunctionDdm_CreateCommand(LineInterfaceSfpModule param, bool newValue)
        {
            // Turning DDM on only sets the flag; turning it off also restores the module's
            // defaults.
            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskInterfaceSettings_ChangeInOutFunctionDDM, param.LineInterface + 1),
                () =>
                {
                    param.DDMInOutFunctionEnabled = newValue;
                    // The reset runs after the flag is cleared, so if SetDefaultSettings also
                    // covers DDMInOutFunctionEnabled, its value decides the final state.
                    if (!newValue)
                        param.SetDefaultSettings();
                });
        }
    }
}
