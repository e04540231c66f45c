/*
 * Reads the document's encoding entry before running the inherited loading. "utf-8" in any letter
 * case selects a UTF8Encoding; any other text, including the empty-string fallback, selects
 * ETALFormatInfo.Encoding.
 */
namespace Melrevio.CZGLib.CZG2.Versions
{
    using System;
    using System.Text;

    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;

    internal class CzgVersionsLoadAlgorithm_4_5_0_9 : CzgVersionsLoadAlgorithm_4_3_0_0
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGVersionsList component)
        {
            if (component == null)
                throw new ArgumentNullException("czgComponent");

            string encodingString = czgLoader.ReadElementParameterAsString(componentName, "encoding", 0, string.Empty);
            component.CzgEncoding = encodingString.Equals("utf-8", StringComparison.InvariantCultureIgnoreCase) ? 
                new UTF8Encoding() : ETALFormatInfo.Encoding;

            base.LoadComponentData(czgLoader, componentName, component);
        }
    }
}
