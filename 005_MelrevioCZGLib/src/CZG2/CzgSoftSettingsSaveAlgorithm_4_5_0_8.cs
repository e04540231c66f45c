/*
 * Extends the 4_5_0_7 save by appending a DefaultMenuItemNum part after all earlier parts. Its
 * parameter 0 holds the value that the 4_5_0_8 loader reads back, with 0 as the default.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_8 : CzgSoftSettingsSaveAlgorithm_4_5_0_7
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.NewComponentPart(componentName, "DefaultMenuItemNum");
            czgSaver.WriteElementParameter(componentName, "DefaultMenuItemNum", 0, czgComponent.DefaultMenuItemNum);
        }
    }
}
