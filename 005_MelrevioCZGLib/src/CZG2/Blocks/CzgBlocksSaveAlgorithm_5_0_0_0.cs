/*
 * Adds source details to virtual input circuits whose owning block's LzgName is exactly "VInput".
 * After the base registers, the impulse flag goes to register 2 and the circuit's source to
 * registers 9 onward; circuits of other blocks get nothing extra.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgBlocksSaveAlgorithm_5_0_0_0 : CzgBlocksSaveAlgorithm_4_5_0_9
    {
        protected override void SaveVirtualInputBlockCircuit(IETALWriter etalSaver, string sectionName, int circuitKey, CzgReceptBlockCircuit2 circuit)
        {
            base.SaveVirtualInputBlockCircuit(etalSaver, sectionName, circuitKey, circuit);
            
            if (circuit.Owner.LzgName == "VInput")
            {
                etalSaver.WriteElementParameter(sectionName, circuitKey, 2, circuit.Impulse);
                if (circuit.Source != null)
                {
                    etalSaver.WriteElementParameter(sectionName, circuitKey, 9, (int)circuit.Source.SourceType);
                    // index walks the registers from 10: NumberIndex at 10, NumberIndex2 at 11
                    // only when it is 0 or more, then SourceParam in the next slot. With
                    // NumberIndex2 = -1, SourceParam lands at 11; with NumberIndex2 = 3, register
                    // 11 holds 3 and SourceParam is at 12.
                    var index = 10;
                    etalSaver.WriteElementParameter(sectionName, circuitKey, index++, circuit.Source.NumberIndex);
                    if (circuit.Source.NumberIndex2 >= 0)
                        etalSaver.WriteElementParameter(sectionName, circuitKey, index++, circuit.Source.NumberIndex2);
                    etalSaver.WriteElementParameter(sectionName, circuitKey, index, circuit.SourceParam);
                }
                else
                {
                    // With no source, registers 10 to 12 are zeroed, while register 9, the source
                    // type, is not written.
                    for (int i = 10; i < 13; i++)
                        etalSaver.WriteElementParameter(sectionName, circuitKey, i, 0);
                }
            }
        }
    }
}
