using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;


namespace Melrevio.CZGLib.CZG2
{
  class CZGProjectLoadAlgorithm_4_5_1_2:
    CZGProjectLoadAlgorithm_4_5_0_8
  {
    protected override void 
    LoadComponentData(IETALReader czgLoader, string componentName, Melrevio.CZGLib.CZG.CZGProject component)
    {
      base.LoadComponentData(czgLoader, componentName, component);
        // Slot 0 of this key is read, and string.Empty is passed as the fallback value.
        component.ElectricityMeteringFileName = czgLoader.ReadElementParameterAsString(componentName, "ElectricityMeteringFileName", 0, string.Empty);
    }
  }
}
