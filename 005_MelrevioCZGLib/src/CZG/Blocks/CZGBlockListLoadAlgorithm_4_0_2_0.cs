/*
 * Extends the base block-list loader by reading the recept circuits from the "DigitalInputs"
 * section, after the base has loaded its additional components. Elements are matched by position:
 * circuit n of ReceptCircuits reads element key n + 1. DeactivateEnable, Activated and
 * ValueOnDeactivate come from parameters 1 to 3, with the values false, true and true passed
 * alongside.
 */
using System.Linq;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
  internal class CZGBlockListLoadAlgorithm_4_0_2_0 : CZGBlockListLoadAlgorithm
  {
    protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, CZGBlockList component)
    {
      base.LoadElementsFromAdditionalComponents(czgLoader, component);

      LoadReceptCircuits(czgLoader.Section("DigitalInputs"), component);
    }

    private void LoadReceptCircuits(IETALSectionReader componentReader, CZGBlockList blockList)
    {
      foreach (var num in Enumerable.Range(0, blockList.ReceptCircuits.Count))
      {
        var receptCircuit = blockList.ReceptCircuits[num];
        LoadReceptCircuit(componentReader.Element(num + 1), receptCircuit);
      }
    }

    protected virtual void LoadReceptCircuit(IETALElementReader elementReader, CZGReceptCircuit receptCircuit)
    {
      receptCircuit.DeactivateEnable = elementReader.ParameterAsBool(1,
        false);
      receptCircuit.Activated = elementReader.ParameterAsBool(2, true);
      receptCircuit.ValueOnDeactivate = elementReader.ParameterAsBool(3,
        true);
    }
  }
}
