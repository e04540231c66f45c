namespace Melrevio.CZGLib.CZG2.Versions
{
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsSaveAlgorithm_4_3_0_0 : CzgVersionsSaveAlgorithm_4_2_0_0
    {
        /// <summary>
        /// Writes VerCore after the 4.2 entries so the 4.3 loader finds it.
        /// </summary>
        protected override void SaveVersionList(IETALWriter etalSaver, string componentName, CZGVersionsList versionList)
        {
            base.SaveVersionList(etalSaver, componentName, versionList);

            etalSaver.WriteElementParameter(componentName, "VerCore", 0,
                versionList[CZGVersionType.VerCore]);
        }
    }
}
