/*
 * Models an input circuit of a block. It holds activation and deactivation flags, a work delay,
 * the cabinet digital input it is wired to and that input's active state, plus an optional cabinet
 * switch element held as a child. Changing the cabinet input notifies the block list. As a
 * registrator event, its bit index comes from the block's ReceptBlockNumber rather than its
 * address. The return delay is one shared value read from the block list.
 */
using System;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZG.Registrator;

namespace Melrevio.CZGLib.CZG.Blocks
{
    [Serializable]
    public sealed class CZGReceptCircuit : CZGBlockCircuit,
                                           ICzgBlockReceptCircuit, ICZGRegistratorEvent
    {
        public ICzgParameter<bool> DeactivateEnable_Param { get; private set; }

        public ICzgParameter<bool> Activated_Param { get; private set; }

        public ICzgParameter<bool> ValueOnDeactivate_Param { get; private set; }

        public ICzgParameter<CzgDigitalCabinetInput> DigitalCabinetInput_Param { get; private set; }

        public ICzgParameter<Melrevio.CZGLib.LZG.LzgCabinetElementState> ShakfDigitalInputActiveState_Param { get; private set; }

        public ICzgParameter<int> WorkDtValueInMs_Param { get; private set; }

        public bool DeactivateEnable
        {
            get { return GetCzgParameterValue(DeactivateEnable_Param); }
            set { SetCzgParameterValue(DeactivateEnable_Param, value); }
        }

        public bool Activated
        {
            get { return GetCzgParameterValue(Activated_Param); }
            set { SetCzgParameterValue(Activated_Param, value); }
        }

        public bool ValueOnDeactivate
        {
            get { return GetCzgParameterValue(ValueOnDeactivate_Param); }
            set { SetCzgParameterValue(ValueOnDeactivate_Param, value); }
        }

        public int WorkDtValueInMs
        {
            get { return GetCzgParameterValue(WorkDtValueInMs_Param); }
            set { SetCzgParameterValue(WorkDtValueInMs_Param, value); }
        }

        /// <summary>
        /// Not stored per circuit: the value comes from the block list. It returns 6 when the
        /// circuit is detached from a block or the block is detached from its list.
        /// </summary>
        public int ReturnDtValueInMs
        {
            get {
                var block = Block;
                if (block != null)
                {
                    var blocks = block.Owner;
                    if (blocks != null)
                    {
                        return blocks.ReceptCircuitReturnDtInMs;
                    }
                }

                return 6;
            }
        }

        public CzgDigitalCabinetInput DigitalCabinetInput
        {
            get { return GetCzgParameterValue(DigitalCabinetInput_Param); }
            set
            {
                // Setting the same value does nothing. Only a real change stores the new value and
                // calls OnDigitalCabinetInputChanged.
                if (DigitalCabinetInput_Param.Value != value)
                {
                    SetCzgParameterValue(DigitalCabinetInput_Param, value);
                    OnDigitalCabinetInputChanged();
                }
            }
        }

        /// <summary>
        /// Child entity slot: the previous element is unregistered before a new one is registered,
        /// and assigning null clears it without registering anything.
        /// </summary>
        private CzgCabinetElement _cabinetDigitalInputSwitch;
        public CzgCabinetElement CabinetDigitalInputSwitch
        {
            get { return _cabinetDigitalInputSwitch; }
            set
            {
                if (value != _cabinetDigitalInputSwitch)
                {
                    if (_cabinetDigitalInputSwitch != null)
                        UnregisterChildEntity(_cabinetDigitalInputSwitch);

                    _cabinetDigitalInputSwitch = value;

                    if (_cabinetDigitalInputSwitch != null)
                        RegisterChildEntities(_cabinetDigitalInputSwitch);
                }
            }
        }

        public Melrevio.CZGLib.LZG.LzgCabinetElementState ShakfDigitalInputActiveState
        {
            get { return GetCzgParameterValue(ShakfDigitalInputActiveState_Param); }
            set { SetCzgParameterValue(ShakfDigitalInputActiveState_Param, value); }
        }
        

        public CZGReceptCircuit(CZGBlockCircuitList owningBlockCircuitList)
            : base(owningBlockCircuitList)
        {
            // Defaults are deactivation enabled, activated, value on deactivate false and work
            // delay 15. The cabinet input and its active state take their type defaults.
            DeactivateEnable_Param = CreateCzgParameter(true);
            Activated_Param = CreateCzgParameter(true);
            ValueOnDeactivate_Param = CreateCzgParameter(false);
            DigitalCabinetInput_Param = CreateCzgParameter<CzgDigitalCabinetInput>();
            ShakfDigitalInputActiveState_Param = CreateCzgParameter<Melrevio.CZGLib.LZG.LzgCabinetElementState>();
            WorkDtValueInMs_Param = CreateCzgParameter(15);

            // m_RegistrationState is assigned inside this call, after all parameters exist.
            RegisterChildEntities(m_RegistrationState = new CZGRegistratorEventRegistrationState(this, true, true, Owner));
        }

        private void OnDigitalCabinetInputChanged()
        {
            // The block list hears of the change only when both the block and the block list are
            // present; otherwise nothing happens.
            if (Block != null && Block.Owner != null)
                Block.Owner.OnReceptCircuitCabinetInputChanged(this);
        }

        #region ICZGRegistratorEvent Members

        private readonly CZGRegistratorEventRegistrationState m_RegistrationState;
        public CZGRegistratorEventRegistrationState RegistrationState
        {
            get { return m_RegistrationState; }
        }

        public int BitIndex
        {
            // Uses ReceptBlockNumber, not Address: (ReceptBlockNumber - 1) * 32 + Index. Example:
            // number 2 and circuit 5 give 37. With ReceptBlockNumber 0, the loader's default, the
            // result is Index - 32.
            get { return ((Owner.Owner.ReceptBlockNumber - 1) << 5) + Index; }
        }

        string ICZGRegistratorEvent.Name
        {
            get { return Name; }
        }

        public CZGInterfaceList InterfacesList
        {
            // Same four-step owner walk as the output circuit: circuit list, block, block list,
            // then its owner.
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

        public bool ShowInARM
        {
            get { return true; }
        }

        public bool Registerable
        {
            get { return true; }
        }

        public bool EditingAllowed
        {
            get { return true; }
        }

        #endregion
    }
}
