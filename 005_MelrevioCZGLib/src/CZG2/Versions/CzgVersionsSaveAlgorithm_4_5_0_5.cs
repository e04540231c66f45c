namespace Melrevio.CZGLib.CZG2.Versions
{
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsSaveAlgorithm_4_5_0_5 : CzgVersionsSaveAlgorithm_4_3_0_0
    {
        protected override  void SaveVersionList(IETALWriter etalSaver, string componentName, CZGVersionsList versionList)
        {
            base.SaveVersionList(etalSaver, componentName, versionList);

            // Index 1 of VerLzg is the slot the 4.1 loader reads as LzgBuildNumber; here it holds
            // the LZG config revision.
            etalSaver.WriteElementParameter(componentName, "VerLzg", 1, versionList.CzgConfig.LZGConfig.Revision);
        }
    }
}
