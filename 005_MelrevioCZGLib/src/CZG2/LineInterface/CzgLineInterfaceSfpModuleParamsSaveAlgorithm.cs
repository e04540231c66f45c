/*
 * Writes one line interface's SFP module parameters to the ETAL document in the layout that
 * CzgLineInterfaceSfpModuleParamsLoadAlgorithm reads. The element key is the line interface index
 * plus one, and the DDM flag is parameter 0. Each module i then writes Control, Setting and four
 * thresholds at 1 + SfpElementsGroupCount * i through 6 + SfpElementsGroupCount * i.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    internal class CzgLineInterfaceSfpModuleParamsSaveAlgorithm : CzgComponentSaveAlgorithm<LineInterfaceSfpModule>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, LineInterfaceSfpModule czgComponent)
        {
            IETALWriter writer = componentWriter.DocumentWriter;
            // The component name constant serves as the section name passed to every write.
            string fileName = czgComponent.ComponentName;
            UpaskDigitalInterfaceSettings settings = czgComponent.Owner.UpaskInterfaceSettings;
            // Stored 1-based, matching the load algorithm: line interface 0 becomes element 1.
            int lineInterface = czgComponent.LineInterface + 1;
            writer.WriteElementParameter(fileName, lineInterface, 0, czgComponent.DDMInOutFunctionEnabled);
            // The count comes from the owner's settings, so SfpParameterList must hold at least
            // that many entries.
            for (int i = 0; i < czgComponent.Owner.UpaskInterfaceSettings.SfpModuleCount; i++)
            {
                // The offsets match the load side, so a value written at offset k of module i is
                // read back into the same property.
                writer.WriteElementParameter(fileName, lineInterface, 1 + (settings.SfpElementsGroupCount * i),
                                             czgComponent.SfpParameterList[i].Control);
                writer.WriteElementParameter(fileName, lineInterface, 2 + (settings.SfpElementsGroupCount * i),
                                             czgComponent.SfpParameterList[i].Setting);
                writer.WriteElementParameter(fileName, lineInterface, 3 + (settings.SfpElementsGroupCount * i),
                                             czgComponent.SfpParameterList[i].ThresHoldUpErr);
                writer.WriteElementParameter(fileName, lineInterface, 4 + (settings.SfpElementsGroupCount * i),
                                             czgComponent.SfpParameterList[i].ThresHoldDownErr);
                writer.WriteElementParameter(fileName, lineInterface, 5 + (settings.SfpElementsGroupCount * i),
                                             czgComponent.SfpParameterList[i].ThresHoldUpWarn);
                writer.WriteElementParameter(fileName, lineInterface, 6 + (settings.SfpElementsGroupCount * i),
                                             czgComponent.SfpParameterList[i].ThresHoldDownWarn);
            }
        }
    }
}
