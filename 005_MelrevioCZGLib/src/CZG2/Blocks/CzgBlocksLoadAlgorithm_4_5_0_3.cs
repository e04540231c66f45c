/*
 * Reads the circuit Id for recept circuits in three layouts, after the inherited load: parameter
 * 21 in input/output blocks, and parameter 17 in recept and virtual input blocks.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_5_0_3 : CzgBlocksLoadAlgorithm_4_5_0_2
    {
        protected override void LoadInputOutputBlockCircuit(IETALElementReader elementReader, CzgDigitalBlockCircuit circuit)
        {
            base.LoadInputOutputBlockCircuit(elementReader, circuit);
            CzgReceptBlockCircuit2 receptCircuit = circuit as CzgReceptBlockCircuit2;
            if (receptCircuit != null)
            {
                // Non-recept circuits of an input/output block get no Id.
                receptCircuit.Id = elementReader.Parameter(21).AsInt();
            }
        }
        protected override void LoadReceptBlockCircuit(IETALElementReader elementReader, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadReceptBlockCircuit(elementReader, circuit);
            circuit.Id = elementReader.ParameterAsInt(17);
        }

        protected override void LoadVirtualInputBlockCircuit(IETALElementReader elementReader, CzgVirtualInputsBlock block, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadVirtualInputBlockCircuit(elementReader, block, circuit);
            circuit.Id = elementReader.ParameterAsInt(17);
        }
    }
}
