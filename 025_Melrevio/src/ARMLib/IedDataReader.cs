/*
 * Links one terminal to at most one IED subscriber. Add stores the subscriber and raises
 * NewReaderHandler with the node, terminal and client id, and Remove clears it and raises
 * RemoveReaderHandler. Handle deserializes each incoming byte block into IedData through a binder
 * that admits only the IED data types, then passes it with the caller's id to the current
 * subscriber. Blocks that arrive while no subscriber is set are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;

using Melrevio.ARMLib.Terminals;
using Melrevio.Common;
using Melrevio.Switch;

namespace Melrevio.ARMLib
{
    public class IedDataReader
    {
        /// <summary>
        /// Carries the node, terminal and client id for the add and remove events. On removal, Node
        /// is null and ClientId is 0.
        /// </summary>
        public class ReaderEventArgs : EventArgs
        {
            public readonly string Node;
            public readonly BaseTerminal Terminal;
            public readonly int ClientId;  

            public ReaderEventArgs(string node, BaseTerminal terminal, int id)
            {
                Node = node;
                Terminal = terminal;
                ClientId = id;
            }
        }

        #region Fields

        private readonly BaseTerminal _terminal;


        #endregion

        #region Properties
        public event EventHandler<ReaderEventArgs> NewReaderHandler = null;
        public event EventHandler<ReaderEventArgs> RemoveReaderHandler = null;

        private IedSubscriber _subscriber;
        #endregion
        #region Constructor

        public IedDataReader(BaseTerminal terminal)
        {
            _terminal = terminal;
        }

        #endregion
        #region Methods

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

        public void Add(string node, IedSubscriber subscriber, int clientid)
        {
            // A later Add replaces the previous subscriber without raising a removal event, so
            // only the most recent subscriber receives data.
            _subscriber = subscriber;
            OnNewReaderEventHandler(new ReaderEventArgs(node, _terminal, clientid));
        }

        public void Remove()
        {
            // With the subscriber cleared, Handle ignores further data until the next Add.
            _subscriber = null;
            OnRemoveReaderEventHandler(new ReaderEventArgs(null, _terminal, 0));
        }

        public void Handle(List<byte> data, int id)
        {
            if(_subscriber == null)
                return;

            // The whole list is one serialized IedData graph, copied to an array and read through
            // a read-only stream.
            using (var ms = new MemoryStream(data.ToArray(), false))
            {
                try
                {
                    var serializer = new BinaryFormatter { Binder = new IedDataBinder() };
                    var iedData = (IedData)serializer.Deserialize(ms);
                    _subscriber.Handle(iedData, id);
                }
                catch (SerializationException se)
                {
                    _log.Info(se.Message);
                }
                catch (InvalidCastException ice)
                {
                    _log.Info(ice.Message);
                }
            }
        }

        public void HandleError(List<byte> data, int readerid)
        {
        }

        #endregion

        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Lets the IED data from the Gate bind only to IedData, IedDataItem and the List (with its
        /// array) of items.
        /// </summary>
        private sealed class IedDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                // Array types are unwrapped level by level to their element type. For example,
                // IedDataItem[] (the array behind the List) reduces to IedDataItem and is allowed,
                // and IedData[][] reduces to IedData.
                var elementType = type;
                while (elementType != null && elementType.HasElementType)
                    elementType = elementType.GetElementType();
                // List<IedDataItem> is matched on the full type because a generic type has no
                // element type. An unresolved name leaves both variables null and is rejected, as
                // is any other type such as System.String.
                if (elementType != typeof(IedData) && elementType != typeof(IedDataItem) && type != typeof(List<IedDataItem>))
                    throw new SerializationException("Type is not allowed: " + typeName);
                return type;
            }
        }
    }
}
