/*
 * Manages the ordered list of IEC 104 servers and keeps the configuration's matrix in step with
 * it. Add, Insert and Remove attach or detach handlers on each server and its signal list. Those
 * handlers forward name changes and signal additions, removals and moves to the owner's Matrix,
 * and re-raise two events for internal listeners. SubscribeComponentHandlers wires the list-level
 * add and remove triggers and the Ethernet-protocol removal, which clears the whole list.
 * AllSignals flattens every server into the ordering that FlagBoolSignal uses to compute its
 * indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    [Serializable]
    public class CzgIec104ClientServerList : CzgElementListComponent2<CzgIec104ClientServer>
    {
        private const string _sectionName = "Iec104Protocol";
        public override string ComponentName => _sectionName;
        /// <summary>
        /// Built anew on every read. Order per server: connection signal first, then each data
        /// signal followed directly by its set flags. For a server whose signals are A (flags 1 and
        /// 3 set) and B (none), the order is Conn, A, A.flag1, A.flag3, B.
        /// </summary>
        public List<IDataSetViewModel> AllSignals
        {
            get
            {
                List<IDataSetViewModel> signals = new List<IDataSetViewModel>();
                foreach (CzgIec104ClientServer item in this)
                {
                    signals.Add(item.ServerConnectionSignal);
                    foreach (ProtocolIec104SignalServer protocolIec104SignalServer in item.SignalsItems)
                    {
                        signals.Add(protocolIec104SignalServer);
                        signals.AddRange(protocolIec104SignalServer.Flags.Where(f => f .Flag));
                    }
                }
                return signals;
            }
        }
        /// <summary>
        /// Event handlers are not wired here; SubscribeComponentHandlers must be called once Owner
        /// and its EthernetProtocols are available.
        /// </summary>
        public CzgIec104ClientServerList(CzgConfig2 owner) : base(owner)
        {
        }

        /// <summary>
        /// Each handler is removed before it is added, so binding the same server twice still
        /// leaves one subscription per event.
        /// </summary>
        private void BindEvents(CzgIec104ClientServer element)
        {
            if (element == null) return;
            element.NameChanged -= ServerOnNameChanged;
            element.NameChanged += ServerOnNameChanged;
            element.SignalsItems.Iec104SignalAdded -= SignalsItemsOnIec104SignalAdded;
            element.SignalsItems.Iec104SignalAdded += SignalsItemsOnIec104SignalAdded;
            element.SignalsItems.Iec104SignalRemoved -= SignalsItemsOnIec104SignalRemoved;
            element.SignalsItems.Iec104SignalRemoved += SignalsItemsOnIec104SignalRemoved;
            element.SignalsItems.Iec104SignalMoved -= SignalsItemsOnIec104SignalMoved;
            element.SignalsItems.Iec104SignalMoved += SignalsItemsOnIec104SignalMoved;
            element.SignalsItems.Iec104SignalCzgParameterChanged -= SignalsItemsOnIec104SignalCzgParameterChanged;
            element.SignalsItems.Iec104SignalCzgParameterChanged += SignalsItemsOnIec104SignalCzgParameterChanged;
        }

        private void UnbindEvents(CzgIec104ClientServer element)
        {
            if (element == null) return;
            element.NameChanged -= ServerOnNameChanged;
            element.SignalsItems.Iec104SignalAdded -= SignalsItemsOnIec104SignalAdded;
            element.SignalsItems.Iec104SignalRemoved -= SignalsItemsOnIec104SignalRemoved;
            element.SignalsItems.Iec104SignalMoved -= SignalsItemsOnIec104SignalMoved;
            element.SignalsItems.Iec104SignalCzgParameterChanged -= SignalsItemsOnIec104SignalCzgParameterChanged;
        }

        /// <summary>
        /// Marked NonSerialized so subscribers are not written out with the list.
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler<CzgElementEventArgs<ProtocolIec104SignalServer>> SignalsItemsIec104SignalRemoved;

        private void ServerOnNameChanged(object sender, CzgElementEventArgs<CzgIec104ClientServer> e)
        {
            Owner?.Matrix.SyncIec104ServerName(e.Element);
        }

        private void SignalsItemsOnIec104SignalAdded(object sender, CzgElementEventArgs<ProtocolIec104SignalServer> e)
        {
            Owner?.Matrix.SyncIec104ClientSignalAdded(e.Element);
        }

        private void SignalsItemsOnIec104SignalRemoved(object sender, CzgElementEventArgs<ProtocolIec104SignalServer> e)
        {
            // Internal listeners are notified before the matrix drops the signal.
            SignalsItemsIec104SignalRemoved?.Invoke(sender, e);
            Owner?.Matrix.SyncIec104ClientSignalRemoved(e.Element);
        }

        private void SignalsItemsOnIec104SignalMoved(object sender, CustomCzgOwnerEventArgs<ProtocolIec104SignalServer, bool> e)
        {
            // Passes the first boolean argument of the move event, or false when the event carries
            // none.
            Owner?.Matrix.SyncIec104ClientSignalAfterMove(e.Element, e.Arguments.FirstOrDefault());
        }

        [field: NonSerialized]
        internal event EventHandler<CzgParameterEventArgs> SignalsItemsIec104SignalCzgParameterChanged;

        private void SignalsItemsOnIec104SignalCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            SignalsItemsIec104SignalCzgParameterChanged?.Invoke(sender, e);
        }

        private void OnElementAddedTrigger(object sender, CzgElementEventArgs<CzgIec104ClientServer> e)
        {
            Owner?.Matrix.SyncIec104ClientAdded(e.Element);
        }

        private void OnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgIec104ClientServer> e)
        {
            Owner?.Matrix.SyncIec104ClientRemoved(e.Element);
        }

        private void EthernetProtocolsOnEthernetProtocolRemoved(object sender, EventArgs e)
        {
            // Returns only for an Ethernet protocol whose IsIec104Client is false. A sender of
            // another type, or null, makes the comparison false, so the list is cleared in that
            // case too.
            if ((sender as CzgEthernetProtocol)?.IsIec104Client == false) return;
            Clear();
        }

        /// <summary>
        /// The copy is inserted directly after the source, so indexes of later servers shift by
        /// one.
        /// </summary>
        public CzgIec104ClientServer CopyServer(CzgIec104ClientServer fromCopy)
        {
            // Owner is set before the copy constructor's naming call needs the source's list; the
            // new server reads the source's list, not its own.
            var newServer = new CzgIec104ClientServer(fromCopy) { Owner = this };
            Insert(fromCopy.Index + 1, newServer);

            foreach (var item in fromCopy.SignalsItems)
            {
                // Each source signal is cloned against the new server, so the clones refer to the
                // copy rather than the original.
                var signal = new ProtocolIec104SignalServer(newServer, item) { Owner = this };
                newServer.SignalsItems.Add(signal);

                // Flag states are copied by position, which requires the new signal to have at
                // least as many flags as the source.
                for (var i = 0; i < item.Flags.Count; i++)
                    signal.Flags[i].Flag = item.Flags[i].Flag;
            }
            return newServer;
        }

        /// <summary>
        /// Owner is dereferenced directly, so this requires a non-null owner configuration.
        /// </summary>
        public void SubscribeComponentHandlers()
        {
            ElementAddedTrigger -= OnElementAddedTrigger;
            ElementAddedTrigger += OnElementAddedTrigger;
            ElementRemovedTrigger -= OnElementRemovedTrigger;
            ElementRemovedTrigger += OnElementRemovedTrigger;
            Owner.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
            Owner.EthernetProtocols.EthernetProtocolRemoved += EthernetProtocolsOnEthernetProtocolRemoved;
        }

        public void UnsubscribeComponentHandlers()
        {
            ElementAddedTrigger -= OnElementAddedTrigger;
            ElementRemovedTrigger -= OnElementRemovedTrigger;
            Owner.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
        }

        /// <summary>
        /// Binds after the base insert, so the server is already in the list when its handlers are
        /// attached.
        /// </summary>
        public void Insert(int index, CzgIec104ClientServer element)
        {
            base.Insert(index, element);
            BindEvents(element);
        }

        public void Add(CzgIec104ClientServer element)
        {
            base.Add(element);
            BindEvents(element);
        }

        /// <summary>
        /// Handlers are detached even when the base removal reports false.
        /// </summary>
        public bool Remove(CzgIec104ClientServer element)
        {
            var result = base.Remove(element);
            UnbindEvents(element);
            return result;
        }


    }
}
