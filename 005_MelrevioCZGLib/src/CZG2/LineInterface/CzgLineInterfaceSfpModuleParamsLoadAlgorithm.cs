/*
 * Reads the SFP module parameters of one line interface from an ETAL section into a
 * LineInterfaceSfpModule. Each line interface is one element, keyed by its index plus one.
 * Parameter 0 holds the DDM in/out flag. SFP module i then takes six consecutive parameters
 * starting at 1 + SfpElementsGroupCount * i. CzgLineInterfaceSfpModuleParamsSaveAlgorithm writes
 * the same layout, so the offsets in the two classes must stay in step.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    internal class CzgLineInterfaceSfpModuleParamsLoadAlgorithm : CzgComponentLoadAlgorithm2<LineInterfaceSfpModule>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, LineInterfaceSfpModule czgComponent)
        {
            // Loading is skipped, and the component keeps its current values (the defaults from
            // InitData), when the section is absent, the config has no line interface block, or
            // the parameter list holds fewer entries than the owner's SfpModuleCount. The last
            // check keeps the loop below from indexing past the end of SfpParameterList.
            if (!czgLoader.SectionExists(sectionName) || czgComponent.Owner.BlockList.LineInterfaceBlock == null
             || czgComponent.SfpParameterList.Count < czgComponent.Owner.UpaskInterfaceSettings.SfpModuleCount)
                return;
            UpaskDigitalInterfaceSettings settings = czgComponent.Owner.UpaskInterfaceSettings;
            // Element keys are 1-based: line interface 0 is stored under element 1.
            int lineInterface = czgComponent.LineInterface + 1;
            // Assigning a different value raises DDMInOutFunctionChanged. In the Work config
            // state, that can add or remove matrix rows through CorrectSfpSignals.
            czgComponent.DDMInOutFunctionEnabled = czgLoader.ReadElementParameterAsBool(sectionName, lineInterface, 0, false);
            // The module count comes from the owner's UpaskInterfaceSettings, not from the
            // component's own SfpModuleCount field.
            for (int i = 0; i < czgComponent.Owner.UpaskInterfaceSettings.SfpModuleCount; i++)
            {
                // Offsets 1 to 6 inside each group hold Control, Setting and the four thresholds.
                // For example, with a group count of 6, module i = 2 reads parameters 13 to 18.
                // Missing values fall back to false, 0 or 0.0.
                czgComponent.SfpParameterList[i].Control = czgLoader.ReadElementParameterAsBool(sectionName, lineInterface,
                                                                                                1 + (settings.SfpElementsGroupCount * i),
                                                                                                false);
                czgComponent.SfpParameterList[i].Setting = czgLoader.ReadElementParameterAsInt(sectionName, lineInterface,
                                                                                               2 + (settings.SfpElementsGroupCount * i),
                                                                                               0);
                czgComponent.SfpParameterList[i].ThresHoldUpErr = czgLoader.ReadElementParameterAsDouble(sectionName, lineInterface,
                                                                                                          3 + (settings.SfpElementsGroupCount * i),
                                                                                                          0);
                czgComponent.SfpParameterList[i].ThresHoldDownErr = czgLoader.ReadElementParameterAsDouble(sectionName, lineInterface,
                                                                                                           4
                                                                                                         + (settings.SfpElementsGroupCount * i),
                                                                                                           0);
                czgComponent.SfpParameterList[i].ThresHoldUpWarn = czgLoader.ReadElementParameterAsDouble(sectionName, lineInterface,
                                                                                                          5
                                                                                                        + (settings.SfpElementsGroupCount * i),
                                                                                                          0);
                czgComponent.SfpParameterList[i].ThresHoldDownWarn = czgLoader.ReadElementParameterAsDouble(sectionName, lineInterface,
                                                                                                            6
                                                                                                          + (settings.SfpElementsGroupCount * i),
                                                                                                            0);
            }
        }
    }
}
