/*
 * Adds each recept circuit's work delay, read from parameter 4 with 0x0F passed as the default.
 * When the element with key "1" is read, the owning block list's return delay is set to 6 ms. A
 * circuit whose block has no owning list raises a load exception.
 */
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Blocks
{
  internal class CZGBlockListLoadAlgorithm_4_0_3_0 : CZGBlockListLoadAlgorithm_4_0_2_0
  {
    private const int DefaultReturnDt = 0x0F;
    private const int DigitalInputReturnDt = 6;
    protected override void LoadReceptCircuit(IETALElementReader elementReader, CZGReceptCircuit receptCircuit)
    {
      base.LoadReceptCircuit(elementReader, receptCircuit);

      if (elementReader.ElementKey == "1")
      {
        var czgBlockList = receptCircuit.Block.Owner;
        if (czgBlockList == null)
          throw new CzgLoadException(Resources.CZGBlockListLoadAlgorithm_4_0_3_0_LoadReceptCircuit_Приёмная_цепь_не_связана_с_блоком_);

        czgBlockList.ReceptCircuitReturnDtInMs = DigitalInputReturnDt;
      }
      receptCircuit.WorkDtValueInMs = elementReader.ParameterAsInt(4, DefaultReturnDt);
    }
  }
}
