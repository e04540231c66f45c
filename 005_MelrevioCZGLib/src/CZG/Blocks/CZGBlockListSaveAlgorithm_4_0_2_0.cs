/*
 * After the base save, writes each recept circuit of the block list as one element of the
 * "DigitalInputs" section, keyed by its 1-based position. Parameter 0 holds the name, and
 * parameters 1 to 3 hold DeactivateEnable, Activated and ValueOnDeactivate. These are the same
 * slots the matching loader reads, so reordering them would misread files written earlier.
 */
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
  internal class CZGBlockListSaveAlgorithm_4_0_2_0 : CZGBlockListSaveAlgorithm
  {
    private const string ReceptCircuitComponentName = "DigitalInputs";

    public override void Save(IETALWriter etalSaver, ICzgComponent component)
    {
      base.Save(etalSaver, component);

      var czgBlockList = (CZGBlockList)component;
      SaveReceptCircuits(etalSaver, ReceptCircuitComponentName, czgBlockList);
    }

    #region ReceptCircuit
    private void SaveReceptCircuits(IETALWriter etalSaver, string receptCircuitComponentName, CZGBlockList blockList)
    {
      // Left alignment is applied to the name column, parameter 0, before any element is written.
      etalSaver.SetElementParameterAlignment(
        receptCircuitComponentName,
        0,
        ETALParameterAlignment.Left
        );

      for (var receptCircuitIndex = 0; receptCircuitIndex < blockList.ReceptCircuits.Count; receptCircuitIndex++)
      {
        var receptCircuit = blockList.ReceptCircuits[receptCircuitIndex];
        // Position 0 becomes key 1, mirroring the loader's num + 1.
        var etalElementIndex = receptCircuitIndex + 1;
        SaveReceptCircuit(etalSaver, receptCircuitComponentName, etalElementIndex, receptCircuit);
      }
    }

    protected virtual void SaveReceptCircuit(IETALWriter etalSaver, string receptCircuitComponentName, int receptCircuitKey, CZGReceptCircuit receptCircuit)
    {
      etalSaver.WriteElementParameter(receptCircuitComponentName, receptCircuitKey, 0, receptCircuit.Name);
      etalSaver.WriteElementParameter(receptCircuitComponentName, receptCircuitKey, 1, receptCircuit.DeactivateEnable);
      etalSaver.WriteElementParameter(receptCircuitComponentName, receptCircuitKey, 2, receptCircuit.Activated);
      etalSaver.WriteElementParameter(receptCircuitComponentName, receptCircuitKey, 3, receptCircuit.ValueOnDeactivate);
    }
    #endregion
  }
}
