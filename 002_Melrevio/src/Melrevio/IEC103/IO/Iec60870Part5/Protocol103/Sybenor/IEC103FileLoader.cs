/*
 * Runs the same select, call, section-read and acknowledge file exchange as FileLoader, but on a
 * background task against an IEC103Slave. Queries go out through the slave's pushAsdu, and replies
 * come back through its AsduRecieved event, which slave_GotPacket copies into a BlockingQueue
 * while a load is in progress. ReceiveResponse pulls from that queue and drops packets that do not
 * match, until one matches or ten seconds pass. MakeWork starts the task, and DoLoadFile stores
 * the file bytes in the parameter's Result, or null on cancellation or any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    public class IEC103FileLoader
    {
        private readonly IEC103Slave slave;

        private Task workTask;

        /// <summary>
        /// True only while the task is in the Running state; it is false before MakeWork, while the
        /// task still waits to run, and after it finishes or faults.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return workTask != null && workTask.Status == TaskStatus.Running;
            }            
        }

        /// <summary>
        /// Unbounded queue with blocking removal, guarded by a lock on the inner queue; Enqueue
        /// wakes one waiter.
        /// </summary>
        class BlockingQueue<T>
            : IEnumerable<T>
        {
            private readonly Queue<T> _queue = new Queue<T>();
            /// <summary>
            /// Tracks the item count under the same lock, and waiters test it instead of the queue.
            /// </summary>
            private int _count;

            /// <summary>
            /// Enumeration never ends, because each step blocks in Dequeue until an item arrives.
            /// </summary>
            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                while (true) yield return Dequeue();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<T>)this).GetEnumerator();
            }            

            public T Dequeue()
            {
                lock (_queue)
                {
                    while (_count <= 0) Monitor.Wait(_queue);
                    --_count;
                    return _queue.Dequeue();
                }
            }

            public bool TryDequeue(int millisecondsTimeout, out T item)
            {
                lock (_queue)
                {
                    var start = Environment.TickCount;
                    while (_count <= 0)
                    {
                        // The remaining time is worked out again after every wake-up, because
                        // Monitor.Wait can return before an item is left for this caller. Example:
                        // with a 10000 ms timeout, waking after 4000 ms leaves at most 6000 ms
                        // more. A timeout of 0 or less returns false at once when the queue is
                        // empty.
                        var remaining = millisecondsTimeout - (Environment.TickCount - start);
                        if (remaining <= 0)
                        {
                            item = default(T);
                            return false;
                        }
                        Monitor.Wait(_queue, remaining);
                    }
                    --_count;
                    item = _queue.Dequeue();
                    return true;
                }
            }

            public void Enqueue(T data)
            {
                lock (_queue)
                {
                    _queue.Enqueue(data);
                    ++_count;
                    Monitor.Pulse(_queue);
                }
            }
        }

        /// <summary>
        /// Holds every ASDU the slave reports while LoadFile is subscribed; the queue is not
        /// emptied between loads.
        /// </summary>
        private readonly BlockingQueue<AsduBase> que = new BlockingQueue<AsduBase>();

        private readonly CancellationTokenSource workCts = new CancellationTokenSource();

        public IEC103FileLoader(IEC103Slave slave)
        {
            this.slave = slave;
        }
        
        /// <summary>
        /// Each call starts a new task and overwrites workTask, so IsRunning then reflects only the
        /// latest task; the result lands in param.Result when the task finishes.
        /// </summary>
        public void MakeWork(IEC103FileLoaderParam param)
        {
            workTask = new Task(() => DoLoadFile(param, workCts.Token), workCts.Token);
            workTask.Start();  
        }

        /// <summary>
        /// Any exception, including a FileException from a failed step, is caught and reaches the
        /// caller only as a null Result.
        /// </summary>
        private void DoLoadFile(object param, CancellationToken token)
        {
            try
            {
                ((IEC103FileLoaderParam)param).Result = LoadFile(((IEC103FileLoaderParam)param).fileId, ((IEC103FileLoaderParam)param).progress, token);
            }
            catch
            {
                ((IEC103FileLoaderParam)param).Result = null;
            }
        }


        private byte[] LoadFile(FileNumber fileId, Melrevio.IEC103.IO.AuxClasses.Progress progress, CancellationToken token)
        {
            // Cancellation is checked before subscribing and between steps, but not inside
            // ReceiveResponse.
            if (token.IsCancellationRequested)
                return null;
            // The handler is subscribed before the first query is sent, so a reply that arrives
            // right after the send is already queued; the finally block always removes it.
            slave.AsduRecieved += slave_GotPacket;
            try
            {
                var state = new LoadFileState(fileId, slave, progress);
                if (state.Progress != null) state.Progress.Set("Загрузка файла...");
                SelectFile(state);

                try
                {
                    if (token.IsCancellationRequested)
                        return null;
                    CallFile(state);
                    if (token.IsCancellationRequested)
                        return null;
                    CallSection(state);
                }
                catch
                {
                    // A failure in CallFile or CallSection sends a negative acknowledgment and
                    // rethrows; a failure in SelectFile skips the acknowledgment.
                    AckFileTransmitted(state, false);
                    throw;
                }
                AckFileTransmitted(state, true);
                return state.FileContent.ToArray();
            }
            finally
            {
                slave.AsduRecieved -= slave_GotPacket;
            }
        }
        
        /// <summary>
        /// Sends raw type 124 with trailing byte 1 and then 1 or 2, queued through pushAsdu, which
        /// blocks until the slave's worker has taken the previous query.
        /// </summary>
        private void AckFileTransmitted(LoadFileState state, bool success)
        {
            state.ResetQuery();
            state.Query.RawType = 124;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(success ? (byte)1 : (byte)2);
            state.Line.pushAsdu(state.Query);
        }

        /// <summary>
        /// This nested type hides the namespace-level FileException inside this class, so steps
        /// here throw this private type and outside code cannot catch it by type.
        /// </summary>
        class FileException : Exception
        {
            public FileException(string message) : base(message)
            {
            }
        }
        
        private void CallFile(LoadFileState state)
        {
            state.ResetQuery();
            state.Query.RawType = 122;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(2);
            state.Line.pushAsdu(state.Query);
            ReceiveResponse(state, 121);
            if (state.Response == null || state.Response.BinaryContent.Count != 7 ||
                state.Response.BinaryContent[2] != 1 ||
                state.Response.BinaryContent[3] != (byte)state.FileLength ||
                state.Response.BinaryContent[4] != (byte)(state.FileLength >> 8) ||
                state.Response.BinaryContent[5] != (byte)(state.FileLength >> 16) ||
                state.Response.BinaryContent[6] != 0)
            {
                throw new FileException("Операция запроса файла была неуспешной.");
            }
        }
        
        /// <summary>
        /// Requests sections with trailing bytes 1, 6, then appends each raw type 125 segment
        /// (count at index 3, data from index 4) until a raw type 123 reply with 1 at index 3
        /// closes the transfer; the total must equal FileLength exactly.
        /// </summary>
        private void CallSection(LoadFileState state)
        {
            state.ResetQuery();
            state.Query.RawType = 122;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(6);
            state.Line.pushAsdu(state.Query);
            while (true)
            {
                ReceiveResponse(state, 125, 123);
                if (state.Response == null || state.Response.BinaryContent.Count < 3 ||
                    state.Response.BinaryContent[2] != 1)
                {
                    throw new FileException("Операция запроса секции файла была неуспешной.");
                }
                if (state.Response.RawType == 125)
                {
                    if (state.Response.BinaryContent.Count < 4 ||
                        state.Response.BinaryContent[3] != state.Response.BinaryContent.Count - 4)
                    {
                        throw new FileException("Операция запроса секции файла была неуспешной.");
                    }
                    if (state.FileContent.Count + state.Response.BinaryContent[3] > state.FileLength)
                    {
                        throw new FileException("Принято больше данных, чем было продекларировано длиной файла.");
                    }
                    for (var i = 4; i < state.Response.BinaryContent.Count; i++)
                        state.FileContent.Add(state.Response.BinaryContent[i]);
                    if (state.Progress != null) state.Progress.Set(state.FileContent.Count, state.FileLength);
                }
                else
                {
                    if (state.Response.BinaryContent.Count != 4 || state.Response.BinaryContent[3] != 1)
                    {
                        throw new FileException("Завершение передачи секции файла было неуспешным.");
                    }
                    if (state.FileContent.Count != state.FileLength)
                        throw new FileException("Часть содержимого файла при передаче была утеряна.");
                    break;
                }
            }
        }
        
        private void ReceiveResponse(LoadFileState state, byte rawTypeA, byte rawTypeB)
        {
            // Cleared first, so a timeout leaves Response null and the caller throws.
            state.Response = null;
            var filter = new PermanentAsduFilter(
                (asdu =>
                 asdu is UnknownPermanentAsdu &&
                 ((((UnknownPermanentAsdu) asdu).RawType == rawTypeA) ||
                  (((UnknownPermanentAsdu) asdu).RawType == rawTypeB)) &&
                 (((UnknownPermanentAsdu) asdu).Structure == StructureQualifier.SequenceOf1) &&
                 (((UnknownPermanentAsdu) asdu).BinaryContent.Count >= 2) &&
                 (((UnknownPermanentAsdu) asdu).BinaryContent[0] == (byte) state.FileId) &&
                 (((UnknownPermanentAsdu) asdu).BinaryContent[1] == (byte) ((ushort) state.FileId >> 8)))
                );

            var flg = false;
            // One ten-second deadline covers the whole search, not each packet; TickCount
            // differences stay correct across its wrap-around because the int subtraction is
            // unchecked.
            var start = Environment.TickCount;
            while (!flg)
            {
                AsduBase asdu;
                // The wait passed to TryDequeue is what is left of the deadline and never
                // negative; a false return means the deadline passed while the queue was empty.
                if (!que.TryDequeue(Math.Max(0, 10*1000 - (Environment.TickCount - start)), out asdu))
                    break;
                var timer = Environment.TickCount;
                // The 10 second limit also bounds the wait for a packet, so with no incoming
                // traffic the wait ends when the limit passes.
                if (timer-start > 10*1000)
                {
                    flg = true;
                }
                // A packet that does not match is discarded, not put back. A matching packet taken
                // after the deadline is still accepted, because the filter runs before the loop
                // checks flg again.
                if (filter((PermanentAsdu) asdu))
                {
                    state.Response = (UnknownPermanentAsdu) asdu;
                    flg = true;
                }
            }
        }
        
        private void ReceiveResponse(LoadFileState state, byte rawType)
        {
            ReceiveResponse(state, rawType, rawType);
        }
        
        /// <summary>
        /// Sends raw type 122 with trailing bytes 1, 1, expects a six-byte raw type 120 reply whose
        /// last byte is 0, and stores the three-byte length from indexes 2 to 4; for example, 0x00,
        /// 0x00, 0x01 gives 65536.
        /// </summary>
        private void SelectFile(LoadFileState state)
        {
            state.ResetQuery();
            state.Query.RawType = 122;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(1);
            state.Line.pushAsdu(state.Query);
            ReceiveResponse(state, 120);
            if ((state.Response == null) || (state.Response.BinaryContent.Count != 6) ||
                (state.Response.BinaryContent[5] != 0))
            {
                throw new FileException("Операция выбора файла была неуспешной.");
            }
            state.FileLength = state.Response.BinaryContent[2] +
                               (state.Response.BinaryContent[3] << 8) +
                               (state.Response.BinaryContent[4] << 16);
            state.FileContent.Capacity = state.FileLength;
        }

        /// <summary>
        /// Per-load state: the query reused by every step, the last accepted reply, the declared
        /// length (-1 until SelectFile runs) and the bytes received.
        /// </summary>
        class LoadFileState
        {
            public readonly FileNumber FileId;

            public readonly IEC103Slave Line;

            public readonly Melrevio.IEC103.IO.AuxClasses.Progress Progress;

            public readonly RawAlterableAsdu Query;

            public UnknownPermanentAsdu Response;

            public readonly List<byte> FileContent = new List<byte>();

            public int FileLength = -1;
            

            public LoadFileState(FileNumber fileId, IEC103Slave line, Melrevio.IEC103.IO.AuxClasses.Progress progress)
            {
                FileId = fileId;
                Line = line;
                Progress = progress;
                // The address is taken from the slave here, and pushAsdu writes the same slave's
                // address over it again.
                Query = new RawAlterableAsdu()
                {
                    RawStructure = 1,
                    CauseOfTransmission = 113,
                    Address = line.Adress,
                    Fun = 0,
                    Inf = 0
                };
                Query.BinaryContent.Add((byte) fileId);
                Query.BinaryContent.Add((byte) ((ushort) fileId >> 8));
            }  

            public void ResetQuery()
            {
                for (var i = Query.BinaryContent.Count - 1; i >= 2; i--)
                    Query.BinaryContent.RemoveAt(i);
            }
        }
        
        /// <summary>
        /// Only enqueues; the matching happens later on the loader task, in ReceiveResponse.
        /// </summary>
        private void slave_GotPacket(object sender, AsduEventArgs e)
        {
            que.Enqueue(e.Asdu);
        }
    }
}
