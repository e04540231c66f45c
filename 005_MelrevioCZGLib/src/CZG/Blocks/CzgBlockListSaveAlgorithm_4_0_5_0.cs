using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Blocks
{
  internal class CzgBlockListSaveAlgorithm_4_0_5_0 : CZGBlockListSaveAlgorithm_4_0_3_0
  {
    protected override void SaveDigitalBlockCircuits(IETALWriter etalSaver, string componentName, CZGBlock block)
    {
      // Blocks with recept circuits get their own component part. Its name column, parameter 2, is
      // left-aligned before the base writes the circuits.
      if (block.ContainsCircuitsOfType(Block8Type.Recept))
      {
        etalSaver.NewComponentPart(componentName, "ReceptCircuits");
        etalSaver.SetElementParameterAlignment(componentName, 2,
          ETALParameterAlignment.Left);
      }
      base.SaveDigitalBlockCircuits(etalSaver, componentName, block);
    }

    protected override void SaveDigitalBlockCircuit(IETALWriter saver, string componentName, int circuitKey, CZGBlockCircuit circuit)
    {
      base.SaveDigitalBlockCircuit(saver, componentName, circuitKey, circuit);
      if (circuit.CircuitType == Block8Type.Recept)
      {
        var receptCircuit = (CZGReceptCircuit)circuit;
        // A circuit with no block, or one not listed in its block's ReceptCircuits, gets no link
        // parameters at all.
        if ((receptCircuit.Block != null) && receptCircuit.Block.ReceptCircuits.Contains(receptCircuit))
        {
          //Шкафной элемент
          saver.WriteElementParameter(componentName, circuitKey, 1,
            receptCircuit.CabinetDigitalInputSwitch != null
              ? receptCircuit.CabinetDigitalInputSwitch.LzgCabinetElement.Index + 1
              : 0);
          saver.WriteElementParameter(componentName, circuitKey, 2,
            receptCircuit.CabinetDigitalInputSwitch != null
              ? receptCircuit.CabinetDigitalInputSwitch.Name
              : string.Empty);
          saver.WriteElementParameter(componentName, circuitKey, 3,
            receptCircuit.ShakfDigitalInputActiveState != null
              ? receptCircuit.ShakfDigitalInputActiveState.Index + 1
              : 0);

          //Цифровой вход шкафа
          saver.WriteElementParameter(componentName, circuitKey, 4,
            receptCircuit.DigitalCabinetInput != null
              ? receptCircuit.DigitalCabinetInput.Index + 1
              : 0);
        }
      }
    }
  }
}
