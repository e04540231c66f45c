using System.Collections.ObjectModel;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CZGSettingSuiteListLoadAlgorithm_4_5_0_7 : CZGSettingSuiteListLoadAlgorithm
    {
        protected override void CreateElements(IETALSectionReader componentReader, CZGSettingSuiteList component)
        {
            // The element count is also copied into the owner's SettingsGroupCount.
            component.Owner.SettingsGroupCount = 
                component.Count = componentReader.GetElementsCount();

            // With one group or none, no group parameters are read, so the shared settings keep
            // their current values.
            if (component.Count <= 1) return;
                
            string groupParamSectionName = "GroupsSettingsParameters";

            IETALReader czgLoader = componentReader.DocumentReader;

            // A missing value defaults to 1, which gives active index 0.
            component.ActiveSettingsIndex = czgLoader.ReadElementParameterAsInt(groupParamSectionName, "ActiveGroup", 0, 1) - 1;
            component.SwitchGroupSource = (CzgSwitchGroupSourceMode)czgLoader.ReadElementParameterAsInt(groupParamSectionName, "GroupsSwitchingSource", 0, 2);

            ReadOnlyCollection<CzgImos2> availableImosList = component.Owner.Matrix.ImosList;

            // Decoder slots are read only in DecoderSignal mode. In any other mode the decoder
            // signals are left as they were.
            if (component.SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal)
            {
                int index = czgLoader.ReadElementParameterAsInt(groupParamSectionName, "Decoder", 0, 1) - 1;
                // An out-of-range index, including a stored 0 (which becomes -1), resolves to null
                // instead of throwing.
                component.DecoderSignal1 = (index >= 0 && index < availableImosList.Count) ? availableImosList[index] : null;

                index = czgLoader.ReadElementParameterAsInt(groupParamSectionName, "Decoder", 1, 1) - 1;
                component.DecoderSignal2 = (index >= 0 && index < availableImosList.Count) ? availableImosList[index] : null;

                index = czgLoader.ReadElementParameterAsInt(groupParamSectionName, "Decoder", 2, 1) - 1;
                component.DecoderSignal3 = (index >= 0 && index < availableImosList.Count) ? availableImosList[index] : null;
            }

            // Both flags default to true when absent.
            component.ShouldPasswordRequestSwitchGroup = czgLoader.ReadElementParameterAsBool(groupParamSectionName, "AuthRequired", 0, true);
            component.CommonMatrixForAllSettingGroups = czgLoader.ReadElementParameterAsBool(groupParamSectionName, "CommonOffMatrix", 0, true);

        }

        protected override void LoadElementData(IETALElementReader elementReader, CZGSettingSuite element)
        {
            if (element.Owner.Count <= 1) return;

            // Slot 0 always replaces the Russian name and uses an empty default.
            element.LangName_Param.Ru = elementReader.ParameterAsString(0, string.Empty);
            string lineEn = elementReader.ParameterAsString(1, string.Empty);
            // The English name is assigned only when it is non-empty, so a blank slot 1 keeps the
            // existing En text.
            if (lineEn.IsNotEmpty())
                element.LangName_Param.En = elementReader.ParameterAsString(1, string.Empty);

            switch (element.Owner.SwitchGroupSource)
            {
            case CzgSwitchGroupSourceMode.None:
                break;
            case CzgSwitchGroupSourceMode.ECK:
                // Slot 5 is one-based, and a missing value defaults to 1, which gives index 0.
                element.ElectronicKeySettingIndex = elementReader.ParameterAsInt(5, 1) - 1;
                break;
            case CzgSwitchGroupSourceMode.Imos:
                // Slot 6 holds a one-based IMOS index. For example, a stored 3 selects ImosList[2]
                // when the list has at least three entries, and gives null otherwise.
                int index = elementReader.ParameterAsInt(6, 1) - 1;
                element.SourceSignalImos = (index >= 0 && index < element.Owner.Owner.Matrix.ImosList.Count) ?
                            element.Owner.Owner.Matrix.ImosList[index] : null;
                break;
            case CzgSwitchGroupSourceMode.DecoderSignal:
                break;
            case CzgSwitchGroupSourceMode.Button:
                break;
            }
        }
    }
}
