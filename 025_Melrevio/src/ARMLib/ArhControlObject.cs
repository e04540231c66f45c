/*
 * Uploads a firmware or configuration archive to a terminal, or downloads one from it, and reports
 * each outcome through ArhOperationCompleteHandler. A write first sends an identification command,
 * and only a positive answer queues the local file to the terminal's Upload folder. When the file
 * writer finishes, a two-byte value is written to terminal memory. Its success starts a timer that
 * reads a status word every 2 seconds until the status signals completion, an unpack error, a
 * failure, or too many pending replies. A read queues a copy of the archive from the Work folder
 * to a local file and finishes on the file reader's callbacks. m_Busy rejects overlapping
 * operations, and FreeObject returns the object to idle and disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.MemoryMap;using Melrevio.ARMLib.Debug;using Melrevio.Common.Properties;

namespace Melrevio.ARMLib
{
    public class ArhOperationCompleteEventArgs : EventArgs
    {
        public string Message = string.Empty;
        public ArhOperationCompleteEventArgs(string message)
        {
            Message = message;
        }
    }
    public class ArhControlObject : ISubscriber, ISubscriberWrite
    {
        #region Объявления
        /// <summary>
        /// These client IDs travel with memory requests, so the write and read callbacks can tell
        /// whether a reply concerns firmware or configuration.
        /// </summary>
        private const int FirmWareID = 1;
        private const int ConfigID = 2;
        /// <summary>
        /// Limit on status replies of 0. The eighth such reply makes m_Requests 8, which is greater
        /// than 7, so the operation is abandoned about 16 seconds after polling starts.
        /// </summary>
        private const int MaxRequests = 7;
        private readonly Terminal m_Terminal;

        private bool m_Busy;
        private int m_Requests;
        private ArhType m_ArhType = ArhType.None;
        private Timer m_Timer;

        private string _fileName = string.Empty;

        public event ArhOperationCompleteEventHandler ArhOperationCompleteHandler = null; 
        #endregion

        public ArhControlObject(Terminal terminal)
        {
                m_Terminal = terminal;
                if (m_Terminal != null)
                {
                    // Writer events are subscribed once for the object's lifetime. Reader events
                    // are attached and detached per operation.
                    m_Terminal.FileWriterObject.WaitCompleteHandler += FileWriterObject_WaitCompleteHandler;
                    m_Terminal.FileWriterObject.FileErrorHandler += FileWriterObject_FileErrorHandler;
                }
        }


        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Replies shorter than six bytes are ignored. The status is the 16-bit value at byte
            // offset 4, decoded by BitConverter in the machine's byte order.
            if (data.Count >= 6)
            {
                switch (clientid)
                {
                    case FirmWareID:
                    case ConfigID:
                        ushort status = BitConverter.ToUInt16(data.ToArray(), 4);
                        // Status 0 only counts another poll. Statuses 1 and 3 free the object and
                        // report, and 2 reports without freeing, so polling goes on. Any other
                        // value does nothing.
                        if (status == 0)
                        {
                            m_Requests++;
                            if (m_Requests > MaxRequests)
                            {
                                FreeObject();
                                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_ArhRequestsOverflow, DebugLevel.FileOperationMessage);
                                OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhRequestsOverflow));
                            }
                        }
                        else
                        {
                            switch (status)
                            {
                                case 1:
                                    FreeObject();
                                    OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhHandledSuccess));
                                    break;
                                case 2:
                                    OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_SetRequestProc));
                                    break;
                                case 3:
                                    FreeObject();
                                    OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhUnpackError));
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Any failed status read ends the operation. The type name is appended to the message.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            FreeObject();
            OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhGetDataError + GetType()));
        }

        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ConfigID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SetConfWrittenDSH, DebugLevel.SystemMessage);
                    break;
                case FirmWareID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SetCoreWrittenDSH, DebugLevel.SystemMessage);
                    break;
            }
            // Polling starts 2 seconds after the memory write succeeds and repeats every 2
            // seconds. The client ID is the timer state that ReadStatus receives.
            m_Timer = new Timer(TimerMethod, clientid, 2000, 2000);
        }

        /// <summary>
        /// A failed memory write logs which archive was affected, then frees the object and reports
        /// the error.
        /// </summary>
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            switch (clientid)
            {
                case ConfigID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SetConfNotWrittenDSH, DebugLevel.SystemMessage);
                    break;
                case FirmWareID:
                    DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SetCoreNotWrittenDSH, DebugLevel.SystemMessage);
                    break;
            }
            FreeObject();
            OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhSetDataError + GetType()));
        }

        private void OnArhOperationComplete(ArhOperationCompleteEventArgs e)
        {
            var tmp = ArhOperationCompleteHandler;
            if (tmp != null) tmp(this, e);
        }

        private void FileReaderObject_FileErrorHandler(object sender, FileErrorHandleEventArgs e)
        {
                // Both reader handlers are detached before reporting, so later reader events no
                // longer reach this object.
                m_Terminal.FileReaderObject.WaitCompleteHandler -= FileReaderObject_WaitCompleteHandler;
                m_Terminal.FileReaderObject.FileErrorHandler -= FileReaderObject_FileErrorHandler;
                OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhFileOpError + e.FileTask.SourceFileName));
                FreeObject();
        }

        private void FileWriterObject_FileErrorHandler(object sender, FileErrorHandleEventArgs e)
        {
                // A null e comes from ARMIdentificatorHandler when identification failed or
                // writing was refused, and it selects the not-allowed message.
                OnArhOperationComplete(new ArhOperationCompleteEventArgs(e != null
                                                                             ? Resources.Melrevio_ARM_ArhFileOpError +
                                                                               e.FileTask.SourceFileName
                                                                             : Resources.Melrevio_ARM_WritingSettingsErrorOrNotAllowed));
                FreeObject();
        }

        private void TimerMethod(object stateInfo)
        {
            ReadStatus((int)stateInfo);
        }

        #region Обработка операций записи / чтения архива
        /// <summary>
        /// Detaches itself first because each Write call creates a new ARMIdentificator. With args
        /// missing, nothing further happens.
        /// </summary>
        public void ARMIdentificatorHandler(object sender, EventArgs e)
        {

            ARMIdentificator target = sender as ARMIdentificator;
            ARMIdentificatorEventArgs args = e as ARMIdentificatorEventArgs;
            if (target != null) target.CompleteHandler -= ARMIdentificatorHandler;
            if (args != null)
            {
                // Uploads only when identification had no error and writing is permitted;
                // otherwise the operation is reported as a write error.
                if (!args.HasError && args.CanWrite) Write(); else
                    FileWriterObject_FileErrorHandler(m_Terminal.FileWriterObject, null);
            }
        }

        private void Write()
        {
            if (!m_Busy)
            {
                if (m_Terminal != null)
                {
                    m_Terminal.FileReaderObject.WaitCompleteHandler += FileReaderObject_WaitCompleteHandler;
                    m_Terminal.FileReaderObject.FileErrorHandler += FileReaderObject_FileErrorHandler;
                    switch (m_ArhType)
                    {
                        case ArhType.FirmWare:
                        case ArhType.Config:
                            // The local file is queued under Upload on the terminal's first HDD
                            // path with the same file name. For example, D:\fw\core.arh goes to
                            // HDD[0]\Upload\core.arh.
                            m_Terminal.FileWriterObject.AddFileToWrite(WaitFiles.ArhFile, _fileName,
                                                                       string.Format(
                                                                           Path.Combine(m_Terminal.HDD[0],
                                                                                        "Upload\\{0}"),
                                                                           Path.GetFileName(_fileName)));
                            break;
                        default:
                            break;
                    }
                    m_Busy = true;
                    // Resets the poll counter so the MaxRequests limit applies to this operation
                    // alone.
                    m_Requests = 0;
                }
                else throw new ArgumentNullException("Terminal is null at ArhControlObject.");
            }
            else
            {
                OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhObjectBusy));
            }
        }

        /// <summary>
        /// Starts only the identification step, which runs asynchronously. The upload happens later
        /// in ARMIdentificatorHandler. With a null terminal, nothing is done and no event is
        /// raised.
        /// </summary>
        public void Write(ArhType type, string fileName, string usrName)
        {
            if (m_Terminal != null)
            {
                if (m_Busy)
                {
                    OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhObjectBusy));
                    return;
                }
                // File name and type are stored because the parameterless Write reads them after
                // identification completes.
                _fileName = fileName;
                m_ArhType = type;
                var am = new ARMIdentificator(m_Terminal, usrName);
                am.CompleteHandler += ARMIdentificatorHandler;
                var cmd = CommandType.None;
                    switch (type)
                    {
                        case ArhType.Config:
                            cmd = CommandType.Configuration;
                            break;
                        case ArhType.FirmWare:
                            cmd = CommandType.Firmware;
                            break;
                        default:
                            break;
                }
                am.SendIdentificationCommand(cmd);
            }
        }

        /// <summary>
        /// Unlike the public Write, this throws ArgumentNullException when the terminal is null. A
        /// busy object reports ArhObjectBusy instead of starting.
        /// </summary>
        public void Read(ArhType type, string fileName)
        {
            if (!m_Busy)
            {
                if (m_Terminal != null)
                {
                    // Removing before adding leaves exactly one subscription of each handler, even
                    // if an earlier operation left them attached.
                    m_Terminal.FileReaderObject.WaitCompleteHandler -= FileReaderObject_WaitCompleteHandler;
                    m_Terminal.FileReaderObject.FileErrorHandler -= FileReaderObject_FileErrorHandler;
                    m_Terminal.FileReaderObject.WaitCompleteHandler += FileReaderObject_WaitCompleteHandler;
                    m_Terminal.FileReaderObject.FileErrorHandler += FileReaderObject_FileErrorHandler;
                    switch (type)
                    {
                        case ArhType.Config:
                            // The configuration archive is named after the terminal's CZG_NAME_ in
                            // the Work folder, while firmware always comes from Work\core.arh.
                            m_Terminal.FileReaderObject.AddFileToRead(WaitFiles.ArhFile,
                                                                      string.Format(
                                                                          Path.Combine(m_Terminal.HDD[0], "Work\\{0}"),
                                                                          m_Terminal.TerminalInfo.CZG_NAME_), fileName);
                            break;
                        case ArhType.FirmWare:
                            m_Terminal.FileReaderObject.AddFileToRead(WaitFiles.ArhFile,
                                                                      Path.Combine(m_Terminal.HDD[0],
                                                                                   "Work\\core.arh"), fileName);
                            break;
                        default:
                            break;
                    }
                    m_Busy = true;
                    m_ArhType = type;
                    m_Requests = 0;
                }
                else throw new ArgumentNullException("Terminal is null at ArhControlObject.");
            }
            else
            {
                OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhObjectBusy));
            }
        }

        private void FileReaderObject_WaitCompleteHandler(object sender)
        {
            m_Terminal.FileReaderObject.WaitCompleteHandler -= FileReaderObject_WaitCompleteHandler;
            m_Terminal.FileReaderObject.FileErrorHandler -= FileReaderObject_FileErrorHandler;
            FreeObject();
            OnArhOperationComplete(new ArhOperationCompleteEventArgs(Resources.Melrevio_ARM_ArhReadSuccess));
        }

        private void FileWriterObject_WaitCompleteHandler(object sender)
        {
            // Both cases write the bytes 0 and 1 and differ only in the MemWriterInfo arguments
            // and the client ID (1 is FirmWareID, 2 is ConfigID). ISubscriberWrite.Handle then
            // starts polling the matching status.
            var data = new List<byte>(new byte[] { 0, 1 });
            switch (m_ArhType)
            {
                case ArhType.FirmWare:
                    m_Terminal.MemoryWriter.Add(new MemWriterInfo(2, 1, data, 0, null), this, 1);
                    break;
                case ArhType.Config:
                    m_Terminal.MemoryWriter.Add(new MemWriterInfo(0, 1, data, 0, null), this, 2);
                    break;
                default:
                    break;
            }

        } 
        #endregion

        /// <summary>
        /// Returns the object to idle so a new Read or Write is accepted, and stops status polling.
        /// </summary>
        private void FreeObject()
        {
            m_Requests = 0;
            if (m_Timer != null)
                m_Timer.Dispose();
            m_Busy = false;
            m_ArhType = ArhType.None;
        }

        /// <summary>
        /// Queues one status read tagged with the same client ID that ISubscriber.Handle switches
        /// on. Firmware and configuration use different MemReaderInfo arguments.
        /// </summary>
        private void ReadStatus(int clientid)
        {
            switch (clientid)
            {
                case FirmWareID:
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(3, 1, 0, null), this, 1);
                    break;
                case ConfigID:
                    m_Terminal.MemoryReader.Add(new MemReaderInfo(1, 1, 0, null), this, 2);
                    break;
                default:
                    break;
            }
        }
    }
}
