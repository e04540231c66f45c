using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigResourcesLoadAlgorithm : CzgComponentLoadAlgorithm2<CzgConfigResources>
  {
    protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgConfigResources component)
    {
      CzgConfig2 owner = OwnerHelper.GetOwner<CzgConfig2>(component);
      // For those two versions, or when no owner is found, nothing is read, so LangsMask keeps the
      // value it already had, such as the Ru|En default.
      if (owner != null && owner.CzgVersion != (CZGVersion)"5.0.0.0" && owner.CzgVersion != (CZGVersion)"5.0.0.1")
        owner.ConfigResources.LangsMask = (CzgLangsMask)czgLoader.ReadNamedParameterFromResource(CzgConfigResources.LangsMaskName, 3);
    }
  }
}
