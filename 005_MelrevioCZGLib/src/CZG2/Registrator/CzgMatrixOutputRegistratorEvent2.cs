/*
 * Registrator event for a digital output channel circuit. The constructor stores the circuit,
 * names it through GetEventName with the circuit's owning CzgConfig2, links the circuit back and
 * calls AcceptChanges. GetEventName is static, so names can be built for circuits that have no
 * event. GetPath appends the circuit's path to the owner's path.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    /// <summary> Схемное событие которое связано с каналом вывода дискретных сигналов </summary>
    [Serializable]
    internal class CzgMatrixOutputRegistratorEvent2 : CzgRegistratorEvent2
    {
        #region PROPERTIES

        public CzgDigitalOutputBlockCircuit Circuit { get; private set; }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public CzgMatrixOutputRegistratorEvent2(CzgMatrixOutputsRegistratorGroup2 owner,CzgDigitalOutputBlockCircuit circuit)
            : base(owner)
        {
            Circuit = circuit;
            Name = GetEventName(circuit,OwnerHelper.GetOwner<CzgConfig2>(circuit));
            circuit.RegistratratorEvent = this;
            AcceptChanges();
        }

        #endregion CONSTRUCTORS

        #region METHODS

        public static string GetEventName(CzgDigitalOutputBlockCircuit circuit, CzgConfig2 config = null)
        {
               // Indication circuits are named by column: owner "H", column "A" and
               // IndexInTheColumn 2 give "[H] A3: name". The config is not used for them.
               var indicationBlockCircuit = circuit as CzgIndicationBlockCircuit;
            if (indicationBlockCircuit != null)
            {

                return String.Format(CultureInfo.CurrentCulture, "[{0}] {1}{2}: {3}",
                    indicationBlockCircuit.Owner.Name,indicationBlockCircuit.ColumnName,
                    indicationBlockCircuit.IndexInTheColumn + 1,
                    indicationBlockCircuit.Name);
            }

            // Without a config, or when the circuit's block has no parent extended block, the
            // number is the local OutputIndex + 1. Otherwise the parent's name is used and
            // numbering runs on in steps of 16 per extended block. At position 1 in
            // ExtendedBlocks, OutputIndex 3 gives (1 + 1) * 16 + 3 + 1 = 36.
            var block = config?.BlockList?.GetParentExtendedBlock(circuit.Owner);

            var noExtended = block == null;

            return String.Format(CultureInfo.CurrentCulture, "[{0}] {1}: {2}",
                noExtended ? circuit.Owner.Name : block.Name,
                noExtended ? circuit.OutputIndex + 1 : (block.ExtendedBlocks.IndexOf(circuit.Owner) + 1) * 16 + circuit.OutputIndex + 1,
                circuit.Name);
          


        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Circuit.GetPath();
        } 
        #endregion METHODS
    }
}
