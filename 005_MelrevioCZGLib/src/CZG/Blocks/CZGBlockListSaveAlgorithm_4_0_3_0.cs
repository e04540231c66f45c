/*
 * Appends each recept circuit's work and return delays as parameters 4 and 5, after the parameters
 * the base save writes. A circuit's element then holds six values in slots 0 to 5.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
  internal class CZGBlockListSaveAlgorithm_4_0_3_0 : CZGBlockListSaveAlgorithm_4_0_2_0
  {
    protected override void SaveReceptCircuit(IETALWriter etalSaver, string receptCircuitComponentName, int receptCircuitKey, CZGReceptCircuit receptCircuit)
    {
      base.SaveReceptCircuit(etalSaver, receptCircuitComponentName, receptCircuitKey, receptCircuit);

      etalSaver.WriteElementParameter(receptCircuitComponentName, receptCircuitKey, 4, receptCircuit.WorkDtValueInMs);
      etalSaver.WriteElementParameter(receptCircuitComponentName, receptCircuitKey, 5, receptCircuit.ReturnDtValueInMs);
    }
  }
}
