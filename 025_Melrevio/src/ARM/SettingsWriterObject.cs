/*
 * Drives a settings write to a terminal as a chain of callbacks. The chain runs an identification
 * check, then asks subscribers to copy the file, then confirms that the destination file arrived
 * with the right size. It then writes to the reinit status memory block and, on newer
 * configurations, polls that block on a timer until the device reports a final status. Each stage
 * is started by the callback of the stage before it, and every reported outcome is raised through
 * WaitCompleteHandler, mostly via OnWaitComplete, which also clears InProcess. The stages share
 * the Current file mask, the pending source path, and the polling timer with its counters.
 */
using static Melrevio.Common.Common;
using System;
using System.Collections.Generic;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Properties;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Memory;
using static Melrevio.Common.Types;
using Melrevio.UUtils;
using System.Threading;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.ARM
{
    /// <summary>
    /// Serves as the wait object for file tasks and as the subscriber for both memory writes and
    /// memory reads, telling its own requests apart by client id.
    /// </summary>
    public class SettingsWriterObject : IFileWaitObject, ISubscriberWrite, ISubscriber
    {
        #region IFileWaitObject Members

        void IFileWaitObject.HandleError(object filetask_)
        {
        }

        void IFileWaitObject.Handle(object filetask_)
        {
            FileTask ftask = filetask_ as FileTask;
            if (ftask == null)
                return;
            // A finished copy whose size differs ends the operation at once with
            // SettingFilesNotEqualError, before any file flag is checked.
            if (ftask.State == FileState.Done && ftask.CompleteCode == FileCompleteCode.FileSizeDifferent)
            {
                InProcess = false;
                WaitCompleteHandler(this,
                                    new SettingsWriterOperationEventArgs(SettingsWriterOperation.SettingFilesNotEqualError, Term));
                DebugManager.AppendDebugMessageWithLevel(Resources.SettingsWriterObject_Handle_Error,
                    DebugLevel.ConfigMessage);
            }
            else
                if (m_Terminal != null)
                {
                    // A file-info error counts the same as a finished task here, so a destination
                    // whose info could not be read still sets its flag.
                    if (ftask.State == FileState.Done ||
                        (ftask.State == FileState.Error && ftask.ErrorCode == FileErrorCode.FileInfoError))
                    {
                        // Only tasks whose destination matches the expected czg or dzg name set a
                        // bit in Current; other tasks leave it unchanged.
                        if (ftask.DestFileName == m_Terminal.FullCzgNameForSettingsWrite)
                            Current |= WaitFiles.CzgFile;
                        if (ftask.DestFileName == m_Terminal.FullDzgNameForSettingsWrite)
                            Current |= WaitFiles.DzgFile;
                    }
                    if (Current == WaitObjects)
                    {
                        DebugManager.AppendDebugMessageWithLevel(String.Format(Common.Properties.Resources.Melrevio_ARM_SetFileWritten, ftask.DestFileName),
                                                                 DebugLevel.ConfigMessage);
                        // The copy is confirmed by asking the device for the info of the written
                        // settings file; the rest of the chain continues in the Completed callback
                        // below.
                        var info = new FileInfoWaiter();
                        info.Completed += (_, args) =>
                                           {
                                               var setings = new System.IO.FileInfo(m_Terminal.GetSettingsWritingSourceFilePath());
                                               // Missing info, or a remote size different from the
                                               // local source length, fails the write; for example
                                               // 2048 bytes remote against 2050 local stops here.
                                               if (args.FileInfoObject == null || args.FileInfoObject.Size != setings.Length)
                                               {
                                                   InProcess = false;
                                                   WaitCompleteHandler(this, new SettingsWriterOperationEventArgs(SettingsWriterOperation.SettingFilesNotEqualError, Term));
                                                   return;
                                               }

                                               // If the memory map has no status block, the chain
                                               // stops here without raising completion; otherwise
                                               // the integer 1 is written under DSPRestartID and
                                               // the outcome returns through the memory-write
                                               // Handle or HandleError.
                                               var block = m_Terminal.MemMapManager[(int)LZGMemoryMapType.ReinitSettingsStatusBlock];
                                               if (block == null)
                                                   return;
                                               var workdata = new List<byte>();
                                               workdata.AddRange(Utils.ToByteArray(1));
                                               m_Terminal.MemoryWriter.Add(new MemWriterInfo(block.Address, block.Size,
                                                                                       workdata, 0),
                                                                     this,
                                                                     DSPRestartID);
                                           };
                        // Queued with info as the wait object, so the result goes to its Completed
                        // event rather than to this class.
                        m_Terminal.fileManager.AddTask(0, 0, FileOperationType.FileInfoOnly, m_Terminal.GetSettingsFilePathForSettingsWrite(), string.Empty, info);
                    }
                }
        }
        #endregion
        #region Private

        /// <summary>
        /// Client ids passed to the memory writer and reader so the shared Handle methods can tell
        /// the restart write from the status read.
        /// </summary>
        private const int DSPRestartID = 1;
        private const int SettingStatusID = 2;

        /// <summary>
        /// Set once in the constructor; when null, StartSettingsWriting returns without doing
        /// anything.
        /// </summary>
        private readonly Terminal m_Terminal = null;
        /// <summary>
        /// Single-bit mask of the file to wait for, chosen by configuration version in the
        /// constructor; stays None without a terminal or config.
        /// </summary>
        private readonly WaitFiles WaitObjects = WaitFiles.None;
        /// <summary>
        /// Bits of the destination files confirmed so far; cleared at the start of each write by
        /// OnWriteSettings.
        /// </summary>
        private WaitFiles Current = WaitFiles.None;
        /// <summary>
        /// Source settings path held between StartSettingsWriting and WriteSettings, then cleared.
        /// </summary>
        private String _settingsFile = String.Empty;
        public Terminal Term
        {
            get
            {
                return m_Terminal;
            }
        }
        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event SettingsWriteCompleteEventHandler WaitCompleteHandler =
            (a, b) => { };
        /// <summary>
        /// Raised with the source and destination names when the copy should begin; this class does
        /// not copy the file itself.
        /// </summary>
        public event SettingsWriterEventHandler WriteSettingsHandler = null;
        /// <summary>
        /// True from OnWriteSettings until OnWaitComplete or one of the size-mismatch exits clears
        /// it.
        /// </summary>
        public bool InProcess = false;
        private Timer ReadStatusTimer;
        /// <summary>
        /// Ticks since the last status read was queued, compared against the
        /// TimeWaitApplayingSettings limit.
        /// </summary>
        private int _timeWaitDsp = 0;
        /// <summary>
        /// True while a status read is outstanding, so timer ticks do not queue overlapping reads.
        /// </summary>
        private bool _timerExecuting;
        /// <summary>
        /// Ticks skipped while a read is outstanding; once it exceeds ten, a new read is queued
        /// anyway.
        /// </summary>
        private int _timerSkipCounter = 0;
        public bool WriteErrorFlag = false;

        public SettingsWriterObject(Terminal terminal)
        {
            this.m_Terminal = terminal;
            if (m_Terminal != null)
            {
                // the file CreateSettingFile makes and GetSettingsFilePathForSettingsWrite checks:
                // the dzg up to configuration 4.0.2.0, the czg after it
                if (m_Terminal.Config != null)
                    WaitObjects = m_Terminal.Config.Versions.GetVersion(Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG) <= "4.0.2.0" ? WaitFiles.DzgFile : WaitFiles.CzgFile;
            }
        }

        #endregion

        #region Запись уставок

        #region ISubscriberWrite Members

        /// <summary>
        /// Receives the status block read. The 16-bit status sits at byte offset 4 of the returned
        /// data and is read in the machine's byte order by BitConverter.
        /// </summary>
        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid)
            {
                case SettingStatusID:
                    {
                        short settingStatus = BitConverter.ToInt16(data.ToArray(), 4);
                        // Status 1 means the settings are still being applied; clearing the flag
                        // lets the next timer tick queue another read.
                        if (settingStatus == 1)
                        {
                            _timerExecuting = false;
                            return;
                        }

                        // Any other status is final, so polling stops before the result is
                        // reported.
                        ReadStatusTimer.Dispose();

                        // 2 is success; every other final value is reported as Error carrying that
                        // status code.
                        if (settingStatus == 2)
                        {
                            DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetWriteSuccess,
                                DebugLevel.ConfigMessage);
                            OnWaitComplete(new SettingsWriterOperationEventArgs(SettingsWriterOperation.Success, Term));
                        }
                        else
                        {
                            DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetWriteError + settingStatus,
                                DebugLevel.ConfigMessage);
                            OnWaitComplete(new SettingsWriterOperationEventArgs(SettingsWriterOperation.Error, Term, settingStatus));
                        }
                        break;
                    }
                default:
                    {
                        DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetStatusReadError,
                            DebugLevel.ConfigMessage);
                        break;
                    }
            }
        }

        /// <summary>
        /// A failed status read stops polling and ends the operation.
        /// </summary>
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            ReadStatusTimer.Dispose();
            switch (clientid)
            {
                case SettingStatusID:
                    {
                        _timerExecuting = false;
                        OnWaitComplete(new SettingsWriterOperationEventArgs(SettingsWriterOperation.Success, Term));
                        break;
                    }
                default:
                    DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetStatusReadError,
                                                             DebugLevel.ConfigMessage);
                    break;
            }
        }

        public void Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case DSPRestartID:
                    if (m_Terminal.Config.Versions[CZGVersionType.CZG] < "4.1.0.0")
                    {
                        DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetDSPRestarted,
                            DebugLevel.ConfigMessage);
                        OnWaitComplete(new SettingsWriterOperationEventArgs(SettingsWriterOperation.Success, Term));
                    }
                    else
                    {
                        ReadStatusTimer = new Timer(ReadStatusTimerMethod, m_Terminal, 5000, 1000);
                    }

                    break;

                default:
                    DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetDataWriteErr,
                        DebugLevel.ConfigMessage);
                    break;
            }
        }

        /// <summary>
        /// On newer configurations a failed restart write still starts polling, the same as a
        /// successful one; older ones report Error.
        /// </summary>
        public void HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case DSPRestartID:
                    if (m_Terminal.Config.Versions[CZGVersionType.CZG] < "4.1.0.0")
                    {
                        DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetDSPRestartErr,
                            DebugLevel.ConfigMessage);
                        OnWaitComplete(new SettingsWriterOperationEventArgs(SettingsWriterOperation.Error, Term));
                    }
                    else
                    {
                        ReadStatusTimer = new Timer(ReadStatusTimerMethod, m_Terminal, 5000, 1000);
                    }

                    break;

                default:
                    DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_SetDataWriteErr,
                                                             DebugLevel.ConfigMessage);
                    break;
            }
        }

        #endregion
        /// <summary>
        /// Clears the file mask and marks the operation running before subscribers start the copy,
        /// so flags left from an earlier run cannot satisfy the check in Handle.
        /// </summary>
        void OnWriteSettings(SettingsWriterEventArgs e)
        {
            Current = WaitFiles.None;
            InProcess = true;
            if (WriteSettingsHandler != null)
                this.WriteSettingsHandler(this, e);
        }
        /// <summary>
        /// Entry point. Nothing is written until the identificator grants permission, and its
        /// answer arrives in ARMIdentificatorHandler.
        /// </summary>
        public void StartSettingsWriting(String settingsfilename, string _userName = "")
        {
            if (m_Terminal == null) return;

            this._settingsFile = settingsfilename;
            var id = new ARMIdentificator(m_Terminal, _userName);
            id.CompleteHandler += ARMIdentificatorHandler;
            id.SendIdentificationCommand(CommandType.Settings);
            
        }
        /// <summary>
        /// Picks the czg or dzg destination from WaitObjects; with None no event is raised and
        /// InProcess stays false.
        /// </summary>
        void WriteSettings()
        {
            if (m_Terminal != null)
            {
                switch (WaitObjects)
                {
                    case WaitFiles.CzgFile:
                        OnWriteSettings(new SettingsWriterEventArgs(_settingsFile,
                                                                    m_Terminal.FullCzgNameForSettingsWrite));
                        break;
                    case WaitFiles.DzgFile:
                        OnWriteSettings(new SettingsWriterEventArgs(_settingsFile,
                                                                    m_Terminal.FullDzgNameForSettingsWrite));
                        break;
                }
                _settingsFile = string.Empty;
            }
        }
        /// <summary>
        /// Unsubscribes so this handler runs once per request. Denied permission or an error ends
        /// the operation with Error; InProcess has not been set at this point.
        /// </summary>
        void ARMIdentificatorHandler(object sender, EventArgs e)
        {
            var id = sender as ARMIdentificator;
            var args = (Object)e as ARMIdentificatorEventArgs;

            if (id != null)
                id.CompleteHandler -= ARMIdentificatorHandler;
            // A null args ends here without raising any completion.
            if (args == null) return;

            if (!args.HasError && args.CanWrite)
                WriteSettings();
            else
            {
                WaitCompleteHandler(this, new SettingsWriterOperationEventArgs(SettingsWriterOperation.Error, Term));
            }
        }

        void OnWaitComplete(SettingsWriterOperationEventArgs e)
        {
            InProcess = false;
            WaitCompleteHandler(this, e);
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread. The wait limit comes from the
        /// TimeWaitApplayingSettings default value, or 120 ticks when that limit is absent.
        /// </summary>
        private void ReadStatusTimerMethod(object stateInfo)
        {
            const int TimerMethodSkipSteps = 10;
            var term = stateInfo as Terminal;

            if (term == null || term.Config91 == null || term.Config91.LZGConfig == null) return;
            var limit = term.Config91.LZGConfig.LimitsList["TimeWaitApplayingSettings"];
            var maxWait = limit != null ? int.Parse(limit.DefaultValue) : 120;

            var block = term.MemMapManager[(int)LZGMemoryMapType.ReinitSettingsStatusBlock];
            // A read is queued when none is outstanding or more than ten ticks were skipped;
            // queuing zeroes both counters, so the limit is measured from the last queued read.
            if (block != null && (!_timerExecuting || _timerSkipCounter > TimerMethodSkipSteps))
            {
                _timeWaitDsp = _timerSkipCounter = 0;
                _timerExecuting = true;

                term.MemoryReader.Add(new MemReaderInfo(block.Address, block.Size, 0),
                                        this,
                                        SettingStatusID);
            }
            else
                _timerSkipCounter++;
            _timeWaitDsp++;

            // Passing the limit stops the timer and ends the operation with Error.
            if (_timeWaitDsp > maxWait)
            {
                ReadStatusTimer.Dispose();
                OnWaitComplete(new SettingsWriterOperationEventArgs(SettingsWriterOperation.Error, Term));
            }
        }
        #endregion
    }
}
