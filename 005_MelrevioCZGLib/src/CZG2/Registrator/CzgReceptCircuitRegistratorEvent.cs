/*
 * Registrator event for a reception circuit of a block. The constructor rejects a null circuit,
 * links the circuit back, names it and calls AcceptChanges. GetEventName is static and returns an
 * empty string for null. GetPath appends the circuit's path to the owner's path.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    [Serializable]
    public class CzgReceptCircuitRegistratorEvent : CzgRegistratorEvent2
    {
        #region PROPERTIES

        public CzgReceptBlockCircuit2 ReceptCircuit { get; private set; }

        #endregion PROPERTIES


        #region CONSTRUCTORS

        public CzgReceptCircuitRegistratorEvent(CzgReceptCircutsRegistratorGroup2 owner,
            CzgReceptBlockCircuit2 receptCircuit)
            : base(owner)
        {
            ReceptCircuit = receptCircuit ?? throw new ArgumentNullException("receptCircuit");
            receptCircuit.RegistratratorEvent = this;
            Name = GetEventName(receptCircuit);
            AcceptChanges();
        }

        #endregion CONSTRUCTORS

        #region METHODS

        public static string GetEventName(CzgReceptBlockCircuit2 receptCircuit)
        {
            if (receptCircuit == null)
                return String.Empty;

            // A missing config, block list or parent extended block leaves block null, and then
            // the circuit's own block name is used.
            var block = OwnerHelper.GetOwner<CzgConfig2>(receptCircuit)?.BlockList?.GetParentExtendedBlock(receptCircuit.Owner);

            // Continued numbering applies only when the parent is a CzgDigitalBlock. At position 0
            // in ExtendedBlocks, InputIndex 5 gives (0 + 1) * 16 + 5 + 1 = 22. A parent of any
            // other type still lends its name but keeps InputIndex + 1.
            return String.Format(CultureInfo.CurrentCulture, "[{0}] {1}: {2}",
                block?.Name ?? receptCircuit.Owner.Name,
                block is CzgDigitalBlock ? (block.ExtendedBlocks.IndexOf(receptCircuit.Owner) + 1) * 16 + receptCircuit.InputIndex + 1 : receptCircuit.InputIndex + 1,
                receptCircuit.Name);


        }

       
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + ReceptCircuit.GetPath();
        }

        #endregion METHODS
    }
}
