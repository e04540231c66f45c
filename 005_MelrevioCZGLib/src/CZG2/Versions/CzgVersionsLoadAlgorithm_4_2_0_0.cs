namespace Melrevio.CZGLib.CZG2.Versions
{
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsLoadAlgorithm_4_2_0_0 : CzgVersionsLoadAlgorithm_4_1_0_0
    {
        protected override void LoadVersionList(IETALReader czgLoader, string componentName, CZGVersionsList versionList)
        {
            base.LoadVersionList(czgLoader, componentName, versionList);

            versionList[CZGVersionType.SwReg] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerSwReg", 0, "0.0.0.0");
        }
    }
}
