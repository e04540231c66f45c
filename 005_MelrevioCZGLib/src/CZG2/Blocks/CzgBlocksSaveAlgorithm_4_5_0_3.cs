/*
 * Extends the previous revision by writing each receptor circuit's Id directly after the inversion
 * register the parent adds. Receptor and virtual input circuits get it at register 17, after 16,
 * and in/out block receptor circuits get it at register 21, after 20. Each override calls base
 * first, so the Id follows all inherited registers.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgBlocksSaveAlgorithm_4_5_0_3 : CzgBlocksSaveAlgorithm_4_5_0_2
    {
        protected override void SaveInOutBlockReceptCircuit(Melrevio.CZGLib.ETAL.IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveInOutBlockReceptCircuit(elementWriter, receptCircuit);

            elementWriter.WriteParameter(21, receptCircuit.Id);
        }


        protected override void SaveReceptBlockCircuit(Melrevio.CZGLib.ETAL.IETALElementWriter elementWriter, CzgReceptBlockCircuit2 receptCircuit)
        {
            base.SaveReceptBlockCircuit(elementWriter, receptCircuit);

            elementWriter.WriteParameter(17, receptCircuit.Id);
        }

        protected override void SaveVirtualInputBlockCircuit(Melrevio.CZGLib.ETAL.IETALWriter etalSaver, string sectionName, int circuitKey, CzgReceptBlockCircuit2 circuit)
        {
            base.SaveVirtualInputBlockCircuit(etalSaver, sectionName, circuitKey, circuit);

            etalSaver.WriteElementParameter(sectionName, circuitKey, 17, circuit.Id);
        }
    }
}
