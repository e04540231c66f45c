/*
 * Adds named resource entries alongside the inherited element output, using
 * WriteElementNamedParameterToResource. Each override calls its base first and then writes
 * resources. Section-level text goes under the client's section name, while protect objects and
 * sub-objects reuse the same 1-based row numbers as their element rows. SaveClientData also adds a
 * conditional voltage-class part and two bilingual parts at the end of the client data.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    [DataExchangeAlgorithm(typeof(CZGClient), CzgOptions.Resources4_5)]
    class CzgClientSaveAlgorithm_4_5_0_9 : CzgClientSaveAlgorithm_4_5_0_7
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGClient czgComponent)
        {
            // The resources are written after everything the base writes for this section.
            base.SaveComponentData(componentWriter, czgComponent);
            SaveClientResources(componentWriter, czgComponent);
        }

        protected virtual void SaveClientResources(IETALSectionWriter componentWriter, CZGClient client)
        {
            // The section writer supplies the document-level writer and the section name.
            // Resources are keyed by that name, so they attach to this client's section.
            var writer = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            writer.WriteElementNamedParameterToResource(sectionName, "Name", 0, client.Name_Param);
            writer.WriteElementNamedParameterToResource(sectionName, "CubicleName", 0, client.CubicleName_Param);
            writer.WriteElementNamedParameterToResource(sectionName, "Caption", 0, client.DeliveryName_Param);
            writer.WriteElementNamedParameterToResource(sectionName, "ProtectObject", 0, client.ProtectObject_Param);
            // The VerFS descriptions are separate strings rather than one bilingual parameter, so
            // each language is written separately at parameter 1, keyed by its CzgLangsMask name.
            // The Spanish description is written only here.
            writer.WriteElementNamedParameterToResource(sectionName, "VerFS", 1, CzgLangsMask.Ru.ToString(), client.VerFsDescriptionRu);
            writer.WriteElementNamedParameterToResource(sectionName, "VerFS", 1, CzgLangsMask.En.ToString(), client.VerFsDescriptionEn);
            writer.WriteElementNamedParameterToResource(sectionName, "VerFS", 1, CzgLangsMask.Es.ToString(), client.VerFsDescriptionEs);
            writer.WriteElementNamedParameterToResource(sectionName, "HwRev", 0, client.HwRev_Param);
        }

        protected override void SaveProtectObjects(IETALWriter etalSaver, CZGClient client)
        {
            base.SaveProtectObjects(etalSaver, client);

            // Using i + 1 makes the resource for object i match the element row the base wrote.
            // For example, the first object goes to row 1.
            for (int i = 0; i < client.ProtectObjectList.Count; i++)
                etalSaver.WriteElementNamedParameterToResource("ProtectObjects", i + 1, 0, client.ProtectObjectList[i].Name_Param);
        }

        protected override void SaveProtectSubObjects(IETALWriter etalSaver, CZGClient client)
        {
            base.SaveProtectSubObjects(etalSaver, client);

            // Sub-object resources use parameters 3 and 4 of row i + 1. For example, the second
            // sub-object writes Name to row 2 parameter 3 and ShortName to row 2 parameter 4.
            for (int i = 0; i < client.ProtectSubObjects.Count; i++)
            {
                var protectSubObject = client.ProtectSubObjects[i];
                //в pox-файле ресурсы на других языках игнорируются, поэтому в "LitOrRu" записываем русские обозначения
                etalSaver.WriteElementNamedParameterToResource("ProtectSubObjects", i + 1, 3, CzgLangsMask.Ru.ToString(), protectSubObject.Name);
                etalSaver.WriteElementNamedParameterToResource("ProtectSubObjects", i + 1, 4, CzgLangsMask.Ru.ToString(), protectSubObject.ShortName);
            }
        }

        protected override void SaveClientData(IETALWriter etalSaver, string componentName, CZGClient client)
        {
            base.SaveClientData(etalSaver, componentName, client);

            CzgConfig2 czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(client);
            // The owning config's client setting decides whether the part is written. When
            // IsControlSignalNameSupported is false, ProtectedVoltageClass is left out entirely.
            if (czgConfig2.Client.IsControlSignalNameSupported)
            {
                etalSaver.NewComponentPart(componentName, "ProtectedVoltageClass");
                etalSaver.WriteElementParameter(componentName, "ProtectedVoltageClass", 0, (int)client.VoltageClass);
            }

            etalSaver.NewComponentPart(componentName, "TerEnSystem");
            etalSaver.WriteElementParameter(componentName, "TerEnSystem", (int)CzgLang.ru, client.TerEnSystem_Param.Ru);
            etalSaver.WriteElementParameter(componentName, "TerEnSystem", (int)CzgLang.en, client.TerEnSystem_Param.En);
            // TerEnSystem is stored twice: as ru and en element parameters, and as one named
            // resource at parameter 0 built from the whole bilingual value. SubElEnIndustry below
            // follows the same pattern.
            etalSaver.WriteElementNamedParameterToResource(componentName, "TerEnSystem", 0, client.TerEnSystem_Param);

            etalSaver.NewComponentPart(componentName, "SubElEnIndustry");
            etalSaver.WriteElementParameter(componentName, "SubElEnIndustry", (int)CzgLang.ru, client.SubElEnIndustry_Param.Ru);
            etalSaver.WriteElementParameter(componentName, "SubElEnIndustry", (int)CzgLang.en, client.SubElEnIndustry_Param.En);
            etalSaver.WriteElementNamedParameterToResource(componentName, "SubElEnIndustry", 0, client.SubElEnIndustry_Param);
        }
    }
}
