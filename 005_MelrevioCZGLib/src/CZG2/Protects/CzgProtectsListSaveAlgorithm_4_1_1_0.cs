using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
    class CzgProtectsListSaveAlgorithm_4_1_1_0 : CzgProtectsListSaveAlgorithm_4_1_0_0
    {
        protected override string GetProtectSectionName(CzgProtect2 protect)
        {
            var czgProtectsList = protect.Owner;
            var protectCopyingIndex =
                czgProtectsList.Where(item => item.LzgProtect == protect.LzgProtect).
                    TakeWhile(item => !ReferenceEquals(item, protect)).Count() + 1;
            var protectSectionName =
                !string.IsNullOrEmpty(protect.LzgProtect.Name) ? protect.LzgProtect.Name : protect.LzgProtect.ValueName;
            return protectCopyingIndex == 1 ? protectSectionName : protectSectionName + "-" + protectCopyingIndex;
        }
        protected override void SaveProtectLogicInputs(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
        {
            base.SaveProtectLogicInputs(etalSaver, componentName, protect);

            foreach (var loglInput in protect.LogicalInputs)
            {
                var inputKey = "B" + (4 + loglInput.Index); // ключи логических входов начинаются с B4
                // Writes the linked matrix input's Index plus one, or 0 when no IMOS is linked.
                etalSaver.WriteElementParameter(componentName, inputKey, 0, loglInput.IMOS != null ? loglInput.IMOS.Index + 1 : 0);
            }
        }
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgProtect2 element)
        {
            base.SaveElementData(elementWriter, element);
            // A row whose protect section is "Name-2" is described as "[Name-2]".
            elementWriter.DocumentWriter.SetElementShortDescription(elementWriter.SectionName, elementWriter.ElementKey,
                "[" + GetProtectSectionName(element) + "]");
        }
        protected override void SaveProtectSetting(IETALElementWriter elementWriter, CzgProtectSetting2 setting)
        {
            base.SaveProtectSetting(elementWriter, setting);
            // Position 5 matches the loader, which reads it with a default of false.
            elementWriter.WriteParameter(5, setting.DiapasonIsUnique);
        }
    }
}
