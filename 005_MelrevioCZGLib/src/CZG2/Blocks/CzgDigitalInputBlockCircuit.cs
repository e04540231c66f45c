/*
 * Base for digital input circuits. It reports its own type as the signal type, and for the IEC 104
 * server it exposes its position in the owner's owner's list of real digital input circuits.
 */
using System;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    [Serializable]
    public abstract class CzgDigitalInputBlockCircuit : CzgDigitalBlockCircuit, IClientSignal
    {
        #region Overrides of CzgDigitalBlockCircuit

        public override Type SignalType
        {
            get { return typeof (CzgDigitalInputBlockCircuit); }
        }

        #endregion

        #region Implementation of IClientSignal

        int IClientSignal.Index
        {
            get { return Owner.Owner.GetRealDigitalInputCircuits.IndexOf(this); }
        }

        #endregion
    }
}
