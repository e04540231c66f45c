namespace Melrevio.CZGLib.CZG2
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;

    internal class CzgClientLoadAlgorithm_4_5_0_9 : CzgClientLoadAlgorithm_4_5_0_7
    {
        protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient client)
        {
            base.LoadComponentData(loader, componentName, client);
            // The base has already set these parameters from plain slots; here each one is read
            // again from parameter 0 through the resource lookup.
            loader.ReadElementNamedParameterFromResource(componentName, "CubicleName", 0, string.Empty, client.CubicleName_Param);
            loader.ReadElementNamedParameterFromResource(componentName, "HwRev", 0, string.Empty, client.HwRev_Param);
            loader.ReadElementNamedParameterFromResource("Client", "Caption", 0, string.Empty, client.DeliveryName_Param);
            loader.ReadElementNamedParameterFromResource("Client", "Name", 0, string.Empty, client.Name_Param);
            loader.ReadElementNamedParameterFromResource(componentName, "ProtectObject", 0, "", client.ProtectObject_Param);
            // CzgLangsMask.Ru.ToString() yields "Ru", the key for that language; Spanish falls
            // back to the English default.
            client.VerFsDescriptionRu = loader.ReadElementNamedParameterFromResource(
                "Client",
                "VerFS",
                1,
                CzgLangsMask.Ru.ToString(),
                client.CzgConfig.LZGConfig.VerFsDescriptionRuDefault);
            client.VerFsDescriptionEn = loader.ReadElementNamedParameterFromResource(
                "Client",
                "VerFS",
                1,
                CzgLangsMask.En.ToString(),
                client.CzgConfig.LZGConfig.VerFsDescriptionEnDefault);
            client.VerFsDescriptionEs = loader.ReadElementNamedParameterFromResource(
                "Client",
                "VerFS",
                1,
                CzgLangsMask.Es.ToString(),
                client.CzgConfig.LZGConfig.VerFsDescriptionEnDefault);
            // When control signal names are unsupported, VoltageClass is not read and keeps its
            // current value.
            CzgConfig2 czgConfig = OwnerHelper.GetOwner<CzgConfig2>(client);
            if (czgConfig.Client.IsControlSignalNameSupported)
            {
                client.VoltageClass = loader.ReadElementParameterAsInt(componentName, "ProtectedVoltageClass", 0, 0);
            }

            // TerEnSystem and SubElEnIndustry are each read first as plain Ru and En text, then
            // again through the resource lookup on parameter 0.
            client.TerEnSystem_Param.Ru = loader.ReadElementParameterAsString(componentName, "TerEnSystem", 0, string.Empty);
            client.TerEnSystem_Param.En = loader.ReadElementParameterAsString(componentName, "TerEnSystem", 1, string.Empty);
            loader.ReadElementNamedParameterFromResource(componentName, "TerEnSystem", 0, string.Empty, client.TerEnSystem_Param);

            client.SubElEnIndustry_Param.Ru = loader.ReadElementParameterAsString(componentName, "SubElEnIndustry", 0, string.Empty);
            client.SubElEnIndustry_Param.En = loader.ReadElementParameterAsString(componentName, "SubElEnIndustry", 1, string.Empty);
            loader.ReadElementNamedParameterFromResource(componentName, "SubElEnIndustry", 0, string.Empty, client.SubElEnIndustry_Param);
        }

        /// <summary>
        /// Runs after the base has appended the objects; element number i pairs with list entry
        /// i-1.
        /// </summary>
        protected override void LoadProtectObjects(IETALReader loader, CZGClient client)
        {
            base.LoadProtectObjects(loader, client);
            for (int i = 1; i <= client.ProtectObjectList.Count; i++)
            {
                CzgProtectObject protectObject = client.ProtectObjectList[i - 1];
                loader.ReadElementNamedParameterFromResource("ProtectObjects", i, 0, string.Empty, protectObject.Name_Param);
            }
        }

        /// <summary>
        /// The sub-object name and short name come from parameters 3 and 4, keyed by the Russian
        /// language name, and are empty when missing.
        /// </summary>
        protected override void LoadProtectSubObjects(IETALReader loader, CZGClient client)
        {
            base.LoadProtectSubObjects(loader, client);
            for (int i = 1; i <= client.ProtectSubObjects.Count; i++)
            {
                CzgProtectSubObject protectSubObject = client.ProtectSubObjects[i - 1];
                protectSubObject.Name = loader.ReadElementNamedParameterFromResource("ProtectSubObjects", i, 3, CzgLangsMask.Ru.ToString(), string.Empty);
                protectSubObject.ShortName = loader.ReadElementNamedParameterFromResource("ProtectSubObjects", i, 4, CzgLangsMask.Ru.ToString(), string.Empty);
            }
        }
    }
}
