/*
 * Reads a CRC for the task's source file from a terminal by polling its memory, and reports the
 * result through CompleteHandler or ErrorHandler. Start queues a read of the block at memory map
 * entry 120. Read and write results come back through the ISubscriber and ISubscriberWrite Handle
 * methods, which move _State from Step1 to Step3: in Step1 it waits for a zero status and then
 * writes the file name, in Step2 it polls until the CRC is ready and acknowledges it, and in Step3
 * it waits for the acknowledgement write to finish. Delayed re-reads go through the one-shot
 * _getReadyTimer, and a 30 s _timeOutTimer watchdog ends the run with an error. Once HasError is
 * set, every handler returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.UUtils;
using System.Threading;

namespace Melrevio.ARMLib.FileManager
{
    public class CRCReceiver : ISubscriberWrite, ISubscriber
    {
        #region Обработчики событий
        
        /// <summary>
        /// Raised once, with this receiver as sender and null args, after the CRC has been read and
        /// the acknowledgement write has completed.
        /// </summary>
        public EventHandler CompleteHandler = null;
        /// <summary>
        /// Raised on any failure: the retry limit is reached, a bad status is returned, the reader
        /// or writer reports an error, or the watchdog fires. Completed is also true then, so
        /// callers must check HasError.
        /// </summary>
        public EventHandler ErrorHandler = null;
        #endregion

        #region Данные 

        /// <summary>
        /// Holds a meaningful value only after CompleteHandler has fired. It is taken from bytes 8
        /// to 11 of the Step2 read.
        /// </summary>
        public uint CRC = 0;
        public bool Completed { get; private set; }

        public bool InProcess { get; private set; }

        public bool HasError { get; private set; }

        #region steps
        /// <summary>
        /// Step1 waits for a zero status byte, Step2 waits for the CRC, Step3 waits for the
        /// acknowledgement write, and Error is entered after a bad Step2 status.
        /// </summary>
        private enum Steps
        {
            Step1 = 1,
            Step2 = 2,
            Step3 = 3,
            Error = 4,
        }
        private Steps _State = Steps.Step1;

        #endregion

        private FileTask _Task = null;
        private Terminal _Terminal = null;

        private readonly MemReaderInfo _mri = null;

        private MemWriterInfo _mwi = null;

        private Timer _timeOutTimer = null;
        private Timer _getReadyTimer = null;
        /// <summary>
        /// Step1 retries while tryCount &lt; 20, but Step2 retries while tryCount &lt;= 20, so
        /// Step2 allows one more poll.
        /// </summary>
        private const int MaxTryCount = 20;
        private int tryCount = 0;
        /// <summary>
        /// Only the read handler takes this lock; the write handler and the timer callbacks do not.
        /// </summary>
        private object objLock = new object();
        #endregion
        public FileTask Task()
        {
            return _Task;
        }
        #region ctor

        public CRCReceiver(Terminal terminal, FileTask task)
        {
            _Terminal = terminal;
            _Task = task;
            Completed = InProcess = HasError = false;
            // _mri and _mwi stay null when the terminal, map entry 120, reader or writer is
            // missing, and Start then refuses to run. _mwi's Data and Count are replaced before
            // each write.
            if (_Terminal != null && _Terminal.MemMapManager != null && _Terminal.MemMapManager[120] != null && _Terminal.MemoryReader != null && _Terminal.MemoryWriter != null)
            {
                _mri = new MemReaderInfo(_Terminal.MemMapManager[120].Address, 4, 0, null);
                _mwi = new MemWriterInfo(_Terminal.MemMapManager[120].Address, 2, null, 0, null);
            }
        }

        #endregion

        #region Таймер таймаута

        /// <summary>
        /// The watchdog first fires after 30 s and then every 50 ms until it is disposed. Its
        /// callback leads to HandleError, which disposes it.
        /// </summary>
        private void StartTimer()
        {
            StopTimer();
            _timeOutTimer = new Timer(TimeIsOut, this, 30000, 50);
        }

        private void StopTimer()
        {
            if (_timeOutTimer == null)
                return;
            _timeOutTimer.Dispose();
            _timeOutTimer = null;
        }

        private void StopGetReadyTimer()
        {
            if (_getReadyTimer == null)
                return;
            _getReadyTimer.Dispose();
            _getReadyTimer = null;
        }
        #endregion

        /// <summary>
        /// One-shot callback of _getReadyTimer. The Steps value passed as timer state both restores
        /// _State and becomes the client id, 1 or 2, of the re-read.
        /// </summary>
        private void GetResultReady(object obj)
        {
            StopGetReadyTimer();
            if (HasError)
                return;
            _State = (Steps)obj;
            _Terminal.MemoryReader.Add(_mri, this, (int)obj);
        }

        #region ISubscriberWrite memberss
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            StopTimer();
            if(HasError)
                return;
                switch (_State)
                {
                    case Steps.Step2:
                        _State = Steps.Step2;
                        // Waits half a second before the first Step2 status poll.
                        Thread.Sleep(500);
                        _Terminal.MemoryReader.Add(_mri, this, 2);
                        StartTimer();
                        break;
                    // Step3 is reached only through the 1,0,0,0 write that follows a successful
                    // CRC read, so completing that write ends the run successfully.
                    case Steps.Step3:
                        StopGetReadyTimer();
                        Completed = true;
                        InProcess = false;
                        if (CompleteHandler != null) CompleteHandler(this, null);
                        break;
                    case Steps.Error:
                        break;
                }
        }

        /// <summary>
        /// This is the shared failure path for reader errors, writer errors and the watchdog.
        /// </summary>
        private void HandleError()
        {
            StopTimer();
            HasError = Completed = true;
            InProcess = false;
            if (ErrorHandler != null)
                ErrorHandler(this, null);
        }

        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            HandleError();
        }
        #endregion

        #region ISubscriber memberss

        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            StopTimer();
            if (HasError)
                return;
            lock (objLock)
            {
                switch (_State)
                {
                    case Steps.Step1:
                        // A nonzero byte 4 means keep waiting. The re-read is delayed 1 s by
                        // _getReadyTimer and the watchdog is restarted. The twenty-first such
                        // result fails the run.
                        if (data[4] != 0 && tryCount < MaxTryCount)
                        {
                            tryCount++;
                            _getReadyTimer = new Timer(GetResultReady, Steps.Step1, 1000, 0);
                            StartTimer();
                        }
                        else if (data[4] != 0 && tryCount >= MaxTryCount)
                        {
                            Completed = HasError = true;
                            InProcess = false;
                            if (ErrorHandler != null)
                                ErrorHandler(this, null);
                        }
                        else
                        {
                            tryCount = 0;
                            // The payload is 2 zero bytes, the source file name in the terminal's
                            // file encoding, one pad byte if the name length is odd, and 2 zero
                            // bytes. Count is in 2-byte units: for example, a 7-byte name gives
                            // 2+7+1+2 = 12 bytes and a Count of 6.
                            var data2Send = new List<byte>();
                            data2Send.AddRange(new byte[2]);
                            var dosBuffer = EncodingHelper.GetDosZeroBasedByteArrayFromString(_Task.SourceFileName, _Terminal.FileOperationEncoding);
                            data2Send.AddRange(dosBuffer);
                            if (dosBuffer.Length % 2 != 0)
                                data2Send.Add(0);
                            data2Send.AddRange(new byte[2]);
                            _mwi.Data = data2Send;
                            _mwi.Count = data2Send.Count/2;

                            _State = Steps.Step2;
                            _Terminal.MemoryWriter.Add(_mwi, this, 2);
                            StartTimer();
                        }
                        break;

                    case Steps.Step2:
                        // Byte 6 carries the result: 0 means keep polling, 1 means the CRC is
                        // ready, and any other value is a failure.
                        switch (data[6])
                        {
                            case 0:
                                if (tryCount <= MaxTryCount)
                                {
                                    tryCount++;
                                    _getReadyTimer = new Timer(GetResultReady, Steps.Step2, 1000, 0);
                                    StartTimer();
                                }
                                else
                                {
                                    Completed = HasError = true;
                                    InProcess = false;
                                    if (ErrorHandler != null)
                                        ErrorHandler(this, null);
                                }
                                break;
                            case 1:
                                tryCount = 0;
                                // BitConverter reads the four bytes in the machine's byte order.
                                CRC = BitConverter.ToUInt32(data.ToArray(), 8);
                                // Writes 1,0,0,0 (Count 2). Success is reported only once this
                                // write completes, in Step3.
                                var ndata = new List<byte>
                                    {
                                        1,
                                        0,
                                        0,
                                        0
                                    };
                                _mwi.Data = ndata;
                                _mwi.Count = ndata.Count/2;
                                _State = Steps.Step3;
                                _Terminal.MemoryWriter.Add(_mwi,this,3);
                                break;
                            // Sends the same 1,0,0,0 write but reports the error immediately.
                            // Because the state is Error, the later completion of that write does
                            // nothing.
                            default:
                                StopGetReadyTimer();
                                StopTimer();
                                tryCount = 0;
                                var ndata2 = new List<byte>
                                     {
                                        1,
                                        0,
                                        0,
                                        0
                                     };
                                _mwi.Data = ndata2;
                                _mwi.Count = ndata2.Count/2;
                                _State = Steps.Error;
                                _Terminal.MemoryWriter.Add(_mwi, this, 4);
                                Completed = HasError = true;
                                InProcess = false;
                                if (ErrorHandler != null)
                                    ErrorHandler(this, null);
                                break;
                        }
                        break;
                }
            }
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            HandleError();
        }
        #endregion

        /// <summary>
        /// Returns false without doing anything if the constructor could not build the reader and
        /// writer info. HasError, Completed and tryCount are not reset, so after a failure a new
        /// Start stops at the first result.
        /// </summary>
        public bool Start()
        {
            if (_mri == null || _mwi == null)
                return false;

            InProcess = true;
            _State = Steps.Step1;
            _Terminal.MemoryReader.Add(_mri, this, 1);
            return true;
        }

        /// <summary>
        /// Watchdog callback: any step that receives no result within 30 s ends the run as an
        /// error.
        /// </summary>
        private void TimeIsOut(object obj)
        {
            InProcess = false;
            HandleError();
        }
    }
}
