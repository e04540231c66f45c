using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgSoftSettingsLoadAlgorithm_4_5_1_4 : CzgSoftSettingsLoadAlgorithm_4_5_1_1
	{
		/// <summary>
		/// This must equal the name used by the save class, or the flag will not survive a save and
		/// load round trip.
		/// </summary>
		private const string operationalControlSettingsParamName = "OperationalControlSettingsEnabled";

		protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
		{
			base.LoadComponentData(czgLoader, sectionName, czgComponent);

			czgComponent.OperationalControlSettingsEnabled = czgLoader.ReadElementParameterAsBool(sectionName, operationalControlSettingsParamName, 0, false);
		}
	}

	internal class CzgSoftSettingsSaveAlgorithm_4_5_1_4 : CzgSoftSettingsSaveAlgorithm_4_5_1_1
	{
		private const string operationalControlSettingsParamName = "OperationalControlSettingsEnabled";

		protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
		{
			base.SaveComponentData(componentWriter, czgComponent);

			IETALWriter czgSaver = componentWriter.DocumentWriter;
			string componentName = componentWriter.SectionName;

			// The part is opened before its parameter is written, as the other save algorithms do
			// for each new part.
			czgSaver.NewComponentPart(componentName, operationalControlSettingsParamName);
			czgSaver.WriteElementParameter(componentName, operationalControlSettingsParamName, 0, czgComponent.OperationalControlSettingsEnabled);
		}
	}
}
