/*
 * Holds a block's external references and re-raises their events to listeners on the list. Add
 * subscribes the list to each reference's receiver-path-added, receiver-path-removed and
 * parameter-changed events and forwards them with the reference as sender. Remove raises
 * ExternalReferenceRemovedHandler with the list itself as sender.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    /// Список входных SV-откликов блока.
    public class CzgExternalReferenceList : CzgChildObjectList<CzgExternalReference>
    {
        
        public CzgExternalReferenceList(CZGObject owner)
            : base(owner)
        {
        }

        public void Remove(CzgExternalReference externalReference)
        {
            base.Remove(externalReference);
            // The removed event is raised only after base.Remove has run, so handlers already see
            // the updated list.
            OnExternalReferenceRemoved(externalReference);
        }

        /// <summary>
        /// Because of `new`, this method hides the base Add, so a call made through a base-class
        /// reference adds the item without the event subscriptions.
        /// </summary>
        public new void Add(CzgExternalReference externalReference)
        {
            base.Add(externalReference);
            externalReference.ReceiverPathRemovedHandler += OnReceiverPathRemovedHandler;
            externalReference.ReceiverPathAddedHandler += OnReceiverPathAddedHandler;
            externalReference.CzgParameterChanged += OnExternalReferenceParameterChanged;
        }

        public event EventHandler<CustomEventArgs<string>> ReceiverPathAddedHandler;
        private void OnReceiverPathAddedHandler(object sender, CustomEventArgs<string> e)
        {
            // Copying the delegate into a local means a handler unsubscribing between the null
            // check and the call cannot cause a null invocation.
            EventHandler<CustomEventArgs<string>> handler = ReceiverPathAddedHandler;
            if (handler==null) return;
            handler(sender, e);
        }

        public event EventHandler<CustomEventArgs<string>> ReceiverPathRemovedHandler;
        private void OnReceiverPathRemovedHandler(object sender, CustomEventArgs<string> e)
        {
            EventHandler<CustomEventArgs<string>> handler = ReceiverPathRemovedHandler;
            if (handler == null) return;
            handler(sender, e);
        }

        public event EventHandler<CzgObjectEventArgs<CzgExternalReference>> ExternalReferenceRemovedHandler; 
        private void OnExternalReferenceRemoved(CzgExternalReference externalReference)
        {
            EventHandler<CzgObjectEventArgs<CzgExternalReference>> handler = ExternalReferenceRemovedHandler;
            if (handler == null) return;
            // Unlike the forwarded events, this one uses the list as sender and passes the removed
            // reference in the event arguments.
            handler(this, new CzgObjectEventArgs<CzgExternalReference>(externalReference));
        }

        public event EventHandler<CzgParameterEventArgs> ExternalReferenceParameterChanged;
        private void OnExternalReferenceParameterChanged(object sender, CzgParameterEventArgs e)
        {
            EventHandler<CzgParameterEventArgs> handler = ExternalReferenceParameterChanged;
            if (handler == null) return;
            handler(sender, e);
        }

    }
}
