/*
 * Adds the Inverse flag to three circuit kinds, always after the inherited load; the flag sits at
 * a different parameter position in each element layout.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_3_0_1 : CzgBlocksLoadAlgorithm_4_3_0_0
    {
        protected override void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadReceptBlockCircuit(elementReader, circuit);
            // Recept block circuits keep the flag at parameter 6.
            circuit.Inverse = elementReader.ParameterAsBool(6);
        }

        protected override void LoadInputOutputBlockCircuit(IETALElementReader elementReader, CzgDigitalBlockCircuit circuit)
        {
            base.LoadInputOutputBlockCircuit(elementReader, circuit);
            CzgReceptBlockCircuit2 receptCircuit = circuit as CzgReceptBlockCircuit2;
            if (receptCircuit != null)
            {
                // In input/output blocks only recept circuits carry the flag, at parameter 19;
                // other digital circuits stay as the base loaded them.
                receptCircuit.Inverse = elementReader.Parameter(19).AsBool();
            }
        }

        protected override void LoadVirtualInputBlockCircuit(IETALElementReader elementReader, CzgVirtualInputsBlock block, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadVirtualInputBlockCircuit(elementReader, block, circuit);
            // Virtual input circuits keep the flag at parameter 3.
            circuit.Inverse = elementReader.ParameterAsBool(3);
        }
    }
}
