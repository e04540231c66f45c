using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм сохранения блоков в czg версии 4.3.0.1.
    /// </summary>
    internal class CzgBlocksSaveAlgorithm_4_3_0_1 : CzgBlocksSaveAlgorithm_4_3_0_0
    {
        #region Overrides of CzgBlocksSaveAlgorithm_4_3_0_0

        protected override void SaveReceptBlockCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveReceptBlockCircuit(elementWriter, receptCircuit);
            // Inversion slots match the load side: 6 for recept circuits, 19 in in/out blocks, 3
            // for virtual inputs.
            elementWriter.WriteParameter(6, receptCircuit.Inverse);
        }

        protected override void SaveInOutBlockReceptCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveInOutBlockReceptCircuit(elementWriter, receptCircuit);
            elementWriter.WriteParameter(19, receptCircuit.Inverse);

        }

        protected override void SaveVirtualInputBlockCircuit(IETALWriter etalSaver, string sectionName, int circuitKey, CzgReceptBlockCircuit2 circuit)
        {
            base.SaveVirtualInputBlockCircuit(etalSaver, sectionName, circuitKey, circuit);
            etalSaver.WriteElementParameter(sectionName, circuitKey, 3, circuit.Inverse);
        }

        #endregion
    }
}
