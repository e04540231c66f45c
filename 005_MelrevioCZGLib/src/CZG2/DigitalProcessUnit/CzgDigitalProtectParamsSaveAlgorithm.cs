/*
 * Writes the HF protect component's protection type, line delay and manipulation type to positions
 * 0 to 2 of element "0" in its own section; its warning and manipulation-time values are written
 * by the signalization save instead.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit
{
	internal class CzgDigitalProtectParamsSaveAlgorithm : CzgComponentSaveAlgorithm<UpaskHfProtect>
	{
		const string key = "0";

		protected override void SaveComponentData(IETALSectionWriter componentWriter, UpaskHfProtect czgComponent)
		{
			IETALWriter etalWriter = componentWriter.DocumentWriter;
			string componentName = czgComponent.ComponentName;

			etalWriter.WriteElementParameter(componentName, key, 0, czgComponent.ProtectType);
			etalWriter.WriteElementParameter(componentName, key, 1, czgComponent.LineDelay);
			etalWriter.WriteElementParameter(componentName, key, 2, czgComponent.ManipulationType);
		}
	}
}
