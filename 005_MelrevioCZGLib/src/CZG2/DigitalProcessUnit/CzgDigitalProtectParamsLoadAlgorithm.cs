/*
 * Reads the HF protect component's protection type, line delay and manipulation type from
 * positions 0, 1 and 2 of element "0", with defaults 0, 18 and 0; the protect params save writes
 * these same positions.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalProtectParamsLoadAlgorithm : CzgComponentLoadAlgorithm2<UpaskHfProtect>
	{
		const string elementKey = "0";

		protected override void LoadComponentData(IETALReader czgLoader, string sectionName, UpaskHfProtect czgComponent)
		{
			czgComponent.ProtectType = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 0, 0);
			czgComponent.LineDelay = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 1, 18);
			czgComponent.ManipulationType = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 2, 0);
		}
	}
}
