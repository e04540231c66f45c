/*
 * Writes the electronic switch key blocks of a configuration to an ETAL document. Each block gets
 * one numbered element per key section, section button and relay circuit, plus a companion
 * "<name>_STATES" component with rows for key positions. SaveComponentData decides which blocks
 * take the general path and whether the separate LCD path, driven by the electronic key list, runs
 * once for the whole configuration. Both paths keep counters that must advance in step: index
 * numbers elements within a component, and firstKey gives each section the 1-based number of its
 * first key in the states list. Element order follows key sections, then section buttons, then
 * circuits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.Archiver;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
// ReSharper disable SuggestBaseTypeForParameter

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Only SaveComponentData is overridden here; the two protected virtual methods let a derived
    /// algorithm change how either kind of block is written.
    /// </summary>
    internal class CzgESwitchKeysBlockSaveAlgorithm : CzgComponentSaveAlgorithm<CzgESwitchKeysBlockParameters>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgESwitchKeysBlockParameters czgComponent)
        {
            IETALWriter saver = componentWriter.DocumentWriter;

            CzgConfig2 config = czgComponent.Config;
            // A block is kept unless its LZG block has ID 99 and its grouped sections, looked up
            // by Id - 1, have no multi-bit section. A block whose LzgBlock is not an
            // LzgESwitchKeyBlock yields null, which is not 99, so it is kept.
            IEnumerable<CzgESwitchKeysBlock> blocksToSave =
                config.BlockList
                      .OfType<CzgESwitchKeysBlock>()
                      .Where(x => (x.LzgBlock as LzgESwitchKeyBlock)?.ID != 99
                                  || config.LZGConfig.ESwitchKeyBlocksList.GroupedSections[x.LzgBlock.Id - 1]
                                           .Any(z => z.SectionTypes == SectionTypes.EscMultipleBits));
            foreach (CzgESwitchKeysBlock block in blocksToSave)
                SaveESwitchKeyBlocks(saver, block);

            // The LCD path runs once per configuration when any ID 99 block has a one-bit section,
            // so an ID 99 block with both section kinds is written by both paths.
            if (config.BlockList.Any(
                x => (x.LzgBlock as LzgESwitchKeyBlock)?.ID == 99
                     && config.LZGConfig.ESwitchKeyBlocksList.GroupedSections[x.LzgBlock.Id - 1]
                              .Any(z => z.SectionTypes == SectionTypes.EscOneBit)))
                SaveLcdESwitchKeyBlocks(saver, config);
        }

        /// <summary>
        /// Сохранить не-ЖК БКЭ.
        /// </summary>
        protected virtual void SaveESwitchKeyBlocks([NotNull] IETALWriter saver, [NotNull] CzgESwitchKeysBlock eSwitchKeys)
        {
            // index is shared by key sections, section buttons and circuits in that order, so a
            // block's element numbers run on without gaps across all three loops.
            int index = 1;
            int firstKey = 1;
            // The code treats ID 99 as the LCD block (lcd); for such a block keyCount stays 0.
            bool lcd = (eSwitchKeys.LzgBlock as LzgESwitchKeyBlock)?.ID == 99;
            int keyCount = 0;
            if (!lcd)
            {
                int keyCountLcd = eSwitchKeys.Owner.ESwitchKeysBlocksLcd?.FirstOrDefault()?.Section.FirstOrDefault()?.ESwitchKeysButton.Count ?? 0;
                CzgESwitchKeysBlock notLcdBlock = eSwitchKeys.Owner.ESwitchKeysBlocksNotLcd?.FirstOrDefault();
                // keyCount offsets the command numbers written below. It is the button count of
                // the first section of the first LCD block, plus the button total of the first
                // non-LCD block unless this block is that one. Example: 4 LCD keys and a first
                // non-LCD block of 3 + 2 keys give offset 4 for that block and 9 for any later
                // one.
                keyCount = keyCountLcd + (eSwitchKeys.Equals(notLcdBlock) ? 0 : notLcdBlock?.Section.Sum(sec => sec.ESwitchKeysButton.Count) ?? 0);
            }

            eSwitchKeys.Section.Each(eSwitchSectionList => eSwitchSectionList.ESwitchKeysButton.Each(keyButtons =>
            {
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName, keyButtons.SectionButtonKeyName_Param.Ru);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName_en, keyButtons.SectionButtonKeyName_Param.En);
                // A section that can change state gets command number index + keyCount, e.g.
                // element 3 with keyCount 9 gets 12; otherwise 0.
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.ObtainStateCommandN, keyButtons.ChangeState ? index + keyCount : 0);
                // Section types other than these two write no EnableInOutState value.
                switch (eSwitchSectionList.SectionTypes)
                {
                    case SectionTypes.EscOneBit:
                        saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.EnableInOutState, 0);
                        break;
                    case SectionTypes.EscMultipleBits:
                        saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.EnableInOutState, 1);
                        break;
                }
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountButtonEnable, keyButtons.CountButtonsEnable > 0 ? 1 : 0);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.PossitionRadioButton, keyButtons.PositionRadioButton);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountKeyInSection, keyButtons.Buttons.Count);
                // index advances on this last write only, so every parameter above shares one
                // element number. firstKey then moves past this section's keys: sections of 3 and
                // 2 keys get first keys 1 and 4.
                saver.WriteElementParameter(eSwitchKeys.Name, index++, (UInt16)CzgESwitchKeysBlockParameters.Id.FirstKey, firstKey);
                firstKey += keyButtons.Buttons.Count;
            }));

            // Section buttons continue the numbering, marked with EnableInOutState 2 and no state
            // command.
            eSwitchKeys.SectionButton.Each(sectionButton => sectionButton.ESwitchKeysButton.Each(keyButtons =>
            {
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName, keyButtons.SectionButtonKeyName_Param.Ru);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName_en, keyButtons.SectionButtonKeyName_Param.En);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.ObtainStateCommandN, 0);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.EnableInOutState, 2);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountButtonEnable, keyButtons.CountButtonsEnable > 0 ? 1 : 0);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.PossitionRadioButton, keyButtons.PositionRadioButton);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountKeyInSection, keyButtons.Buttons.Count);
                saver.WriteElementParameter(eSwitchKeys.Name, index++, (UInt16)CzgESwitchKeysBlockParameters.Id.FirstKey, firstKey);
                firstKey += keyButtons.Buttons.Count;
            }));

            // Relay circuits are written as one-key elements with state 3, the circuit name in
            // both languages, and return time in milliseconds. They write no FirstKey and leave
            // firstKey unchanged.
            foreach (CzgRelayBlockCircuit circust in eSwitchKeys.Circuits.OfType<CzgRelayBlockCircuit>())
            {
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName, circust.Name);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName_en, circust.Name);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.ObtainStateCommandN, 0);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.EnableInOutState, 3);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountButtonEnable, 
                    1);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.PossitionRadioButton, 0);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountKeyInSection,
                    1);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.ReturnDt, circust.ReturnDt.TotalMilliseconds);
                saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.SignalFixing, circust.SignalFixing);
                saver.WriteElementParameter(eSwitchKeys.Name, index++, (UInt16)CzgESwitchKeysBlockParameters.Id.SignalSettingChangeEnabled, circust.SignalSettingChangeEnabled);
            }

            // The states component restarts element numbering at 1. indexResources numbers
            // resource entries of the block component: one per section name, one per key position
            // name and one per circuit.
            index = 1;
            int indexResources = 1;
            string blockStatesName = string.Format("{0}_STATES", eSwitchKeys.Name);
            saver.NewComponentPart(blockStatesName, @"ESwitchKeyStates");
            saver.SetComponentType(blockStatesName, @"BlockBits2");
            eSwitchKeys.Section.Each(eSwitchSectionList => eSwitchSectionList.ESwitchKeysButton.Each(keyButtons =>
            {
                saver.WriteElementNamedParameterToResource(eSwitchKeys.Name, indexResources++, 0, keyButtons.SectionButtonKeyName_Param);
                keyButtons.Buttons.Each(button =>
                {
                    saver.WriteElementNamedParameterToResource(eSwitchKeys.Name, indexResources++, 0, button.NamePositionKey_Param);
                    // Each position row is named section_position in each language; parameters 6
                    // and 7 carry the button's InpOutPosition and ColorLEDIndex.
                    saver.WriteElementParameter(blockStatesName, index, 0, keyButtons.SectionButtonKeyName_Param.Ru + "_" + button.NamePositionKey_Param.Ru);
                    saver.WriteElementParameter(blockStatesName, index, 1, keyButtons.SectionButtonKeyName_Param.En + "_" + button.NamePositionKey_Param.En);
                    saver.WriteElementParameter(blockStatesName, index, 6, button.InpOutPosition);
                    saver.WriteElementParameter(blockStatesName, index++, 7, button.ColorLEDIndex);
                });
            }));

            // Section button rows carry only the section name, and unlike key sections no resource
            // entry is written per button.
            eSwitchKeys.SectionButton.Each(section => section.ESwitchKeysButton.Each(keyButton =>
           {
               saver.WriteElementNamedParameterToResource(eSwitchKeys.Name, indexResources++, 0, keyButton.SectionButtonKeyName_Param);
               keyButton.Buttons.Each(button =>
               {
                   saver.WriteElementParameter(blockStatesName, index, 0, keyButton.SectionButtonKeyName_Param.Ru);
                   saver.WriteElementParameter(blockStatesName, index, 1, keyButton.SectionButtonKeyName_Param.En);
                   saver.WriteElementParameter(blockStatesName, index, 6, button.InpOutPosition);
                   saver.WriteElementParameter(blockStatesName, index++, 7, button.ColorLEDIndex);
               });
           }));

            // Circuits get resource entries but no rows in the states component.
            foreach (CzgDigitalBlockCircuit circust in eSwitchKeys.Circuits)
                saver.WriteElementNamedParameterToResource(eSwitchKeys.Name, indexResources++, 0, circust.Name_Param);
        }

        /// <summary>
        /// Сохранить ЖК БКЭ.
        /// </summary>
        protected virtual void SaveLcdESwitchKeyBlocks([NotNull] IETALWriter saver, [NotNull] CzgConfig2 config)
        {
            // Only the first LCD block is written; nothing is written when there is none or the
            // electronic key list is null.
            CzgESwitchKeysBlock eSwitchKeys = config.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault();
            ElectronicKeyList eKeys = config.ElectronicKeysSettings.ElectronicKeyList;
            if (eSwitchKeys == null || eKeys == null) return;
            // Default names come from the first grouped section of this block's LZG entry; with
            // none, the key elements are skipped but the states component is still written.
            var groupedsect = config.LZGConfig.ESwitchKeyBlocksList.GroupedSections[eSwitchKeys.LzgBlock.Id - 1].FirstOrDefault();
            var defNamesList = groupedsect?.DefaultNameList.ToList();

            int index = 1;
            int firstKey = 1;
            if (defNamesList != null && defNamesList.Any())
            {
                // One element per electronic key, named by the default name at the same position.
                // A key that can change state gets command number j + 1. Each key counts as a
                // one-key section, and firstKey advances by 2 per key, giving 1, 3, 5.
                for (int j = 0; j < eKeys.Count; j++)
                {
                    saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName, defNamesList[j].Name_Param.Ru);
                    saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.KeySectionName_en, defNamesList[j].Name_Param.En);
                    saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.ObtainStateCommandN, eKeys[j].ChangeState ? j + 1 : 0);
                    saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.EnableInOutState, 0);
                    // Written as a bool from button j of the first section; with no section the
                    // lifted comparison on null gives false.
                    saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountButtonEnable, 
                        eSwitchKeys.Section.FirstOrDefault()?.ESwitchKeysButton[j].CountButtonsEnable > 0);
                    saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.PossitionRadioButton, eKeys[j].State);
                    saver.WriteElementParameter(eSwitchKeys.Name, index, (UInt16)CzgESwitchKeysBlockParameters.Id.CountKeyInSection, 1);
                    saver.WriteElementParameter(eSwitchKeys.Name, index++, (UInt16)CzgESwitchKeysBlockParameters.Id.FirstKey, firstKey);
                    firstKey += 2;
                }
            }

            index = 1;
            string blockStatesName = string.Format("{0}_STATES", eSwitchKeys.Name);
            saver.NewComponentPart(blockStatesName, @"ESwitchKeyStates");
            saver.SetComponentType(blockStatesName, @"BlockBits2");

            int j1 = 0;
            // Two rows per circuit: even i writes the active description, odd i the passive one
            // and then moves j1 on, so rows 1 and 2 belong to key 0 and rows 3 and 4 to key 1.
            for (int i = 0; i < eSwitchKeys.CountAllCircust * 2; i++)
            {
                if (i % 2 == 0)
                {
                    saver.WriteElementParameter(blockStatesName, index, 0, string.Format("{0}_{1}", eKeys[j1].EKeyName_param.Ru, eKeys[j1].DescActive_Param.Ru));
                    saver.WriteElementParameter(blockStatesName, index, 1, string.Format("{0}_{1}", eKeys[j1].EKeyName_param.En, eKeys[j1].DescActive_Param.En));
                }
                else
                {
                    saver.WriteElementParameter(blockStatesName, index, 0, string.Format("{0}_{1}", eKeys[j1].EKeyName_param.Ru, eKeys[j1].DescPassive_Param.Ru));
                    saver.WriteElementParameter(blockStatesName, index, 1, string.Format("{0}_{1}", eKeys[j1].EKeyName_param.En, eKeys[j1].DescPassive_Param.En));
                    j1++;
                }
                // Parameter 6 counts the buttons of key i / 2 in the first section whose
                // InpOutPosition is true, or 0 without a section; both rows of a key get the same
                // count, and parameter 7 is written as 0.
                saver.WriteElementParameter(blockStatesName, index, 6, eSwitchKeys.Section.FirstOrDefault()?.ESwitchKeysButton[i / 2].Buttons.Count(x => x.InpOutPosition) ?? 0);
                saver.WriteElementParameter(blockStatesName, index++, 7, 0);
            }
        }
    }
}
