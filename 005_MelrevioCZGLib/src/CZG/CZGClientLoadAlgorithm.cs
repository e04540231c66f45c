using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
	class CZGClientLoadAlgorithm : CzgComponentLoadAlgorithmBase<CZGClient,CzgConfigBase>
	{
		protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient component)
		{
			var client = component;
			
			client.DeliveryName = loader.ReadElementParameterAsString(componentName, "Caption", 0, "");
			client.Name = loader.ReadElementParameterAsString(componentName, "Name", 0, "");
			client.Num = loader.ReadElementParameterAsInt(componentName, "Num", 0, 0);
			client.Half = (EHalf)loader.ReadElementParameterAsInt(componentName, "Half", 0, 0);
			client.UniqueNum = loader.ReadElementParameterAsInt(componentName, "UniqNum", 0, 0);
			// The version is compared against a string literal, so older files never read the
			// protect-object fields.
			if (client.Owner.CzgVersion >= "4.0.0.1")
			{
				client.ProtectObject = loader.ReadElementParameterAsString(componentName, "ProtectObject", 0, "");
				LoadProtectObjects(loader, client);
			}
		}


		private static void LoadProtectObjects(IETALReader loader, CZGClient client)
		{
			var protectObjectCount = loader.GetElementsCount("ProtectObjects");
			// Elements in ProtectObjects are numbered from 1, matching the i + 1 indexes the saver
			// writes, and each name comes from slot 0.
			for (int i = 1; i <= protectObjectCount; i++)
			{
				var po = new CzgProtectObject();
				po.Name = loader.ReadElementParameterAsString("ProtectObjects", i, 0, string.Empty);
				client.ProtectObjectList.Add(po);
			}
		}
	}
}
