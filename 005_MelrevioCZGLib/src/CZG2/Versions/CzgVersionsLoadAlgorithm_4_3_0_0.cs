namespace Melrevio.CZGLib.CZG2.Versions
{
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsLoadAlgorithm_4_3_0_0 : CzgVersionsLoadAlgorithm_4_2_0_0
    {
        protected override void LoadVersionList(IETALReader czgLoader, string componentName, CZGVersionsList versionList)
        {
            base.LoadVersionList(czgLoader, componentName, versionList);

            versionList[CZGVersionType.VerCore] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerCore", 0, "0.0.0.0");
        }
    }
}
