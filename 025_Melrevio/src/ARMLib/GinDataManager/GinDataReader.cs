/*
 * Keeps the active readers for one terminal, each a VariableInfo keyed by its GIN and polling
 * period, and passes incoming data to their subscribers. Add either registers a new reader, giving
 * it an ID and raising NewReaderHandler, or attaches the subscriber to an existing reader with the
 * same GIN and period. Handle and HandleError route data by ID. One-shot readers are dropped after
 * their first reply, and Remove drops a reader once its last subscriber detaches; both raise
 * RemoveReaderHandler. The readers live in a ConcurrentList, while the ID counter is static and so
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Terminals;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.GinDataManager
{
    public class GinDataReader
    {
        public delegate void NewReaderEventHandler(object sender, NewReaderEventArgs e);
        public delegate void RemoveReaderEventHandler(object sender, RemoveReaderEventArgs e);

        public event NewReaderEventHandler NewReaderHandler;
        public event RemoveReaderEventHandler RemoveReaderHandler;

        public const int MaxMemReaderCount = 10000;

        private static int lastid = 1;

        private readonly ConcurrentList<VariableInfo> MemReaders = new ConcurrentList<VariableInfo>();
        private readonly BaseTerminal Terminal;

        public GinDataReader(BaseTerminal terminal)
        {
            Terminal = terminal;
        }

        /// <summary>
        /// Starts at the shared counter and walks forward past IDs already in use, wrapping within
        /// 1..MaxMemReaderCount: a taken 9999 becomes 10000 % 10000 + 1 = 1. The counter is then
        /// left one step past the returned ID, so a result of 5 sets it to 6.
        /// </summary>
        private int GetID() {
            int result = lastid;
            bool flag = true;
            while(flag) {
                flag = false;
                if (!MemReaders.Any(memReaderInfo => memReaderInfo.ID == result))
                    continue;

                flag = true;
                result++;
                result = result % MaxMemReaderCount + 1;
            }
            lastid = result;
            lastid = lastid % MaxMemReaderCount + 1;
            return result;
        }

        private void OnNewReaderEventHandler(NewReaderEventArgs e) {
            if (NewReaderHandler != null) NewReaderHandler(this, e);
        }

        private void OnRemoveReaderEventHandler(RemoveReaderEventArgs e) {
            if (RemoveReaderHandler != null) RemoveReaderHandler(this, e);
        }

        private VariableInfo Find(int id) {
            return MemReaders.FirstOrDefault(memReaderInfo => memReaderInfo.ID == id);
        }

        private VariableInfo FindByParams(VariableInfo mrinfo) {
            return MemReaders.FirstOrDefault(memReaderInfo => memReaderInfo.Gin.Equals(mrinfo.Gin) &&
                                                              memReaderInfo.Period == mrinfo.Period);
        }

        /// <summary>
        /// The caller's mrinfo is stored only when no match exists; otherwise it is discarded and
        /// the existing reader gains the subscriber. Attach ignores a delegate that is already
        /// attached, but the client ID is appended every time.
        /// </summary>
        public void Add(VariableInfo mrinfo, VariableInfo.NewASDU subscriber, int clientid)
        {
            VariableInfo findmrinfo = FindByParams(mrinfo);

            if (findmrinfo == null)
            {
                mrinfo.ID = GetID();
                mrinfo.Attach(subscriber);
                mrinfo.TaskIDs.Add(clientid);
                MemReaders.Add(mrinfo);
                OnNewReaderEventHandler(new NewReaderEventArgs(mrinfo, Terminal));
            }
            else
            {
                findmrinfo.Attach(subscriber);
                findmrinfo.TaskIDs.Add(clientid);
            }
        }

        public void Remove(VariableInfo mrinfo, VariableInfo.NewASDU subscriber, int clientid)
        {
            VariableInfo findmrinfo = FindByParams(mrinfo);

            if (findmrinfo != null)
            {
                // Detaching requires the client ID to have been registered with this reader. The
                // reader is removed only when no subscribers remain, and the event is raised after
                // removal.
                if (findmrinfo.TaskIDs.Contains(clientid)) findmrinfo.Detach(subscriber);

                if (findmrinfo.SubscriberCount == 0)
                {
                    MemReaders.Remove(findmrinfo);
                    OnRemoveReaderEventHandler(new RemoveReaderEventArgs(findmrinfo, Terminal));
                }
            }
        }

        public void Handle(List<byte> data, int id)
        {
            VariableInfo findreaderinfo = Find(id);

            if (findreaderinfo != null)
            {
                findreaderinfo.HandleNewData(data);
                // A Period of 0 marks a one-shot read, so the reader is removed after it delivers
                // data; here the event is raised before removal.
                if (!findreaderinfo.IsPeriodic)
                {
                    OnRemoveReaderEventHandler(new RemoveReaderEventArgs(findreaderinfo, Terminal));
                    MemReaders.Remove(findreaderinfo);
                }
            }
        }

        public void HandleError(List<byte> data, int readerid)
        {
            VariableInfo findreaderinfo = Find(readerid);
            if (findreaderinfo != null)
            {
                // Error replies reach the subscribers through the same path as data.
                findreaderinfo.HandleNewData(data);
                if (!findreaderinfo.IsPeriodic)
                {
                    OnRemoveReaderEventHandler(new RemoveReaderEventArgs(findreaderinfo, Terminal));
                    MemReaders.Remove(findreaderinfo);
                }
            }
        }

        public class NewReaderEventArgs : EventArgs
        {
            public readonly VariableInfo ReaderInfo;

            public readonly BaseTerminal Terminal;

            public NewReaderEventArgs(VariableInfo memReaderInfo, BaseTerminal terminal)
            {
                ReaderInfo = memReaderInfo;
                Terminal = terminal;
            }
        }

        public class RemoveReaderEventArgs : EventArgs
        {
            public readonly VariableInfo ReaderInfo;
            public readonly BaseTerminal Terminal;

            public RemoveReaderEventArgs(VariableInfo variableInfo, BaseTerminal terminal)
            {
                ReaderInfo = variableInfo;
                Terminal = terminal;
            }
        }
    }
}
