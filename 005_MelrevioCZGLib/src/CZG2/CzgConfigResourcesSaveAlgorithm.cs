/*
 * Writes the owning configuration's language mask as a named resource parameter, cast to int.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigResourcesSaveAlgorithm : CzgComponentSaveAlgorithm<CzgConfigResources>
  {
    protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgConfigResources czgComponent)
    {
      CzgConfig2 owner = OwnerHelper.GetOwner<CzgConfig2>(czgComponent);
      if (owner != null && owner.CzgVersion != (CZGVersion)"5.0.0.0" && owner.CzgVersion != (CZGVersion)"5.0.0.1")
      {
        CzgConfig2 czgConfig = czgComponent.Owner;
        componentWriter.DocumentWriter.WriteNamedParameterToResource(CzgConfigResources.LangsMaskName, (int)czgConfig.ConfigResources.LangsMask);
      }
    }
  }
}
