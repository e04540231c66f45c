using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Protects
{
    class CzgProtectsListLoadAlgorithm_4_1_1_0 : CzgProtectsListLoadAlgorithm_4_1_0_0
    {
        protected override string GetProtectSectionName(CzgProtect2 protect)
        {
            var czgProtectsList = protect.Owner;
            // Counts the protects sharing this LzgProtect that come before it in the list; the
            // first one uses the bare name, and the third gets index 3 and the section "Name-3".
            var protectCopyingIndex = 
                czgProtectsList.Where(item => item.LzgProtect == protect.LzgProtect).
                    TakeWhile(item => !ReferenceEquals(item, protect)).Count() + 1;
            var protectSectionName = 
                !string.IsNullOrEmpty(protect.LzgProtect.Name) ? protect.LzgProtect.Name : protect.LzgProtect.ValueName;
            return protectCopyingIndex == 1 ? protectSectionName : protectSectionName + "-" + protectCopyingIndex;
        }

        protected override void LoadLogicalInputs(IETALReader czgLoader, string componentName, CzgProtect2 protect)
        {
            base.LoadLogicalInputs(czgLoader, componentName, protect);

            var imosesList = protect.Owner.Owner.Matrix.ImosList;
            foreach (var protectLogicalInput in protect.LogicalInputs)
            {
                // Logical input keys start at B4 because B1 to B3 hold the enable parameters, so
                // input 0 is read from B4.
                var elementAttrReader = czgLoader.Section(componentName).Element("B" + (protectLogicalInput.Index + 4));
                CzgImos2 czgImos2 = null;

                // Stored 1-based, with 0 meaning no link: 3 selects ImosList[2], 0 gives -1 and
                // leaves IMOS null, and a value past the list's end throws.
                var imosIndex = elementAttrReader.ParameterAsInt(0) - 1;
                if (imosIndex >= imosesList.Count)
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementAttrReader, 0, 
                        Resources.CzgProtectsListLoadAlgorithm_4_1_1_0_LoadLogicalInputs_Неверная_ссылка_на_вход_матрицы_);
                if (imosIndex >= 0) czgImos2 = imosesList[imosIndex];
                protectLogicalInput.IMOS = czgImos2;
            }
        }

        protected override void LoadProtectSetting(
            IETALReader czgLoader, string componentName, string elementKey, CzgProtectSetting2 setting)
        {
            base.LoadProtectSetting(czgLoader, componentName, elementKey, setting);
            // Position 5 is read with a default of false, and the nominal limits are computed
            // after the base call from the Maximum and Minimum the setting holds at that point.
            setting.DiapasonIsUnique = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 5, false);
            setting.NominalMaximum = setting.ValueInNominal(setting.Maximum);
            setting.NominalMinimum = setting.ValueInNominal(setting.Minimum);
        }
    }
}
