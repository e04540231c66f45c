/*
 * Writes a logic element's data as a numbered parameter list, with one subclass per format step.
 * Each override calls its base first and then adds or rewrites parameters, so the most derived
 * class produces the complete layout. Slots 0 to 6 are fixed, the settings fill slots from 7
 * onward, and later fields are placed at offsets from 7 plus the element's setting count. Some
 * steps also change the element while saving: they turn nonzero ProgramLining values into 1 and
 * recompute the ChRom dead-level counts.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;


namespace Melrevio.CZGLib.CZG2.Logic
{
    internal class CzgLogicElementsSaveAlgorithm_4_3_0_0 : CzgLogicElementsSaveAlgorithm_4_1_0_0
    {
        /// <summary>
        /// Writes the base layout: fixed slots 0 to 6, one slot per setting, then the English name
        /// and both descriptions. With 2 settings, those last three land at 9, 10 and 11.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            elementWriter.WriteParameter(0, element.ElementCode);
            elementWriter.WriteParameter(1, element.Name_Param.Ru);
            // The linked protection group's index is written one-based.
            elementWriter.WriteParameter(2, element.LinkedProtectGroup.Maybe(x => x.Index + 1));
            elementWriter.WriteParameter(3, element.SettingChangeable);
            elementWriter.WriteParameter(4, "r");
            elementWriter.WriteParameter(5, "r");
            var settingsCount = element.SettingCount;
            elementWriter.WriteParameter(6, settingsCount);
            foreach (var settingNo in Enumerable.Range(0, settingsCount))
            {
                var setting = element.GetSetting(settingNo);
                // For ProgramLining, any nonzero setting is written as 1. Only the local copy
                // changes, so the element keeps its own value.
                if(element is ProgramLining && setting != 0)
                {
                    setting = 1;
                }
                elementWriter.WriteParameter(
                    7 + settingNo, setting);
            }
            elementWriter.WriteParameter(7 + settingsCount, element.Name_Param.En);
            elementWriter.WriteParameter(7 + settingsCount + 1, element.Descriprion_Param.Ru).
            WriteParameter(7 + settingsCount + 2, element.Descriprion_Param.En);
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_4_0_0 : CzgLogicElementsSaveAlgorithm_4_3_0_0
    {
        /// <summary>
        /// Adds Belonging as an int right after the descriptions, at 7 + settings + 3, which is 12
        /// with 2 settings.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            base.SaveElementData(elementWriter, element);
            var settingsCount = element.SettingCount;
            elementWriter.WriteParameter(
                7 + settingsCount + 3, (int)element.Belonging);
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_4_0_1 : CzgLogicElementsSaveAlgorithm_4_4_0_0
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            base.SaveElementData(elementWriter, element);
            var settingsCount = element.SettingCount;
            // IsFlex is written at the same slot, 7 + settings + 3, that the base step used for
            // Belonging. IsUseInFlexLogic goes in the slot after it.
            elementWriter.WriteParameter(
                7 + settingsCount + 3, element.IsFlex);
            elementWriter.WriteParameter(
                7 + settingsCount + 4, element.IsUseInFlexLogic);
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_5_0_3 : CzgLogicElementsSaveAlgorithm_4_4_0_1
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            base.SaveElementData(elementWriter, element);
            var settingsCount = element.SettingCount;
            // The minimum and maximum setting values follow at offsets +5 and +6, which are 14 and
            // 15 with 2 settings.
            elementWriter.WriteParameter(
                7 + settingsCount + 5, element.MinSettingValue);
            elementWriter.WriteParameter(
                7 + settingsCount + 6, element.MaxSettingValue);
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_5_0_4 : CzgLogicElementsSaveAlgorithm_4_5_0_3
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            base.SaveElementData(elementWriter, element);
            var settingsCount = element.SettingCount;
            // EnableInLAPNU is written at offset +7.
            elementWriter.WriteParameter(
                7 + settingsCount + 7, element.EnableInLAPNU);
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_5_0_7 : CzgLogicElementsSaveAlgorithm_4_5_0_4
    {
        /// <summary>
        /// Rewrites slots 7 onward with keys built from each setting's value parameter, replacing
        /// the plain values written by the base steps, then writes the ChRom dead-level data.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            base.SaveElementData(elementWriter, element);
            var settingsCount = element.SettingCount;
            foreach (var settingNumber in Enumerable.Range(0, settingsCount))
            {
                var setting = element.SettingValue_Params[settingNumber];
                // Unlike the base step, this loop changes the element itself: every nonzero value
                // in a ProgramLining setting is set to 1 before the key is built.
                if(element is ProgramLining)
                {
                    for(var valueIndex = 0; valueIndex < setting.ValuesCount; ++valueIndex)
                    {
                        if(setting.GetValue(valueIndex) != 0)
                            setting.SetValue(valueIndex, 1, true);
                    }
                }

                elementWriter.WriteParameter(7 + settingNumber, SettingGroupsKeyHelper.GetKeyFromValue(setting, 4));
            }

            var chrom = element as ChRom;
            if(chrom != null)
            {
                // The dead-level count list is resized to match the dead-level list. Each count is
                // the number of non-blank comma-separated items, so "1, 2,,3" splits into four
                // pieces, one of them blank, and gives 3.
                chrom.DeadLevelCount_Param.ValuesCount = chrom.DeadLevels_Param.ValuesCount;
                for(var valueIndex = 0; valueIndex < chrom.DeadLevelCount_Param.ValuesCount; ++valueIndex)
                    chrom.DeadLevelCount_Param.SetValue(valueIndex,
                        chrom.DeadLevels_Param.GetValue(valueIndex).
                        Split(',').Count(x => x.Trim() != string.Empty), true);
                var deadLevelCount = chrom.DeadLevelCount_Param;
                // Both ChRom parameters go to the fixed slots 10 and 11 rather than to offsets
                // from the setting count.
                elementWriter.WriteParameter(10, SettingGroupsKeyHelper.GetKeyFromValue(deadLevelCount, 0));
                var deadLevels = chrom.DeadLevels_Param;
                elementWriter.WriteParameter(11, SettingGroupsKeyHelper.GetKeyFromValue(deadLevels, 0));
            }
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_5_0_9 : CzgLogicElementsSaveAlgorithm_4_5_0_7
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            base.SaveElementData(elementWriter, element);

            // Also stores the full name and description parameters as resources, keyed by section
            // and element key. They use the same indices as the Russian name (1) and description
            // (7 + settings + 1).
            var documentWriter = elementWriter.DocumentWriter;
            documentWriter.WriteElementNamedParameterToResource(
                elementWriter.SectionName, elementWriter.ElementKey, 1, element.Name_Param);

            var settingsCount = element.SettingCount;
            documentWriter.WriteElementNamedParameterToResource(
                elementWriter.SectionName, elementWriter.ElementKey,
                7 + settingsCount + 1, element.Descriprion_Param);
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_5_1_1 : CzgLogicElementsSaveAlgorithm_4_5_0_9
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            base.SaveElementData(elementWriter, element);
            var settingsCount = element.SettingCount;
            // SettingVisible is written at offset +8, the last slot, which is 17 with 2 settings.
            elementWriter.WriteParameter(
                7 + settingsCount + 8, element.SettingVisible);
        }
    }
}
