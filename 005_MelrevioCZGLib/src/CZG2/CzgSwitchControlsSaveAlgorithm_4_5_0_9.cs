/*
 * Extends the save chain in a fixed order: the base chain, then switch names written to resources,
 * then four substitution sign references per switch in that switch's slots.
 * SaveSwitchControlsResources is virtual and is the counterpart of LoadSwitchControlsResources.
 */
using System;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Matrix;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsSaveAlgorithm_4_5_0_9 : CzgSwitchControlsSaveAlgorithm_4_5_0_3
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            // The base save has already put the Russian name as plain text under SwitchNameRus in
            // each first slot. This call writes the name parameter to resources under that same
            // key and slot.
            SaveSwitchControlsResources(componentWriter, czgComponent);

            var czgSwitchCount = czgComponent.Count;

            var documentWriter = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            for (int sw = 0; sw < czgSwitchCount; sw++)
            {
                var elementIndex = sw << 2;
                for (var j = 0; j < 4; j++)
                {
                    // Switch 1, slot 2 gives element 6.
                    var tempElementIndex = elementIndex + j;
                    // Each of the four slots of a switch receives the value from its own entry,
                    // as the loader reads each slot into its own entry.
                    documentWriter.WriteElementParameter(sectionName, "SubstitutionSignIdx", tempElementIndex, czgComponent[sw].SubstitutionSignIndexes[j] is CzgImos2 ? (czgComponent[sw].SubstitutionSignIndexes[j] as CzgImos2).Index + 1 : 0);
                    documentWriter.WriteElementParameter(sectionName, "EnableOpenIdx", tempElementIndex, czgComponent[sw].EnableOpenIndexes[j] is CzgImos2 ? (czgComponent[sw].EnableOpenIndexes[j] as CzgImos2).Index + 1 : 0);
                    documentWriter.WriteElementParameter(sectionName, "EnableCloseIdx", tempElementIndex, czgComponent[sw].EnableCloseIndexes[j] is CzgImos2 ? (czgComponent[sw].EnableCloseIndexes[j] as CzgImos2).Index + 1 : 0);
                }
            }
        }

        protected virtual void SaveSwitchControlsResources(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
        {
            var czgSwitchCount = czgComponent.Count;

            var documentWriter = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            for (int sw = 0; sw < czgSwitchCount; sw++)
            {
                // The whole SwitchName_param object is passed, and the loader reads it back into
                // that same parameter from the first slot.
                documentWriter.WriteElementNamedParameterToResource(sectionName, "SwitchNameRus", sw << 2, czgComponent[sw].SwitchName_param);
            }
        }
    }
}
