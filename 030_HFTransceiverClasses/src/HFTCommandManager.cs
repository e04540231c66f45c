/*
 * Queues Modbus commands for an HFT terminal and runs them one at a time on a background worker
 * thread. The public Read and Write methods set values on the terminal's Control object where
 * needed, build a command through HFTCommandShaper and append it to a locked FIFO list. The worker
 * takes the oldest command, executes it, hands the reply and the terminal to HFTCommandParser,
 * logs the outcome and then calls the caller's callback on the worker thread. Queued commands run
 * only after CreateMainThread has started the loop, and DisposeMainThread stops it. CanChangeMode
 * checks a requested work mode against a fixed transition table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using HFTProtocols;
using HFTProtocols.Classes;
using static HFTProtocols.Enums;
using HFTransceiverClasses.Properties;
using ToolsAndServices;
using static HFTProtocols.Dictionaries;
using static HFTransceiverClasses.StateEnums;

namespace HFTransceiverClasses
{
    public class HFTCommandManager : IDisposable
    {
        /// <summary>
        /// Allowed work-mode transitions, keyed by the current mode. Enabled can only go to
        /// Disabled, so reaching TestReceiver from Enabled takes two steps through Disabled. Error
        /// may go to any of the four other modes. ErrorState, Normal and Test are not keys, so
        /// CanChangeMode returns false while the terminal is in one of them.
        /// </summary>
        private static readonly Dictionary<WorkModeTypes, List<WorkModeTypes>> ModeGraph =
            new Dictionary<WorkModeTypes, List<WorkModeTypes>>
                {
                    {
                        WorkModeTypes.Enabled, new List<WorkModeTypes>
                            {
                                WorkModeTypes.Disabled,
                            }
                        },
                    {
                        WorkModeTypes.Disabled, new List<WorkModeTypes>
                            {
                                WorkModeTypes.Enabled,
                                WorkModeTypes.TestReceiver,
                                WorkModeTypes.TestTransmitter, 
                            }
                        },
                    {
                        WorkModeTypes.TestReceiver, new List<WorkModeTypes>
                            {
                                WorkModeTypes.Disabled,
                                WorkModeTypes.TestTransmitter,
                            }
                        },
                    {
                        WorkModeTypes.TestTransmitter, new List<WorkModeTypes>
                            {
                                WorkModeTypes.Disabled,
                                WorkModeTypes.TestReceiver,
                            }
                        },
                    {
                        WorkModeTypes.Error, new List<WorkModeTypes>
                        {
                            WorkModeTypes.Enabled,
                            WorkModeTypes.Disabled,
                            WorkModeTypes.TestReceiver,
                            WorkModeTypes.TestTransmitter,
                        }
                    },
                };
        private HFTTerminal _terminal;
        public DataExchangeDelegate RxTxNotifier { get; set; }
        /// <summary>
        /// Sees only commands still waiting in the buffer. A command the worker has already
        /// dequeued and is executing no longer counts.
        /// </summary>
        public bool CmdInQueue(HFTModbusCommands cmd)
        {
            lock (cmbBuffLockObj)
            {
                return CmdBuffer.Any(x => x.Command == cmd);
            }
        }



        private readonly object cmbBuffLockObj = new object();
        /// <summary>
        /// FIFO shared by the callers and the worker thread; every access goes through
        /// cmbBuffLockObj.
        /// </summary>
        private List<HFTModbusCommand> CmdBuffer = new List<HFTModbusCommand>();
        private void AddCommand(HFTModbusCommand cmd)
        {
            if (cmd == null)
                return;

            lock (cmbBuffLockObj)
            {
                // Only the latest pending work-mode write is kept. Older ones are dropped together
                // with their ExecCallBack, so those callbacks are never invoked.
                if (cmd.Command == HFTModbusCommands.WRITE_WORK_MODE)
                    CmdBuffer.RemoveAll(x => x.Command == HFTModbusCommands.WRITE_WORK_MODE);

                CmdBuffer.Add(cmd);
            }
        }

        private HFTModbusCommand GetCommand()
        {
            lock (cmbBuffLockObj)
            {
                // On an empty buffer this yields null, Remove(null) finds nothing, and the worker
                // loop skips the round.
                var command = CmdBuffer.FirstOrDefault();
                CmdBuffer.Remove(command);
                return command;
            }
        }
        /// <summary>
        /// When true, the worker waits 500 ms before every dequeue, even when the buffer is empty.
        /// When false, it polls the buffer without pause.
        /// </summary>
        public bool UseCommandDelay { get; set; } = true;
        public HFTCommandManager(HFTTerminal terminal)
        {
            _terminal = terminal ?? throw new ArgumentNullException("HFTCommandManager: no terminal");
        }

        private bool needToDispose = false;
        private readonly object execLockObj = new object();

        public void CreateMainThread()
        {
            needToDispose = false;
            // Runs as a background thread, so it does not keep the process alive. It copies the
            // caller's cultures so that resource texts in the log use the same language.
            new Thread(() =>
            {

                // The flag is read once per round, so a stop takes effect only after the current
                // sleep and command have finished.
                while (!needToDispose)
                {
                    if (UseCommandDelay)
                        Thread.Sleep(500);
                    var cmd = GetCommand();
                    if (cmd == null)
                        continue;
                    var execResult = ExecCommand(cmd);
                    var cmdName = cmd.Command;
                    var key = CommandsNames.ContainsKey(cmdName) ? CommandsNames[cmdName] : cmdName.ToString();

                    // Current-state reads are left out of the log; every other command logs an
                    // error or a success line.
                    if (cmdName != HFTModbusCommands.READ_CURRENT_STATE)
                    {
                        if (!execResult)
                            LogService.LogError(key + HFTransceiverClasses.Properties.Resources.CommandError);
                        else
                            LogService.LogInfo(key + " ✔");
                    }
                    // The callback is detached from the command before it is called, so it runs at
                    // most once per command.
                    var execCallBack = cmd.ExecCallBack;
                    cmd.ExecCallBack = null;
                    execCallBack?.Invoke(cmd, execResult);
                }
            })
            { IsBackground = true, CurrentCulture = CultureInfo.CurrentCulture, CurrentUICulture = CultureInfo.CurrentUICulture }.Start();
        }

        /// <summary>
        /// The finalizer only sets the stop flag through Dispose; the worker ends on its next loop
        /// check.
        /// </summary>
        ~HFTCommandManager()
        {
            Dispose();
        }
        public void Dispose()
        {
            DisposeMainThread();
        }
        public void DisposeMainThread()
        {
            needToDispose = true;
        }

        private bool ExecCommand(HFTModbusCommand cmd)
        {
            if (cmd == null)
                return false;

            // The notifier is attached at execution time, so a change to RxTxNotifier also applies
            // to commands that are already queued.
            cmd.RxTxNotifier = RxTxNotifier;
            var execResultCode = cmd.Execute();
            // A closed connection or a refused port makes the terminal disconnect. IsOffline then
            // presumably makes later ExecCommand calls fail at once instead of queuing.
            if (execResultCode == HFTModbusInnerResultCodes.CONNECTION_CLOSED || execResultCode == HFTModbusInnerResultCodes.PORT_CONNECTION_REFUSED)
                _terminal.Disconnect(true);

            if (execResultCode != HFTModbusInnerResultCodes.Ok)
                return false;

            // Only an Ok transport result reaches the parser, and the parser's verdict becomes the
            // command's result.
            var parseElrovan = HFTCommandParser.ParseCommand(cmd, _terminal);
            return parseElrovan;
        }

        public void ExecCommand(HFTModbusCommands cmdType,  CmdCompletedCallBack callBack)
        {
            // If the terminal is offline, the callback runs at once on the caller's thread with a
            // null command and false. Otherwise it runs later on the worker thread.
            lock (execLockObj)
            {
                if (_terminal == null || _terminal.IsOffline)
                {
                    callBack?.Invoke(null, false);
                    return;
                }

                var cmd = HFTCommandShaper.CreateCommand(cmdType, _terminal, _terminal.Connection);
                cmd.ExecCallBack = callBack;
                AddCommand(cmd);
            }

        }

        /// <summary>
        /// Bypasses the queue and executes at once on the calling thread. It returns null when
        /// offline, and otherwise returns the command even if it failed, so the caller only learns
        /// of failure from the log.
        /// </summary>
        public HFTModbusCommand ExecCommand(byte[] data)
        {
            if (_terminal == null || _terminal.IsOffline)
                return null;
            var cmd = new HFTModbusCommand(data, _terminal.Connection);
            var cmdName = cmd.Command;
            var execResult = ExecCommand(cmd);

            var key = CommandsNames.ContainsKey(cmdName) ? CommandsNames[cmdName] : cmdName.ToString();

            if (cmdName != HFTModbusCommands.READ_CURRENT_STATE)
            {
                if (!execResult)
                    LogService.LogError(key + HFTransceiverClasses.Properties.Resources.CommandError);
                else
                    LogService.LogInfo(key + " Ok");
            }

            return cmd;
        }


        public void ReadTermInfo(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_INFO, cb);
        }
        public void SyncDateTime(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.SET_DATE_TIME, cb);
        }

        public void ReadAllEvents(CmdCompletedCallBack cb = null)
        {
            // Queues four commands, and only the last one carries the callback. The worker is
            // single and FIFO, so the callback fires after the three earlier reads have run, but
            // their results are not reported to it.
            ReadACEvents();
            ReadOperationalEvents();
            ReadTechnologicalEvents();
            ReadWarningEvents(cb);
        }

        public void ReadWarningEvents(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_WARNING_EVENTS, cb);
        }

        public void ReadOperationalEvents(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_OPERATIONAL_EVENTS, cb);
        }

        public void ReadTechnologicalEvents(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_TECHNOLOGICAL_EVENTS, cb);
        }

        public void ReadACEvents(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_AC_EVENTS, cb);
        }

        public void ReadOscillParams(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_OSCILL_PARAMS, cb);
        }

        public void ReadOscill(byte oscillIndex, CmdCompletedCallBack cb = null)
        {
            // Picks the command whose code lies oscillIndex above READ_OSCILL; for example, index
            // 2 selects the code two above it. The sum is cast back to byte.
            ExecCommand((HFTModbusCommands)(byte)((byte)HFTModbusCommands.READ_OSCILL + oscillIndex), cb);
        }


        public void ReadCurrentState(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_CURRENT_STATE, cb);
        }

        public void RemoteControl(ControlEnums.ControlCommands cmd, CmdCompletedCallBack cb = null)
        {
            // The control value is stored on the terminal before the command is created, so it is
            // in place when ExecCommand builds the command from the terminal.
            _terminal.Control.Control = cmd;
            ExecCommand(HFTModbusCommands.REMOTE_CONTROL, cb);
        }
        public void ReadGroup2Param(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_GROUP2_PARAMS, cb);
        }
        public void ReadGroup3Param(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_GROUP3_PARAMS, cb);
        }

        public void ReadPasswords(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.READ_PASSWORDS, cb);
        }
        public void ReadAll(CmdCompletedCallBack cb = null)
        {
            // Same pattern as ReadAllEvents: the callback rides only on the final group-3 read and
            // fires once all five reads have run.
            ReadCurrentState();
            ReadPasswords();
            ReadTermInfo();
            ReadGroup2Param();
            ReadGroup3Param(cb);
        }


        public void WriteGroup2Param(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.WRITE_GROUP2_PARAMS, cb);
        }
        public void WriteGroup3Param(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.WRITE_GROUP3_PARAMS, cb);
        }
        public void WriteWorkMode(CmdCompletedCallBack cb, WorkModeTypes mode, ControlEnums.TransmitterTestTypes modeData = ControlEnums.TransmitterTestTypes.NoTransmission)
        {
            // TransmitterTest changes only for TestTransmitter; other modes leave the earlier
            // value in place. This method does not consult CanChangeMode.
            _terminal.Control.WorkMode = mode;
            if (mode == WorkModeTypes.TestTransmitter)
                _terminal.Control.TransmitterTest = modeData;
            ExecCommand(HFTModbusCommands.WRITE_WORK_MODE, cb);
        }
        public void WriteInfo(CmdCompletedCallBack cb = null)
        {
            ExecCommand(HFTModbusCommands.WRITE_INFO, cb);
        }

        public void WritePasswords(CmdCompletedCallBack cb)
        {
            ExecCommand(HFTModbusCommands.WRITE_PASSWORDS, cb);
        }

        public bool CanChangeMode(WorkModeTypes mode)
        {
            // Uses the mode the terminal reports in States, not the requested Control.WorkMode.
            // For example, from Enabled a request for TestReceiver returns false.
            if (!ModeGraph.ContainsKey(_terminal.States.WorkMode))
                return false;
            return ModeGraph[_terminal.States.WorkMode].Contains(mode);
        }
    }

}
