/*
 * Models an output circuit of a block with three boolean settings (relay, output enabled, output
 * fix) and exposes it as a registrator event. Its event bit index is computed from the owning
 * block's address and the circuit's position. Its interface list is taken from the object four
 * owners up.
 */
using System;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Registrator;

namespace Melrevio.CZGLib.CZG.Blocks
{
    [Serializable]
    public sealed class CZGOutputBlockCircuit : CZGBlockCircuit, ICzgOutputBlockCircuit, ICZGRegistratorEvent
    {
        /// <summary>
        /// Created in the constructor and registered as a child entity. The flag arguments differ
        /// from those CZGReceptCircuit passes.
        /// </summary>
        private readonly CZGRegistratorEventRegistrationState m_RegistrationState;

        public ICzgParameter<bool> Relay_Param { get; private set; }

        public ICzgParameter<bool> OutputEnabled_Param { get; private set; }

        public ICzgParameter<bool> OutputFix_Param { get; private set; }

        public bool Relay
        {
            get { return GetCzgParameterValue(Relay_Param); }
            set { SetCzgParameterValue(Relay_Param, value); }
        }

        public bool OutputEnabled
        {
            get { return GetCzgParameterValue(OutputEnabled_Param); }
            set { SetCzgParameterValue(OutputEnabled_Param, value); }
        }

        public bool OutputFix
        {
            get { return GetCzgParameterValue(OutputFix_Param); }
            set { SetCzgParameterValue(OutputFix_Param, value); }
        }

        public CZGOutputBlockCircuit(CZGBlockCircuitList owningBlockCircuitList)
            : base(owningBlockCircuitList)
        {

            // All three flags start at the default for bool, which is false.
            Relay_Param = CreateCzgParameter<bool>();
            OutputEnabled_Param = CreateCzgParameter<bool>();
            OutputFix_Param = CreateCzgParameter<bool>();

            RegisterChildEntities(m_RegistrationState = new CZGRegistratorEventRegistrationState(this, true, false, Owner));
        }



        #region ICZGRegistratorEvent

        string ICZGRegistratorEvent.Name
        {
            get { return Name; }
        }

        CZGRegistratorEventRegistrationState ICZGRegistratorEvent.RegistrationState
        {
            get { return m_RegistrationState; }
        }

        int ICZGRegistratorEvent.BitIndex
        {
            // Each block address covers a 32-slot range: (Address - 1) shifted left by 5, plus the
            // circuit index. Example: address 3, circuit 4 gives 2 * 32 + 4 = 68.
            get { return ((Owner.Owner.Address - 1) << 5) + Index; }
        }

        public bool ShowInARM  {
            get { return true; }
        }

        public bool Registerable {
            get { return true; }
        }

        public bool EditingAllowed {
            get { return true; }
        }

        public CZGInterfaceList InterfacesList
        {
            // Walks circuit list, block, block list, then the block list's owner, whose
            // InterfaceList is returned.
            get { return Owner.Owner.Owner.Owner.InterfaceList; }
        }

        public bool Enabled
        {
            get { return true; }
        }

        public bool RegistrationAllowed
        {
            get { return true; }
        }

        #endregion
    }

}
