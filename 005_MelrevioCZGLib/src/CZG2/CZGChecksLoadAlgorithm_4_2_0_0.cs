/*
 * Reads the Checks component from a file section: the boolean at parameter index 0 of the element
 * keyed "All" becomes ChecksEnabled, with true passed to the reader as the fallback.
 */
namespace Melrevio.CZGLib.CZG2
{
    using Melrevio.CZGLib.ETAL;

    internal class CZGChecksLoadAlgorithm_4_2_0_0 : CzgComponentLoadAlgorithm2<CZGChecks>
    {
        #region Methods

        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CZGChecks czgComponent)
        {
            LoadChecksEnabled(czgLoader, sectionName, "All", czgComponent);
        }

        protected virtual void LoadChecksEnabled(
            IETALReader czgLoader,
            string sectionName,
            string elementKey,
            CZGChecks czgComponent)
        {
            czgComponent.ChecksEnabled = czgLoader.Section(sectionName).Element(elementKey).ParameterAsBool(0, true);
        }

        #endregion
    }
}
