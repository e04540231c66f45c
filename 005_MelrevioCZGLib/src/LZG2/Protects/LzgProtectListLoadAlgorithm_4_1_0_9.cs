using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_1_0_9 : LzgProtectListLoadAlgorithm_4_1_0_8
    {
        protected override void LoadProtectGeneralParameters(IETALElementReader elementReader, LzgProtect2 protect)
        {
            base.LoadProtectGeneralParameters(elementReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";
            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;

            // Parameter 4 fills the client name and parameter 15 the full name, each with an empty
            // string passed as the default.
            elementReader.DocumentReader.ReadElementNamedParameterFromResource(elementReader.SectionName, elementReader.ElementKey, 4, string.Empty, protect.ClientName_Param);
            elementReader.DocumentReader.ReadElementNamedParameterFromResource(elementReader.SectionName, elementReader.ElementKey, 15, string.Empty, protect.FullName_Param);
        }

        protected override void LoadSettings(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadSettings(componentReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";
            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;

            // U(k+1) fills Settings[k]. Parameter 0 is the name and 15 the description, the same
            // positions the earlier steps read as plain language text.
            int count = componentReader.GetElementsCount("U");
            string section = componentReader.SectionName;
            IETALReader reader = componentReader.DocumentReader;
            for (int index = 0; index < count; index++)
            {
                var setting = protect.Settings[index];
                string key = "U" + (index + 1);
                reader.ReadElementNamedParameterFromResource(section, key, 0, string.Empty, setting.Name_Param);
                reader.ReadElementNamedParameterFromResource(section, key, 15, string.Empty, setting.Description_Param);
                // ApplySettingValue comes from parameter 21 and defaults to "1", which classifies
                // as an int constant.
                setting.ApplySettingValue = (ProtectParameterExpression)componentReader.Element(key).ParameterAsString(21, "1");
            }
        }

        protected override void LoadProtectSettingsOverwrittenParameters(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadProtectSettingsOverwrittenParameters(componentReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";
            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;

            // Unlike LoadSettings, the loop count comes from protect.Settings and not from the
            // number of 'U' elements in the section.
            var count = protect.Settings.Count;
            var section = componentReader.SectionName;
            var reader = componentReader.DocumentReader;
            foreach (var index in Enumerable.Range(0, count))
            {
                var key = "U" + (index + 1);
                reader.ReadElementNamedParameterFromResource(section, key, 0, "", protect.Settings[index].Name_Param);
                reader.ReadElementNamedParameterFromResource(section, key, 15, "", protect.Settings[index].Description_Param);
            }
        }

        protected override void LoadCalledFunctions(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadCalledFunctions(componentReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";

            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;
            // Parameter 4 of each 'D' element fills the result name of the called function at the
            // same position.
            var count = componentReader.GetElementsCount("D");
            var section = componentReader.SectionName;
            var reader = componentReader.DocumentReader;
            for (int index = 0; index < count; index++)
            {
                reader.ReadElementNamedParameterFromResource(section, "D" + (index + 1), 4, string.Empty, protect.CalledFunctions[index].ResultName_Param);
            }
        }

        protected override void LoadLogicInputs(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadLogicInputs(componentReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";

            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;
            var reader = componentReader.DocumentReader;
            var section = componentReader.SectionName;

            var count = componentReader.GetElementsCount("B");
            foreach (var index in Enumerable.Range(0, count))
            {
                // Logic-input names come from parameter 1 of each 'B' element, not parameter 0.
                reader.ReadElementNamedParameterFromResource(section, "B" + (index + 1), 1, string.Empty, protect.LogicInputs[index].Name_Param);
            }
        }

        protected override void LoadProtectVectors(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadProtectVectors(componentReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";

            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;
            var reader = componentReader.DocumentReader;
            var section = componentReader.SectionName;

            var count = componentReader.GetElementsCount("G");
            for (int index = 0; index < count; index++)
            {
                // This reader overload takes no default string; parameter 0 of G(k+1) fills the
                // name of Vectors[k].
                reader.ReadElementNamedParameterFromResource(section, "G" + (index + 1), 0, protect.Vectors[index].VectorName_Param);
            }
        }

        protected override void LoadCalculatedMeasure(IETALElementReader element, LzgProtectCalculatedMeasurand calculatedMeasurand)
        {
            base.LoadCalculatedMeasure(element, calculatedMeasurand);

            var version = calculatedMeasurand.Owner?.Owner?.Owner?.LZGVersion ?? "0.0.0.0";

            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;
            var section = element.SectionName;
            element.DocumentReader.ReadElementNamedParameterFromResource(section, element.ElementKey, 0, calculatedMeasurand.NameExpression_Param);
            element.DocumentReader.ReadElementNamedParameterFromResource(section, element.ElementKey, 8, calculatedMeasurand.Format_Param);
        }

        protected override void LoadOutputs(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadOutputs(componentReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";

            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;
            var reader = componentReader.DocumentReader;
            var section = componentReader.SectionName;

            var count = componentReader.GetElementsCount("O");
            for (int index = 0; index < count; index++)
            {
                // Output names come from parameter 0 of each 'O' element, with an empty default.
                reader.ReadElementNamedParameterFromResource(section, "O" + (index + 1), 0, "", protect.Outputs[index].Name_Param);
            }
        }

        protected override void LoadProtectInternalCircuits(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            base.LoadProtectInternalCircuits(componentReader, protect);

            var version = protect.Owner?.Owner?.LZGVersion ?? "0.0.0.0";

            if (version == "0.0.0.0" || version == "5.0.0.0" || version == "5.0.0.1") return;
            var reader = componentReader.DocumentReader;
            var section = componentReader.SectionName;

            var count = componentReader.GetElementsCount("H");
            for (int index = 0; index < count; index++)
            {
                // Internal-circuit names come from parameter 0 of each 'H' element.
                reader.ReadElementNamedParameterFromResource(section, "H" + (index + 1), 0, protect.InternalCircuits[index].NameExpression_Param);
            }
        }
    }
}
