/*
 * Keeps the list of pending memory-write requests for one terminal and routes their results back
 * to subscribers. Add gives each MemWriterInfo a fresh id, records the subscriber with its client
 * id, and raises NewWriterHandler with the request. Handle or HandleError, called with that id,
 * notifies every subscriber and then drops a non-periodic request, raising RemoveWriterHandler.
 * Subscribers are removed per request by Remove, in bulk by ExplicitRemove, or automatically when
 * a subscribing Form closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Terminals.TerminalE3;
using System.Windows.Forms;
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib.MemoryMap
{
    public class TermMemWriter
    {
        public Terminal Terminal;

        #region events

        public event NewWriterEventHandler NewWriterHandler = null;
        public event RemoveWriterEventHandler RemoveWriterHandler = null;

        #endregion

        /// <summary>
        /// The upper bound of the id range 1..1000 that GetID cycles through.
        /// </summary>
        private static int MaxMemWriterCount = 1000;

        private readonly List<MemWriterInfo> MemWriters = new List<MemWriterInfo>();
        /// <summary>
        /// 30 seconds expressed in ticks, built as the time 00:00:30 of the first day. Add uses it
        /// as the age after which a matching earlier request is removed.
        /// </summary>
        private readonly long TimeOut = new DateTime(1, 1, 1, 0, 0, 30).Ticks;

        private int lastid = 1;

        public TermMemWriter(Terminal terminal)
        {
            Terminal = terminal;
        }

        /// <summary>
        /// Starts at lastid and moves past ids still in use. Each step is curID+1 followed by
        /// %1000+1, so if 5 is taken the next candidate is 7, and 1000 leads to 2. lastid then
        /// moves one past the chosen id: choosing 5 sets it to 6, and choosing 1000 sets it to 1.
        /// </summary>
        private int GetID()
        {
            int curID = lastid;
            bool flag = true;
            while (flag)
            {
                flag = false;
                if (MemWriters.Any(memWriterInfo => memWriterInfo.ID == curID))
                {
                    flag = true;
                    curID++;
                    curID = curID%MaxMemWriterCount + 1;
                }
            }
            lastid = curID;
            lastid = lastid%MaxMemWriterCount + 1;
            return curID;
        }

        private void OnNewWriterEventHandler(NewWriterEventArgs e)
        {
            if (NewWriterHandler != null) NewWriterHandler(this, e);
        }

        private void OnRemoveWriterEventHandler(RemoveWriterEventArgs e)
        {
            if (RemoveWriterHandler != null) RemoveWriterHandler(this, e);
        }

        private MemWriterInfo Find(int id)
        {
            return MemWriters.FirstOrDefault(memWriterInfo => memWriterInfo.ID == id);
        }

        /// <summary>
        /// A match needs the same address, count, period and data length, and the client id among
        /// the request's subscribers. Data.Equals on List&lt;byte&gt; compares references, not
        /// contents.
        /// </summary>
        private MemWriterInfo FindByParams(MemWriterInfo mrinfo, int clientid)
        {
            return MemWriters.FirstOrDefault(memWriter =>
                                             memWriter.Adress == mrinfo.Adress && memWriter.Count == mrinfo.Count &&
                                             memWriter.Period == mrinfo.Period &&
                                             memWriter.Subscribers.ContainsValue(clientid) &&
                                             memWriter.Data.Count == mrinfo.Data.Count && memWriter.Data.Equals(
                                                                                                                mrinfo.
                                                                                                                    Data));
        }

        public void Add(MemWriterInfo mrinfo, ISubscriberWrite subscriber)
        {
            Add(mrinfo, subscriber, 0);
        }

        /// <summary>
        /// An existing matching request is removed only when it is older than TimeOut; otherwise
        /// the new request is added alongside it. The caller's own MemWriterInfo object is stored,
        /// so its ID, Subscribers, Owner and Date change in place.
        /// </summary>
        public void Add(MemWriterInfo mrinfo, ISubscriberWrite subscriber, int clientid)
        {
            MemWriterInfo foundMrinfo = FindByParams(mrinfo, clientid);
            if (foundMrinfo != null)
            {
               if (DateTime.UtcNow.Ticks - foundMrinfo.Date.Ticks > TimeOut)
               {
                   Remove(foundMrinfo, subscriber, clientid);
               }
            }
            mrinfo.ID = GetID();
            mrinfo.Subscribers.Add(subscriber, clientid);
            var form = subscriber as Form;
            // The handler is attached on every Add, so a form that subscribes n times gets n
            // handlers.
            if (form != null) form.FormClosing += TermMemWriter_FormClosing;
            mrinfo.Owner = this;
            MemWriters.Add(mrinfo);
            mrinfo.Date = DateTime.UtcNow;
            OnNewWriterEventHandler(new NewWriterEventArgs(mrinfo, subscriber, clientid, Terminal));
        }

        /// <summary>
        /// Does nothing if the close was cancelled. Otherwise it drops the form from every request
        /// and removes any request left with no subscribers. The i-- keeps the index on the element
        /// that shifted into the removed slot.
        /// </summary>
        private void TermMemWriter_FormClosing(object sender, FormClosingEventArgs e)
        {
            var subscriber = sender as ISubscriberWrite;
            if (subscriber != null && !e.Cancel)
            {
                for (int i = 0; i < MemWriters.Count; i++)
                {
                    MemWriterInfo tmpWriter = MemWriters[i];
                    if (tmpWriter.Subscribers.ContainsKey(subscriber))
                        tmpWriter.Subscribers.Remove(subscriber);
                    if (tmpWriter.Subscribers.Count == 0)
                    {
                        OnRemoveWriterEventHandler(new RemoveWriterEventArgs(tmpWriter, Terminal, 0));
                        MemWriters.Remove(tmpWriter);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// The same sweep as on form close, for any subscriber. Any request that ends up with no
        /// subscribers is dropped, even one this subscriber never used.
        /// </summary>
        public void ExplicitRemove(ISubscriberWrite subscriber)
        {
            for (int i = 0; i < MemWriters.Count; i++)
            {
                MemWriterInfo tmpWriter = MemWriters[i];
                if (tmpWriter.Subscribers.ContainsKey(subscriber))
                    tmpWriter.Subscribers.Remove(subscriber);
                if (tmpWriter.Subscribers.Count == 0)
                {
                    OnRemoveWriterEventHandler(new RemoveWriterEventArgs(tmpWriter, Terminal, 0));
                    MemWriters.Remove(tmpWriter);
                    i--;
                }
            }
        }
        /// <summary>
        /// Removes the subscriber only if it is registered with this exact client id on the request
        /// that FindByParams matches. The request is removed once it has no subscribers; here the
        /// event is raised after removal from the list.
        /// </summary>
        public void Remove(MemWriterInfo mrinfo, ISubscriberWrite subscriber, int clientid)
        {
            MemWriterInfo foundMrinfo = FindByParams(mrinfo, clientid);
            if (foundMrinfo != null)
            {
                if (foundMrinfo.Subscribers.ContainsKey(subscriber) && foundMrinfo.Subscribers[subscriber] == clientid)
                    foundMrinfo.Subscribers.Remove(subscriber);
                if (foundMrinfo.Subscribers.Count == 0)
                {
                    MemWriters.Remove(foundMrinfo);
                    OnRemoveWriterEventHandler(new RemoveWriterEventArgs(foundMrinfo, Terminal, 0));
                }
            }
        }

        /// <summary>
        /// readerid is the ID that GetID assigned in Add.
        /// </summary>
        public void Handle(List<byte> data, int readerid)
        {
            var mrinfo = Find(readerid);
            if (mrinfo == null) return;

            // Loops over a copy of the keys and rechecks membership, so a subscriber callback can
            // unsubscribe itself or others without breaking the loop.
            foreach (var sub in mrinfo.Subscribers.Keys.ToArray())
            {
                if (!mrinfo.Subscribers.ContainsKey(sub)) continue;
                sub.Handle(data, mrinfo, mrinfo.Subscribers[sub]);
            }

            // Periodic requests stay registered for further results. One-shot requests are dropped
            // after their single notification.
            if (mrinfo.IsPeriodic) return;

            OnRemoveWriterEventHandler(new RemoveWriterEventArgs(mrinfo, Terminal, 0));
            mrinfo.Subscribers.Clear();
            MemWriters.Remove(mrinfo);
        }

        /// <summary>
        /// Mirrors Handle but calls each subscriber's HandleError instead.
        /// </summary>
        public void HandleError(List<byte> data, int readerid)
        {
            var mrinfo = Find(readerid);
            if (mrinfo == null) return;

            foreach (var sub in mrinfo.Subscribers.Keys.ToArray())
            {
                if (!mrinfo.Subscribers.ContainsKey(sub)) continue;
                sub.HandleError(data, mrinfo, mrinfo.Subscribers[sub]);
            }

            if (mrinfo.IsPeriodic) return;

            OnRemoveWriterEventHandler(new RemoveWriterEventArgs(mrinfo, Terminal, 0));
            mrinfo.Subscribers.Clear();
            MemWriters.Remove(mrinfo);
        }

        #region nested types

        public class NewWriterEventArgs : EventArgs
        {
            public int ClientTaskId;
            public ISubscriberWrite NewSubscriber;
            public Terminal Terminal;
            public MemWriterInfo WriterInfo;

            public NewWriterEventArgs(MemWriterInfo memWriterInfo, ISubscriberWrite subscriber, int clienttaskid,
                                      Terminal terminal)
            {
                WriterInfo = memWriterInfo;
                NewSubscriber = subscriber;
                ClientTaskId = clienttaskid;
                Terminal = terminal;
            }
        }

        /// <summary>
        /// Every call in this class passes 0 as FormID.
        /// </summary>
        public class RemoveWriterEventArgs : EventArgs
        {
            public int FormID;
            public Terminal Terminal;
            public MemWriterInfo WriterInfo;

            public RemoveWriterEventArgs(MemWriterInfo memWriterInfo, Terminal terminal, int formid)
            {
                WriterInfo = memWriterInfo;
                Terminal = terminal;
                FormID = formid;
            }
        }

        public delegate void NewWriterEventHandler(object sender, NewWriterEventArgs e);

        public delegate void RemoveWriterEventHandler(object sender, RemoveWriterEventArgs e);

        #endregion
    }
}
