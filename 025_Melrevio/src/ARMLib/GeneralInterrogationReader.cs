/*
 * Shares one general interrogation of a terminal among any number of subscribers and decodes its
 * responses. The first subscriber added raises NewReaderHandler, and removing the last raises
 * RemoveReaderHandler. Handlers of those two events therefore see one start and one stop per
 * terminal, whatever the subscriber count. HandleResponse turns a ModbusOk packet into
 * GIResponseElement entries and passes the whole list to every subscriber at once.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Melrevio.ARMLib.Terminals;
using Melrevio.Common;
using static Melrevio.Common.Types;

namespace Melrevio.ARMLib
{
    public class GIResponseElement
    {
        public byte Fun { get; set; }
        public byte Inf { get; set; }
        public bool Value { get; set; }

        public GIResponseElement(byte fun, byte inf, bool value)
        {
            Fun = fun;
            Inf = inf;
            Value = value;
        }
    }

    public class GeneralInterrogationReader : ICommandSubscriber //обобщенный опрос
    {
        public class ReaderEventArgs : EventArgs
        {
            public readonly BaseTerminal Terminal;

            public ReaderEventArgs(BaseTerminal terminal)
            {
                Terminal = terminal;
            }
        }

        public delegate void GIResponseEventHandler(List<GIResponseElement> elements);

        public const int MaxMemReaderCount = 10000;

        public event EventHandler<ReaderEventArgs> NewReaderHandler = null;
        public event EventHandler<ReaderEventArgs> RemoveReaderHandler = null;
        public event GIResponseEventHandler GIResponseHandler;

        private readonly BaseTerminal Terminal;

        public GeneralInterrogationReader(BaseTerminal terminal)
        {
            Terminal = terminal;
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

        private void OnGIResponseEventHandler(List<GIResponseElement> elements)
        {
            if (GIResponseHandler != null)
                GIResponseHandler(elements);
        }

        //наблюдатель
        public void Add(GIResponseEventHandler subscriber)
        {
            // Adding to an empty event is the only path that raises NewReaderHandler. A delegate
            // that is already subscribed is not added again.
            if (GIResponseHandler == null || GIResponseHandler.GetInvocationList().Count() == 0)
            {
                GIResponseHandler += subscriber;
                OnNewReaderEventHandler(new ReaderEventArgs(Terminal));
            }                
            else if(!GIResponseHandler.GetInvocationList().Contains(subscriber))
                GIResponseHandler += subscriber;
        }

        public void Remove(GIResponseEventHandler subscriber)
        {
            if (GIResponseHandler != null && GIResponseHandler.GetInvocationList().Contains(subscriber))
            {
                GIResponseHandler -= subscriber;
                // -= leaves the event null when the last delegate leaves, and that case raises
                // RemoveReaderHandler. Removing an unknown subscriber does nothing.
                if(GIResponseHandler == null || GIResponseHandler.GetInvocationList().Count() == 0)
                    OnRemoveReaderEventHandler(new ReaderEventArgs(Terminal));
            }
        }

        public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
        {
            if (task == null)
                throw new ArgumentNullException("task can not be null");

            switch (packet.Message)
            {
                case Messages.ModbusOk:
                    {
                        int i = 0;
                        var list = new List<GIResponseElement>();
                        // The payload is a flat run of 3-byte entries: fun, inf, value, where any
                        // nonzero value byte means true. For example, 1,2,0,1,3,5 gives
                        // (1,2,false) and (1,3,true). The loop expects a length that is a multiple
                        // of 3.
                        while (i < packet.Data.Count)
                        {
                            byte fun = packet.Data[i];
                            byte inf = packet.Data[i + 1];
                            bool value = Convert.ToBoolean(packet.Data[i + 2]);
                            list.Add(new GIResponseElement(fun, inf, value));
                            i += 3;
                        }
                        OnGIResponseEventHandler(list);
                        break;
                    }
                // Error responses, like any other message code, produce no callback to
                // subscribers.
                case Messages.ModbusError:
                    {
                        break;
                    }
            }
        }
    }
}
