namespace Melrevio.CZGLib.CZG2.Versions
{
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsSaveAlgorithm_4_2_0_0 : CzgVersionsSaveAlgorithm_4_1_0_0
    {
        /// <summary>
        /// Writes VerSwReg after the 4.1 entries, matching the 4.2 loader.
        /// </summary>
        protected override void SaveVersionList(IETALWriter etalSaver, string componentName, CZGVersionsList versionList)
        {
            base.SaveVersionList(etalSaver, componentName, versionList);

            etalSaver.WriteElementParameter(componentName, "VerSwReg", 0,
                versionList[CZGVersionType.SwReg]);
        }
    }
}
