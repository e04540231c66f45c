using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм сохранения блоков в czg версии 4.4.0.0.
    /// </summary>
    internal class CzgBlocksSaveAlgorithm_4_4_0_0 : CzgBlocksSaveAlgorithm_4_3_0_1
    {
        #region Overrides of CzgBlocksSaveAlgorithm_4_3_0_1

        protected override void SaveDigitalOutputsBlockCircuit(IETALElementWriter elementWriter, CzgRelayBlockCircuit relayCircuit)
        {
            base.SaveDigitalOutputsBlockCircuit(elementWriter, relayCircuit);
            // Before Belonging is written, "r" goes into each slot of the UpTo range from 9 to 17.
            // Belonging is stored as the enum's integer value.
            9.UpTo(17).Each(num => elementWriter.WriteParameter(num, "r"));
            elementWriter.WriteParameter(18, (int)relayCircuit.Belonging);
        }

        protected override void SaveVirtualBlockCircuit(IETALWriter etalSaver, string sectionName, CzgVirtualBlockCircuit circuit, int circuitKey)
        {

            base.SaveVirtualBlockCircuit(etalSaver, sectionName, circuit, circuitKey);
            9.UpTo(17).Each(num => etalSaver.WriteElementParameter(sectionName, circuitKey, num, "r"));
            etalSaver.WriteElementParameter(sectionName, circuitKey, 18, (int) circuit.Belonging);
        }

        protected override void SaveInOutBlockRelayCircuit(IETALElementWriter elementWriter, CzgRelayBlockCircuit relayCircuit)
        {
            base.SaveInOutBlockRelayCircuit(elementWriter, relayCircuit);
            elementWriter.WriteParameter(18, (int)relayCircuit.Belonging);
        }

        protected override void SaveInOutBlockReceptCircuit(IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveInOutBlockReceptCircuit(elementWriter, receptCircuit);
            // Receptive in/out circuits always write 0 at slot 18, next to the inverse flag the
            // base writes at 19.
            elementWriter.WriteParameter(18, 0);
        }

        #endregion
    }
}
