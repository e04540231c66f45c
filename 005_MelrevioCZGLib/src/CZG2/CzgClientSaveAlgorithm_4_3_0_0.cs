/*
 * Writes one CZGClient into an ETAL writer as a fixed sequence of named component parts, each
 * opened with NewComponentPart before its values are written. Bilingual text goes to the
 * (int)CzgLang.ru and (int)CzgLang.en indices, and single values go to index 0. Protect objects
 * and sub-objects are written to their own "ProtectObjects" and "ProtectSubObjects" elements
 * instead of under componentName. SaveVerConf and SaveProtectObjects are virtual, so derived
 * versions can add values at those points in the sequence.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    [DataExchangeAlgorithm(typeof(CZGClient), CzgOptions.VerConfGlobal4_3)]
    class CzgClientSaveAlgorithm_4_3_0_0 : CzgClientSaveAlgorithm_4_1_0_0
    {
        protected override void SaveClientData(IETALWriter etalSaver, string componentName, CZGClient client)
        {
            etalSaver.NewComponentPart(componentName, "Caption");
            // Left key alignment is set once for the whole component, before any part is written.
            etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);

            etalSaver.WriteElementParameter(componentName, "Caption", (int)CzgLang.ru, client.DeliveryName_Param.Ru);
            etalSaver.WriteElementParameter(componentName, "Caption", (int)CzgLang.en, client.DeliveryName_Param.En);

            etalSaver.NewComponentPart(componentName, "Name");
            etalSaver.WriteElementParameter(componentName, "Name", (int)CzgLang.ru, client.Name_Param.Ru);
            etalSaver.WriteElementParameter(componentName, "Name", (int)CzgLang.en, client.Name_Param.En);
            

            etalSaver.NewComponentPart(componentName, "Num");
            etalSaver.WriteElementParameter(componentName, "Num", 0, client.Num);

            etalSaver.NewComponentPart(componentName, "Half");
            // Half is stored as its integer value, not as text.
            etalSaver.WriteElementParameter(componentName, "Half", 0, (int)client.Half);

            etalSaver.NewComponentPart(componentName, "UniqNum");
            etalSaver.WriteElementParameter(componentName, "UniqNum", 0, client.UniqueNum);

            etalSaver.NewComponentPart(componentName, "ProtectObject");
            etalSaver.WriteElementParameter(componentName, "ProtectObject", (int)CzgLang.ru, client.ProtectObject_Param.Ru);
            etalSaver.WriteElementParameter(componentName, "ProtectObject", (int)CzgLang.en, client.ProtectObject_Param.En);
            // These calls run between the ProtectObject and VerFS parts, so the separate elements
            // are filled at that point in the output.
            SaveProtectObjects(etalSaver, client);
            SaveProtectSubObjects(etalSaver, client);

            etalSaver.NewComponentPart(componentName, "VerFS");
            etalSaver.WriteElementParameter(componentName, "VerFS", 0, client.VerFs);
            // VerFS uses fixed positions instead of language indices: 0 holds the version, 1 the
            // Russian description and 2 the English one.
            etalSaver.WriteElementParameter(componentName, "VerFS", 1, client.VerFsDescriptionRu);
            etalSaver.WriteElementParameter(componentName, "VerFS", 2, client.VerFsDescriptionEn);

            etalSaver.NewComponentPart(componentName, "VerConf");
            // SaveVerConf runs right after "VerConf" is opened, so whatever an override writes
            // lands before CustomerCode.
            SaveVerConf(etalSaver, componentName, client);

            etalSaver.NewComponentPart(componentName, "CustomerCode");
            // The cast to object makes overload resolution choose the object-typed
            // WriteElementParameter.
            etalSaver.WriteElementParameter(componentName, "CustomerCode", 0, (object)client.StationCode_Param);

            etalSaver.NewComponentPart(componentName, "TerminalFunctionalityCode");
            etalSaver.WriteElementParameter(componentName, "TerminalFunctionalityCode", 0, (object)client.FunctionalityCode_Param);
        }

        internal virtual void SaveVerConf(IETALWriter etalSaver, string componentName, CZGClient client)
        {
            etalSaver.WriteElementParameter(componentName, "VerConf", 0, client.VerConfGlobal);
        }

        protected virtual void SaveProtectObjects(IETALWriter etalSaver, CZGClient client)
        {
            etalSaver.SetElementParameterAlignment("ProtectObjects", 0, ETALParameterAlignment.Left);

            // Rows start at 1, so three objects fill rows 1 to 3. An empty list writes only the
            // alignment setting.
            for (int i = 0; i < client.ProtectObjectList.Count; i++)
            {
                etalSaver.WriteElementParameter("ProtectObjects", i + 1, (int)CzgLang.ru, client.ProtectObjectList[i].Name_Param.Ru);
                etalSaver.WriteElementParameter("ProtectObjects", i + 1, (int)CzgLang.en, client.ProtectObjectList[i].Name_Param.En);
            }
        }
    }
}
