/*
 * Adds a per-protect version to protect loading and saving. The loader reads the "ver" element of
 * the protect's section after all earlier steps, and the saver writes it in a "ProtectVersion"
 * part after the base parameters.
 */
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListLoadAlgorithm_4_5_1_2 : CzgProtectsListLoadAlgorithm_4_5_1_1
	{
		protected override void LoadElementData(IETALElementReader elementReader, CzgProtect2 element)
		{
			base.LoadElementData(elementReader, element);

			LoadProtectVersionParameter(elementReader, element);
		}

		protected virtual void LoadProtectVersionParameter(IETALElementReader elementReader,
		                                                                 CzgProtect2 czgProtect)
		{
			string czgProtectSectionName = GetProtectSectionName(czgProtect);

			string protectVersionStr = elementReader.DocumentReader.ReadElementParameterAsString(
				czgProtectSectionName, "ver", 0, "1.0.0.0");

			CZGVersion protectVersion;
			// When parsing fails, Version keeps its existing value.
			if (CZGVersion.TryParse(protectVersionStr, out protectVersion))
				czgProtect.Version = protectVersion;
		}
	}

	class CzgProtectsListSaveAlgorithm_4_5_1_2 : CzgProtectsListSaveAlgorithm_4_5_1_1
	{
		protected override void SaveProtectParameters(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
		{
			base.SaveProtectParameters(etalSaver, componentName, protect);

			SaveProtectVersionParameter(etalSaver, componentName, protect);
		}

		protected virtual void SaveProtectVersionParameter(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
		{
			// Starts a "ProtectVersion" part and writes the version under key "ver", parameter 0,
			// which is where the loader reads it.
			etalSaver.NewComponentPart(componentName, "ProtectVersion");
			etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
			etalSaver.WriteElementParameter(componentName, "ver", 0, protect.Version);
		}
	}
}
