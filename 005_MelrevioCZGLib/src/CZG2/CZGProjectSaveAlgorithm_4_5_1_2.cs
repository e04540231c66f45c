using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CZG.Version;


namespace Melrevio.CZGLib.CZG2
{
  class CZGProjectSaveAlgorithm_4_5_1_2 :
    CZGProjectSaveAlgorithm_4_5_0_8
  {
    protected override void 
    SaveComponentData(IETALSectionWriter componentWriter, Melrevio.CZGLib.CZG.CZGProject czgComponent)
    {
      base.SaveComponentData(componentWriter, czgComponent);
      var documentWriter = componentWriter.DocumentWriter;
      var componentName = componentWriter.SectionName;

      documentWriter.WriteElementParameter(
        componentName,"ElectricityMeteringFileName",0, czgComponent.ElectricityMeteringFileName);
    }

  }
}
