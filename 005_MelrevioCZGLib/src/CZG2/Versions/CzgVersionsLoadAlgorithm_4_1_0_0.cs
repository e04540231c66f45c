namespace Melrevio.CZGLib.CZG2.Versions
{
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsLoadAlgorithm_4_1_0_0 : CZGVersionsLoadAlgorithm
    {
        protected override void LoadVersionList(IETALReader czgLoader, string componentName, CZGVersionsList versionList)
        {
            versionList[CZGVersionType.CZG] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "Ver", 0, "0.0.0.0");
            versionList[CZGVersionType.LZG] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerLzg", 0, "0.0.0.0");
            versionList.LzgBuildNumber = czgLoader.ReadElementParameterAsInt(componentName, "VerLzg", 1, 0);
            versionList[CZGVersionType.Oscill] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerOscill", 0, "0.0.0.0");
            versionList[CZGVersionType.Reg] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerReg", 0, "0.0.0.0");
            versionList[CZGVersionType.DSP] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerDSP", 0, "0.0.0.0");
            versionList[CZGVersionType.ADV] = (CZGVersion)czgLoader.ReadElementParameterAsString(componentName, "VerADV", 0, "0.0.0.0");
        }
    }
}
