/*
 * Queues CRC receivers for file receive tasks and runs them one at a time. AddTask registers a
 * receiver and hooks its handlers, and Shedule starts the first uncompleted receiver when none is
 * running. Each completion or error raises CRCComplete and then schedules the next receiver.
 * CheckCRCResult compares a receiver's CRC with one computed from the destination file, removes
 * the receiver from the queue, and counts repeated failures per source file in CounterCRCError.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Properties;
using Melrevio.Common;

namespace Melrevio.ARMLib.FileManager
{
    internal class CounterCRCError : List<FileCRCError>
    {
        public const int MaxCount = 3;

        public void AddFileName(string filename)
        {
            if(this.Any(t=>t.SourceFileName==filename))
                this.First(t => t.SourceFileName == filename).Count++;
            else
                Add(new FileCRCError{SourceFileName = filename, Count = 1});
        }

        public void RemoveFileName(string fileName)
        {
            if (this.Any(t=>t.SourceFileName == fileName))
            {
                RemoveAll(t => t.SourceFileName == fileName);
            }
        }

        /// <summary>
        /// True when the file already has at least two recorded failures, so the current one is the
        /// third: absent gives false, Count 1 gives 1+1=2 &lt; 3 (false), Count 2 gives 2+1=3 &gt;=
        /// 3 (true).
        /// </summary>
        public bool CheckTryMaxCount(string fileName)
        {
            return this.Any(t => t.SourceFileName == fileName) && this.First(t=>t.SourceFileName == fileName).Count + 1 >= MaxCount;
        }
    }

    public class CRCManager
    {
        public bool InProcess
        {
            get { return _crcRequestList.Any(crc => crc.InProcess); }
        }

        readonly List<CRCReceiver> _crcRequestList = new List<CRCReceiver>();
        readonly FileManager _fileManager = null;
        CounterCRCError _counterCrcError;

        public EventHandler<DoCommandHandleEventArgs> CRCComplete = null;

        public CRCManager(FileManager FM)
        {
            _fileManager = FM;

            _counterCrcError = new CounterCRCError();
        }

        public CRCReceiver GetCRCReceiverByTask(FileTask task)
        {
            return _crcRequestList.FirstOrDefault(crc=>task == crc.Task());
        }

        public void AddTask(CRCReceiver crc)
        {
            if (crc == null || crc.Task() == null ||    _crcRequestList.Contains(crc)) return;

            // An idle request for the same source and destination is replaced by the new one,
            // while a running one is kept.
            var oldReq = _crcRequestList.FirstOrDefault(req => req.Task().DestFileName == crc.Task().DestFileName && req.Task().SourceFileName == crc.Task().SourceFileName && !req.InProcess);
            if (oldReq != null) _crcRequestList.Remove(oldReq);

            // Only receive tasks are queued. A receive is also dropped when one request has the
            // same destination and some request, not necessarily the same one, has the same
            // source.
            if (crc.Task().FileOperation != FileOperationType.Recieve ||
                (_crcRequestList.Any(req => req.Task().DestFileName == crc.Task().DestFileName) && _crcRequestList.Any(req => req.Task().SourceFileName == crc.Task().SourceFileName)))
                    return;

            // Clearing both handlers first leaves a single subscription of each manager handler,
            // even if the receiver was wired before.
            crc.CompleteHandler = null;
            crc.ErrorHandler    = null;
            crc.CompleteHandler += CompleteCRCHandler;
            crc.ErrorHandler    += ErrorCRCHandler;

            _crcRequestList.Add(crc);
            Shedule();
        }

        void Shedule()
        {
            // Finished receivers stay in the list until CheckCRCResult removes them, so the scan
            // skips those marked Completed.
            if (_crcRequestList.Any(item => item.InProcess)) return;

            CRCReceiver crcReceiver = _crcRequestList.FirstOrDefault(crc=>crc!= null && !crc.Completed);
            if (crcReceiver != null) crcReceiver.Start();
        }

        void ErrorCRCHandler(object sender, EventArgs e)
        {
             var crc = sender as CRCReceiver;
            if (crc == null) return;

            DebugManager.AppendDebugMessageWithLevel(String.Format(Resources.CRCGettingError, crc.Task().SourceFileName), DebugLevel.FileOperationMessage);
            // An error still raises CRCComplete, and CheckCRCResult later treats it as a failed
            // check through HasError.
            OnCRCComplete(crc.Task());
            Shedule();
        }

        void CompleteCRCHandler(object sender, EventArgs e)
        {
            var crc = sender as CRCReceiver;
            if (crc == null) return;

            OnCRCComplete(crc.Task());
            Shedule();
        }

        public bool CheckCRCResult(CRCReceiver crc, out bool checksAreOver)
        {
            checksAreOver = false;

            uint sourseCRC;
            // The check fails if the receiver reported an error, if the destination file's CRC
            // cannot be computed, or if the two values differ.
            var checksIsOk = !crc.HasError && Crc32Helper.GetFileCRC(crc.Task().DestFileName, out sourseCRC) && crc.CRC == sourseCRC;

            if (checksIsOk)
                _counterCrcError.RemoveFileName(crc.Task().SourceFileName);
            else
            {
                // Failures below the limit are counted. On the third consecutive failure for a
                // source file the counter is cleared and checksAreOver reports that the limit is
                // reached.
                if(!_counterCrcError.CheckTryMaxCount(crc.Task().SourceFileName))
                    _counterCrcError.AddFileName(crc.Task().SourceFileName);
                else
                {
                    _counterCrcError.RemoveFileName(crc.Task().SourceFileName);
                    checksAreOver = true;
                }
            }

            // The receiver is removed whatever the outcome, so a retry must be queued again
            // through AddTask.
            if (_crcRequestList.Contains(crc)) _crcRequestList.Remove(crc);

            return checksIsOk;
        }

        void OnCRCComplete(FileTask task)
        {
            if (CRCComplete != null) CRCComplete(this, new DoCommandHandleEventArgs(task));
        }
    }
}
