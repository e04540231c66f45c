using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CZGSettingSuiteListSaveAlgorithm_4_5_0_7 : CZGSettingSuiteListSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGSettingSuiteList component)
        {
            base.SaveComponentData(componentWriter, component);

            if (component.Count <= 1) return;

            string groupParamSectionName = "GroupsSettingsParameters";

            IETALWriter czgWriter = componentWriter.DocumentWriter;

            czgWriter.NewComponentPart(groupParamSectionName, "ActiveGroup");
            // Stored one-based. An ActiveSettingsIndex of 0 is written as 1, and the loader
            // subtracts 1 to get it back.
            czgWriter.WriteElementParameter(groupParamSectionName, "ActiveGroup", 0, component.ActiveSettingsIndex + 1);

            czgWriter.NewComponentPart(groupParamSectionName, "GroupsSwitchingSource");
            czgWriter.WriteElementParameter(groupParamSectionName, "GroupsSwitchingSource", 0, (int)component.SwitchGroupSource);

            // Decoder slots carry real indices only in DecoderSignal mode. In any other mode all
            // three slots get 0, and the loader does not read them.
            bool decoderSourceMode = component.SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal;

            czgWriter.NewComponentPart(groupParamSectionName, "Decoder");
            // A signal whose Index is 2 is written as 3. A null signal is written as 0, which the
            // loader turns into index -1 and then null.
            czgWriter.WriteElementParameter(groupParamSectionName, "Decoder", 0, decoderSourceMode && component.DecoderSignal1 != null ? component.DecoderSignal1.Index + 1 : 0);
            czgWriter.WriteElementParameter(groupParamSectionName, "Decoder", 1, decoderSourceMode && component.DecoderSignal2 != null ? component.DecoderSignal2.Index + 1 : 0);
            czgWriter.WriteElementParameter(groupParamSectionName, "Decoder", 2, decoderSourceMode && component.DecoderSignal3 != null ? component.DecoderSignal3.Index + 1 : 0);

            czgWriter.NewComponentPart(groupParamSectionName, "AuthRequired");
            czgWriter.WriteElementParameter(groupParamSectionName, "AuthRequired", 0, component.ShouldPasswordRequestSwitchGroup);

            czgWriter.NewComponentPart(groupParamSectionName, "CommonOffMatrix");
            czgWriter.WriteElementParameter(groupParamSectionName, "CommonOffMatrix", 0, component.CommonMatrixForAllSettingGroups);

        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CZGSettingSuite element)
        {
            IETALWriter czgWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            // Single-suite lists write no per-element parameters. This override does not call the
            // base.
            if (element.Owner.Count <= 1) return;

            czgWriter.WriteElementParameter(sectionName, elementKey, 0, element.LangName_Param.Ru);
            czgWriter.WriteElementParameter(sectionName, elementKey, 1, element.LangName_Param.En);

            czgWriter.WriteElementParameter(sectionName, elementKey, 2, "r");
            czgWriter.WriteElementParameter(sectionName, elementKey, 3, "r");
            czgWriter.WriteElementParameter(sectionName, elementKey, 4, "r");

            // Slot 5 holds the one-based source index in ECK mode, and slot 6 holds it in Imos
            // mode. For example, a SourceSignalIndex of 0 in Imos mode writes 0 to slot 5 and 1 to
            // slot 6. Every other mode writes 0 to both slots.
            switch (element.Owner.SwitchGroupSource)
            {
            case CzgSwitchGroupSourceMode.ECK:
                czgWriter.WriteElementParameter(sectionName, elementKey, 5, element.SourceSignalIndex + 1);
                czgWriter.WriteElementParameter(sectionName, elementKey, 6, 0);
                break;
            case CzgSwitchGroupSourceMode.Imos:
                czgWriter.WriteElementParameter(sectionName, elementKey, 5, 0);
                czgWriter.WriteElementParameter(sectionName, elementKey, 6, element.SourceSignalIndex + 1);
                break;
            default:
                czgWriter.WriteElementParameter(sectionName, elementKey, 5, 0);
                czgWriter.WriteElementParameter(sectionName, elementKey, 6, 0);
                break;
            }
        }
    }
}
