namespace Melrevio.CZGLib.CZG2
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;

    internal class CzgClientLoadAlgorithm_4_3_0_0 : CzgClientLoadAlgorithm_4_1_0_0
    {
        protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient client)
        {
            // Caption, Name and the VerFS, VerConf and code elements come from the fixed "Client"
            // section; Num, Half, UniqNum and ProtectObject come from the section named
            // componentName.
            client.DeliveryName_Param.Ru = loader.ReadElementParameterAsString("Client", "Caption", 0, string.Empty);
            client.DeliveryName_Param.En = loader.ReadElementParameterAsString("Client", "Caption", 1, string.Empty);
            client.Name_Param.Ru = loader.ReadElementParameterAsString("Client", "Name", 0, string.Empty);
            client.Name_Param.En = loader.ReadElementParameterAsString("Client", "Name", 1, string.Empty);
            client.Num = loader.ReadElementParameterAsInt(componentName, "Num", 0, 0);
            // The stored integer is cast to EHalf as is, and is 0 when the element is missing.
            client.Half = (EHalf)loader.ReadElementParameterAsInt(componentName, "Half", 0, 0);
            client.UniqueNum = loader.ReadElementParameterAsInt(componentName, "UniqNum", 0, 0);
            client.ProtectObject_Param.Ru = loader.ReadElementParameterAsString(componentName, "ProtectObject", 0, "");
            client.ProtectObject_Param.En = loader.ReadElementParameterAsString(componentName, "ProtectObject", 1, "");

            LoadProtectObjects(loader, client);
            LoadProtectSubObjects(loader, client);

            client.VerFs = loader.ReadElementParameterAsInt("Client", "VerFS", 0, client.CzgConfig.LZGConfig.VerFsDefault);
            client.VerFsDescriptionRu = loader.ReadElementParameterAsString(
                "Client",
                "VerFS",
                1,
                client.CzgConfig.LZGConfig.VerFsDescriptionRuDefault);
            client.VerFsDescriptionEn = loader.ReadElementParameterAsString(
                "Client",
                "VerFS",
                2,
                client.CzgConfig.LZGConfig.VerFsDescriptionEnDefault);
            // Spanish is not read here; it copies the English description.
            client.VerFsDescriptionEs = client.VerFsDescriptionEn;

            client.VerConfGlobal = loader.ReadElementParameterAsInt(
                "Client",
                "VerConf",
                0,
                client.CzgConfig.LZGConfig.VerConfDefault);
            // Both codes fall back to the same fixed default string when their elements are
            // absent.
            client.StationCode = loader.ReadElementParameterAsString("Client", "CustomerCode", 0, "2030 45C 2014 2E 438 69 425 43E");
            client.FunctionalityCode = loader.ReadElementParameterAsString("Client", "TerminalFunctionalityCode", 0, "2030 45C 2014 2E 438 69 425 43E");
        }

        protected virtual void LoadProtectObjects(IETALReader loader, CZGClient client)
        {
            int count = loader.GetElementsCount("ProtectObjects");
            // Elements are numbered 1 to count and appended in that order, so list entry i-1 holds
            // element i.
            for (int i = 1; i <= count; i++)
            {
                var protectObject = new CzgProtectObject();
                protectObject.Name_Param.Ru = loader.ReadElementParameterAsString("ProtectObjects", i, 0, string.Empty);
                protectObject.Name_Param.En = loader.ReadElementParameterAsString("ProtectObjects", i, 1, string.Empty);
                client.ProtectObjectList.Add(protectObject);
            }
        }
    }
}
