using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
	class CZGClientSaveAlgorithm : CzgComponentSaveAlgorithm<CZGClient>
	{
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGClient czgComponent)
		{
			var etalSaver = componentWriter.DocumentWriter;
			var componentName = componentWriter.SectionName;
			SaveClientData(etalSaver, componentName, czgComponent);
		}

		/// <summary>
		/// Virtual so that a derived save algorithm can write the client fields differently while
		/// still receiving the writer and section name resolved by SaveComponentData.
		/// </summary>
		protected virtual void SaveClientData(IETALWriter etalSaver, string componentName, CZGClient client)
		{
			etalSaver.NewComponentPart(componentName, "Caption");
			etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
			etalSaver.WriteElementParameter(componentName, "Caption", 0, client.DeliveryName);

			etalSaver.NewComponentPart(componentName, "Name");
			etalSaver.WriteElementParameter(componentName, "Name", 0, client.Name);

			etalSaver.NewComponentPart(componentName, "Num");
			etalSaver.WriteElementParameter(componentName, "Num", 0, client.Num);

			etalSaver.NewComponentPart(componentName, "Half");
			// The enum is saved as its integer value, which the loader casts back to EHalf.
			etalSaver.WriteElementParameter(componentName, "Half", 0, (int)client.Half);

			etalSaver.NewComponentPart(componentName, "UniqNum");
			etalSaver.WriteElementParameter(componentName, "UniqNum", 0, client.UniqueNum);
			if (client.Owner.CzgVersion >= "4.0.0.1")
			{
				etalSaver.NewComponentPart(componentName, "ProtectObject");
				etalSaver.WriteElementParameter(componentName, "ProtectObject", 0, client.ProtectObject);
				SaveProtectObjects(etalSaver, client);
			}
		}

		private static void SaveProtectObjects(IETALWriter etalSaver, CZGClient client)
		{
			etalSaver.SetElementParameterAlignment("ProtectObjects", 0, ETALParameterAlignment.Left);
			// Items are written at element indexes starting from 1, so a list of two names lands
			// at 1 and 2.
			for (var i = 0; i < client.ProtectObjectList.Count; i++)
				etalSaver.WriteElementParameter("ProtectObjects",i + 1, 0, client.ProtectObjectList[i].Name);
		}
	}
}
