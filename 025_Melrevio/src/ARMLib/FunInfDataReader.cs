/*
 * Tracks the fun/inf variable reads requested from one terminal and fans incoming data out to
 * their subscribers. FunInfDataReader.Add merges requests with equal Fun, Inf and Period into a
 * single FunInfVariableInfo and raises NewReaderHandler only for the first of them. Remove
 * detaches a subscriber and raises RemoveReaderHandler once none remain. Handle and HandleError
 * route a data block to the reader with the given ID, and a reader with Period 0 is dropped after
 * its first block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.ARMLib.Terminals;

namespace Melrevio.ARMLib
{
    /// <summary>
    /// One requested read of a Fun/Inf pair. Period 0 makes it a one-shot read; any other value
    /// keeps it alive for repeated blocks.
    /// </summary>
    public class FunInfVariableInfo
    {
        public readonly byte Fun;
        public readonly byte Inf;
        public int Period { get; private set;}

        /// <summary>
        /// Set by FunInfDataReader.GetID when the reader is first added; Handle and HandleError
        /// find readers by this value.
        /// </summary>
        public int ID;

        public delegate void AsduRecieveEventHandler(List<byte> data);
        public event AsduRecieveEventHandler AsduRecieveHandler;

        public bool IsPeriodic
        {
            get
            {
                return Period != 0;
            }
        }

        public int SubscriberCount
        {
            get
            {
                // Counts the delegates in the event; Remove drops the reader when this reaches 0.
                return AsduRecieveHandler == null ? 0 : AsduRecieveHandler.GetInvocationList().Length;
            }
        }

        /// <summary>
        /// Client ids that subscribed. Remove detaches a subscriber only when its client id is
        /// listed here.
        /// </summary>
        public readonly List<int> TaskIDs = new List<int>();
        public FunInfVariableInfo(byte fun, byte inf, int period)
        {
            Fun = fun;
            Inf = inf;
            Period = period;
        }
        public void HandleNewData(List<byte> data)
        {
            if (AsduRecieveHandler != null)
                AsduRecieveHandler(data);            
        }
        public void Attach(AsduRecieveEventHandler delegat)
        {
            // Skips a delegate that is already in the invocation list, so one subscriber is never
            // called twice for the same block.
            if (AsduRecieveHandler == null || !AsduRecieveHandler.GetInvocationList().Contains(delegat))
                AsduRecieveHandler += delegat;
        }

        public void Detach(AsduRecieveEventHandler delegat)
        {
            if (AsduRecieveHandler.GetInvocationList().Contains(delegat))
                AsduRecieveHandler -= delegat;
        }
    }

    public class FunInfDataReader
    {
        public class ReaderEventArgs : EventArgs
        {
            public readonly FunInfVariableInfo ReaderInfo;
            public readonly BaseTerminal Terminal;

            public ReaderEventArgs(FunInfVariableInfo memReaderInfo, BaseTerminal terminal)
            {
                ReaderInfo = memReaderInfo;
                Terminal = terminal;
            }
        }

        /// <summary>
        /// Static, so ids continue across all FunInfDataReader instances, while uniqueness is
        /// checked only against this instance's readers.
        /// </summary>
        private static int lastid = 1;
        public const int MaxMemReaderCount = 10000;

        public event EventHandler<ReaderEventArgs> NewReaderHandler = null;
        public event EventHandler<ReaderEventArgs> RemoveReaderHandler = null;

        private readonly List<FunInfVariableInfo> MemReaders = new List<FunInfVariableInfo>();
        private readonly BaseTerminal Terminal;

        public FunInfDataReader(BaseTerminal terminal)
        {
            Terminal = terminal;
        }

        /// <summary>
        /// Returns an id in 1..MaxMemReaderCount not used in this list, starting from lastid. A
        /// taken candidate advances by result++ and then result % 10000 + 1, so a taken 5 moves to
        /// 7 and a taken 9999 wraps to 1. Afterwards lastid is set one past the result the same
        /// way, so returning 10000 leaves lastid at 1.
        /// </summary>
        private int GetID()
        {
            int result = lastid;
            bool isID;
            do
            {
                isID = false;
                if (MemReaders.Any(memReaderInfo => memReaderInfo.ID == result))
                {
                    isID = true; 
                    result++;
                    result = result % MaxMemReaderCount + 1;
                }
            } while (isID);
            lastid = result;
            lastid = lastid % MaxMemReaderCount + 1;
            return result;
        }

        private void OnNewReaderEventHandler(ReaderEventArgs e)
        {
            if (NewReaderHandler != null)
                NewReaderHandler(this, e);
        }

        private void OnRemoveReaderEventHandler(ReaderEventArgs e)
        {
            if (RemoveReaderHandler != null)
                RemoveReaderHandler(this, e);
        }

        private FunInfVariableInfo Find(int id)
        {
            return MemReaders.FirstOrDefault(memReaderInfo => memReaderInfo.ID == id);
        }
        
        private FunInfVariableInfo FindByParams(FunInfVariableInfo mrinfo)
        {
            return MemReaders.FirstOrDefault(memReaderInfo => memReaderInfo.Fun.Equals(mrinfo.Fun) && memReaderInfo.Inf.Equals(mrinfo.Inf) && memReaderInfo.Period == mrinfo.Period);
        }

        /// <summary>
        /// An existing reader matches when Fun, Inf and Period are all equal. The passed mrinfo is
        /// then discarded, the subscriber joins the existing reader, and no event is raised.
        /// </summary>
        public void Add(FunInfVariableInfo mrinfo, FunInfVariableInfo.AsduRecieveEventHandler subscriber, int clientid)
        {
            var reader = FindByParams(mrinfo);
            if (reader == null)
            {
                mrinfo.ID = GetID();
                mrinfo.Attach(subscriber);
                mrinfo.TaskIDs.Add(clientid);
                MemReaders.Add(mrinfo);
                // Raised only for a new reader, after its ID is assigned, so handlers see the id
                // that data will later be routed by.
                OnNewReaderEventHandler(new ReaderEventArgs(mrinfo, Terminal));
            }
            else
            {
                reader.Attach(subscriber);
                reader.TaskIDs.Add(clientid);
            }                
        }

        /// <summary>
        /// Readers are found by Fun, Inf and Period, not by ID; an unknown combination is ignored.
        /// </summary>
        public void Remove(FunInfVariableInfo mrinfo, FunInfVariableInfo.AsduRecieveEventHandler subscriber, int clientid)
        {
            var reader = FindByParams(mrinfo);
            if (reader != null)
            {
                if (reader.TaskIDs.Contains(clientid))
                    reader.Detach(subscriber);
                // This is checked even when nothing was detached, so a reader that already had no
                // subscribers is also removed here.
                if (reader.SubscriberCount == 0)
                {
                    MemReaders.Remove(reader);
                    OnRemoveReaderEventHandler(new ReaderEventArgs(reader, Terminal));
                }
            }
        }

        /// <summary>
        /// Delivers the block to every subscriber of the reader with this id; unknown ids are
        /// ignored.
        /// </summary>
        public void Handle(List<byte> data, int id)
        {
            FunInfVariableInfo memReader = Find(id);
            if (memReader != null)
            {
                memReader.HandleNewData(data);
                // A one-shot reader is finished after one block. RemoveReaderHandler is raised
                // while the reader is still listed, and then the reader is removed.
                if (!memReader.IsPeriodic)
                {
                    OnRemoveReaderEventHandler(new ReaderEventArgs(memReader, Terminal));
                    MemReaders.Remove(memReader);
                }
            }
        }

        /// <summary>
        /// Uses the same routing as Handle: error data reaches the same subscribers and also ends a
        /// one-shot reader.
        /// </summary>
        public void HandleError(List<byte> data, int readerid)
        {
            FunInfVariableInfo memReader = Find(readerid);
            if (memReader != null)
            {
                memReader.HandleNewData(data);
                if (!memReader.IsPeriodic)
                {
                    OnRemoveReaderEventHandler(new ReaderEventArgs(memReader, Terminal));
                    MemReaders.Remove(memReader);
                }
            }
        }
    }
}
