/*
 * Keeps the IEC 103 slaves of a configuration and keeps dependent data in step with them. Adding
 * or removing a slave, or adding, removing or moving a variable of a subscribed slave, resyncs the
 * configuration matrix. Add and Remove also rewrite the enabled-slaves flag parameter of the IEC
 * 103 master serial protocol. Removing a serial protocol can clear the whole list. Handlers are
 * attached through SubscribeComponentHandlers and SubscribeElementHandlers, and Add subscribes
 * each new slave itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Helpers;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec103Master
{
    [Serializable]
    public class CzgIec103SlaveList : CzgElementListComponent2<CzgIec103Slave>
    {
        public const string SectionName = "Iec103Slave";
        public override string ComponentName => SectionName;

        public CzgIec103SlaveList(CzgConfig2 owner) : base(owner) { }

        /// <summary>
        /// Flattens the variables of every slave in list order, so one slave's rows follow those of
        /// all slaves before it.
        /// </summary>
        public IEnumerable<CzgVariableTableItem> AllVariables
        {
            get { return this.SelectMany(s => s.Variables); }
        }

        private void OnElementAddedOrRemovedTrigger(object sender, CzgElementEventArgs<CzgIec103Slave> e)
        {
            SyncImoses(e.Element);
        }

        private void VariablesSync(object sender, CzgObjectEventArgs<CzgVariableTableItem> e)
        {
            SyncImoses(e.Element);
        }

        /// <summary>
        /// Walks up to the owning CzgConfig2; if there is none, or it has no Matrix, nothing
        /// happens.
        /// </summary>
        private void SyncImoses(ICZGOwner item) => item.GetOwner<CzgConfig2>()?.Matrix?.SyncIec103PrimaryImoses();

        private void SerialProtocolsOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgSerialProtocol> e)
        {
            // The test is on the sender, not on e.Element. The list is kept only when the sender
            // is a serial protocol whose program protocol reports IsIec103Master as false. For any
            // sender that is not a CzgSerialProtocol, the null-conditional result compared with
            // false is false, so the list is cleared.
            if ((sender as CzgSerialProtocol)?.LzgProgramProtocol.IsIec103Master == false)
                return;

            Clear();
        }

        private void SyncIec103ProtocolAdditionalParameters()
        {
            if (Owner.CzgVersion < "4.5.0.3")
                return;

            ulong slaveEnabledMask = 0;

            // Sets one bit per slave position, bit x-1 for slave x, because subtraction binds
            // tighter than the shift. With three slaves the mask is 0b111 = 7.
            1.UpTo(Count).ToList()
                .ForEach(x => slaveEnabledMask += 1UL << x - 1);

            // Only the first serial protocol carrying the SerialProtocols_Iec103Master_0 parameter
            // is updated. Its value becomes the flag-set text for the mask, or an empty string
            // when the limit is not an LzgLimitFlagsSet.
            Owner.SerialProtocols
                .FirstOrDefault(x => x.AdditionalParameters.Any(i => i.Limit.Name == "SerialProtocols_Iec103Master_0"))
                .Maybe(x => x.AdditionalParameters.FirstOrDefault(i => i.Limit.Name == "SerialProtocols_Iec103Master_0"))
                .IfNotNull(x => x.Value = (x.Limit as LZG2.LzgLimitFlagsSet)?.GetStringValueByMask(slaveEnabledMask) ??
                                   string.Empty);
        }

        public void Add(CzgIec103Slave element)
        {
            // The base add comes first, so Count already includes the new slave when the mask is
            // rebuilt.
            base.Add(element);
            SyncIec103ProtocolAdditionalParameters();
            SubscribeElementHandlers(element);
        }

        /// <summary>
        /// The mask is rebuilt on removal too, from the count left after removal.
        /// </summary>
        public bool Remove(CzgIec103Slave element)
        {
            var res = base.Remove(element);
            // Runs even when base.Remove returned false, and unsubscription follows it.
            SyncIec103ProtocolAdditionalParameters();
            UnSubscribeElementHandlers(element);
            return res;
        }

        public void SubscribeElementHandlers(CzgIec103Slave element)
        {
            if (element == null)
                return;

            // Removing before adding keeps repeated calls from attaching the same handler twice.
            // All three variable events lead to the same matrix sync.
            element.Variables.VariableItemAdded -= VariablesSync;
            element.Variables.VariableItemAdded += VariablesSync;

            element.Variables.VariableItemRemoved -= VariablesSync;
            element.Variables.VariableItemRemoved += VariablesSync;

            element.Variables.VariableItemMoved -= VariablesSync;
            element.Variables.VariableItemMoved += VariablesSync;
        }

        public void UnSubscribeElementHandlers(CzgIec103Slave element)
        {
            if (element == null)
                return;

            element.Variables.VariableItemAdded -= VariablesSync;
            element.Variables.VariableItemRemoved -= VariablesSync;
            element.Variables.VariableItemMoved -= VariablesSync;
        }

        public void SubscribeComponentHandlers()
        {
            // Uses the same remove-then-add pattern. This also hooks removal from
            // Owner.SerialProtocols, so Owner must be set before the call.
            ElementAddedTrigger -= OnElementAddedOrRemovedTrigger;
            ElementAddedTrigger += OnElementAddedOrRemovedTrigger;

            ElementRemovedTrigger -= OnElementAddedOrRemovedTrigger;
            ElementRemovedTrigger += OnElementAddedOrRemovedTrigger;

            Owner.SerialProtocols.ElementRemovedTrigger -= SerialProtocolsOnElementRemovedTrigger;
            Owner.SerialProtocols.ElementRemovedTrigger += SerialProtocolsOnElementRemovedTrigger;
        }

        public void UnSubscribeComponentHandlers()
        {
            ElementAddedTrigger -= OnElementAddedOrRemovedTrigger;
            ElementRemovedTrigger -= OnElementAddedOrRemovedTrigger;
            Owner.SerialProtocols.ElementRemovedTrigger -= SerialProtocolsOnElementRemovedTrigger;
        }
    }
}
