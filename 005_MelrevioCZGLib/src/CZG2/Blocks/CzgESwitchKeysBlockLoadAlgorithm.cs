/*
 * Loads electronic-switch key blocks from an ETAL reader into the component's CZG objects.
 * LoadComponentData sorts the child blocks. Blocks whose ID is not 99, plus ID 99 blocks described
 * as IND blocks, each go through LoadCzgESwitchKeyBlock. The first of those IND blocks also feeds
 * the config's electronic key list through LoadCzgIndBlock. The first ID 99 block goes through
 * LoadCzgLcdBlock when any child block matches a non-IND description. The loaders read rows of a
 * block section and its "_STATES" section through running counters, so the loop order decides
 * which row each value comes from, and AcceptChanges runs once after all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgESwitchKeysBlockLoadAlgorithm : CzgComponentLoadAlgorithm2<CzgESwitchKeysBlockParameters>
    {
        /// <summary>
        /// Block ID that marks the LCD block; such a block is loaded as an ordinary key block only
        /// when its description is an IND block.
        /// </summary>
        private const int LcdId = 99;
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgESwitchKeysBlockParameters component)
        {
            var getConfig = component.Config;

            var allChildBlock = getConfig.BlockList.OfType<CzgESwitchKeysBlock>().ToList();

            //Блоки с ID = 99, которые описаны как IND-блоки
            var blockOnDescAndNoactiveDesc = allChildBlock.Where(x => ((x.LzgBlock as LzgESwitchKeyBlock)?.ID == LcdId) && getConfig.LZGConfig.ESwitchKeyBlocksList.Any(z => x.LzgBlock.Id.Equals(z.Id) && z.IsINDBlock)).ToList();
            // A block whose LzgBlock is not an LzgESwitchKeyBlock gives a null ID, which is not
            // 99, so it is kept here as an ordinary block.
            var lcd = allChildBlock.Where(x => (x.LzgBlock as LzgESwitchKeyBlock)?.ID != LcdId).Concat(blockOnDescAndNoactiveDesc);
            //Есть ли блоки с описанием, не являющимся IND-блоком
            var lcdBlock = allChildBlock.Any(x => getConfig.LZGConfig.ESwitchKeyBlocksList.Any(z => x.LzgBlock.Id.Equals(z.Id) && !z.IsINDBlock));

            foreach (var i in lcd)
                LoadCzgESwitchKeyBlock(czgLoader, i.Name, component, i);

            //Ключи положения LCD, которые правили их на старых версиях SYBENOR2.
            if (blockOnDescAndNoactiveDesc.Any())
                LoadCzgIndBlock(czgLoader, component.Config, blockOnDescAndNoactiveDesc.FirstOrDefault());


            // Only the first ID 99 block is passed to the LCD loader; any further ID 99 blocks are
            // not.
            var blockLcd = allChildBlock.OfType<CzgESwitchKeysBlock>().FirstOrDefault(x => (x.LzgBlock as LzgESwitchKeyBlock)?.ID == LcdId);
            if (lcdBlock && blockLcd != null)
                LoadCzgLcdBlock(czgLoader, blockLcd, component.Config);
            // Runs after every loader, so all values read above become the accepted state of the
            // component.
            component.AcceptChanges();
        }
           
        
        protected virtual void LoadCzgESwitchKeyBlock(IETALReader czgLoader, string componentName, CzgESwitchKeysBlockParameters czgComponent, CzgESwitchKeysBlock blockSettings)
        {
            // Without a config there is nothing to fill, so no rows are read.
            if (czgComponent?.Config == null) return;

            var czgSectionETKBLK = czgLoader.Section(componentName);
            var elementCountETKBLK = czgSectionETKBLK.GetElementsCount();

            // Per-state rows live in a companion section named after the block with a "_STATES"
            // suffix.
            var sectionETKBLK = string.Format("{0}_STATES", componentName);

            // Three independent 1-based row counters: key-position rows of the block section,
            // state rows of the "_STATES" section, and named-resource rows under the block name;
            // each loop below advances only its own counters.
            var indexKeyPosition = 1;
            var indexKeyState = 1;
            var indexParameter = 1;

            //Загрузка дискретных сигналов.
            for (int i = 0; i < blockSettings.CircuitCount; ++i)
            {
                // A null circuit slot is skipped, but its row is still counted in the offset
                // below.
                var circuit = blockSettings.Circuits[i];
                if(circuit == null)
                    continue;

                // Circuits occupy the last CircuitCount elements of the section; with 10 elements
                // and 3 circuits, i = 0, 1, 2 read elements 8, 9, 10.
                var indexElement = elementCountETKBLK - blockSettings.CircuitCount + i + 1;

                var shortName = czgLoader.ReadElementParameterAsString(componentName, elementCountETKBLK - blockSettings.CircuitCount + i + 1, 0, string.Empty);
                var fullName = czgLoader.ReadElementParameterAsString(componentName, elementCountETKBLK - blockSettings.CircuitCount + i + 1, 1, string.Empty);

                circuit.CreateName_Param(shortName, fullName, fullName);

                ((CzgRelayBlockCircuit)circuit).CreateReturnDt_Param(czgLoader.ReadElementParameterAsDouble(componentName, indexElement , 13, 0));
                ((CzgRelayBlockCircuit)circuit).SignalFixing = czgLoader.ReadElementParameterAsBool(blockSettings.Name, indexElement, 14, false);
                ((CzgRelayBlockCircuit)circuit).SignalSettingChangeEnabled = czgLoader.ReadElementParameterAsBool(blockSettings.Name, indexElement, 15, true);
            }

            foreach (ESwitchSectionList section in blockSettings.Section)
            {
                // The type is read from column 8 of the section's first key-position row, before
                // the inner loop advances the counter.
                section.SectionTypes = (SectionTypes)czgLoader.ReadElementParameterAsInt(componentName, indexKeyPosition, 8, 0);
                foreach (ESwitchKeysButtons groupKeyButton in section.ESwitchKeysButton)
                {
                    int indexChildButton = 0;
                    //Обработка версии без названия секции.
                    czgLoader.ReadElementNamedParameterFromResource(blockSettings.Name, indexParameter++, 0, string.Empty, groupKeyButton.SectionButtonKeyName_Param);
                    if (string.IsNullOrWhiteSpace(groupKeyButton.SectionButtonKeyName))
                    {
                        groupKeyButton.SectionButtonKeyName_Param.Ru = czgLoader.ReadElementParameterAsString(componentName, indexKeyPosition, 0, string.Empty);
                        groupKeyButton.SectionButtonKeyName_Param.En = groupKeyButton.SectionButtonKeyName_Param.Es = czgLoader.ReadElementParameterAsString(componentName, indexKeyPosition, 1, string.Empty);
                    }
                    groupKeyButton.ChangeState = czgLoader.ReadElementParameterAsInt(componentName, indexKeyPosition, 7, 0) > 0;
                    // The setter ignores a value equal to the current one or above the button
                    // count; the counter then moves to the next key-position row.
                    groupKeyButton.PositionRadioButton = czgLoader.ReadElementParameterAsInt(componentName, indexKeyPosition++, 10, 0);
                    foreach (var keyButton in groupKeyButton.Buttons)
                    {
                        czgLoader.ReadElementNamedParameterFromResource(blockSettings.Name, indexParameter++, 0, string.Empty, keyButton.NamePositionKey_Param);

                        if (string.IsNullOrWhiteSpace(keyButton.NamePositionKey))
                        {//Обработка версии без названия состояния, до рефакторинга.
                            // The state text is split on "_" and only the part after it is used,
                            // and only when there are exactly two parts; otherwise the name stays
                            // empty.
                            var namePos = czgLoader.ReadElementParameterAsString(sectionETKBLK, indexKeyState, 0, string.Empty).Split('_');
                            var namePosEs = czgLoader.ReadElementParameterAsString(sectionETKBLK, indexKeyState, 1, string.Empty).Split('_');
                            keyButton.NamePositionKey_Param = new LangStringParameter(namePos.Length == 2 ? namePos[1] : string.Empty, namePosEs.Length == 2 ? namePosEs[1] : string.Empty, string.Empty);
                        }

                        keyButton.InpOutPosition = czgLoader.ReadElementParameterAsBool(sectionETKBLK, indexKeyState, 6, false);
                        // Column 6 holds presence and column 7 the LED colour; the state counter
                        // advances once per button.
                        keyButton.ColorLEDIndex = czgLoader.ReadElementParameterAsInt(sectionETKBLK, indexKeyState++, 7, 0);
                        // Marks the button whose zero-based index equals the radio position; with
                        // position 2 the third button is marked.
                        keyButton.StateFirstTurned = indexChildButton.Equals(groupKeyButton.PositionRadioButton);
                        indexChildButton++;
                    }
                }
            }

            // Each section-button group uses one state row and fills only its first button, yet it
            // also advances the key-position counter so the position rows stay aligned.
            foreach (ESwitchSectionList section in blockSettings.SectionButton)
            {
                foreach (var groupKeyButton in section.ESwitchKeysButton)
                {//Обработка версии без названия секции.
                    czgLoader.ReadElementNamedParameterFromResource(blockSettings.Name, indexParameter++, 0, string.Empty, groupKeyButton.SectionButtonKeyName_Param);
                    if (string.IsNullOrWhiteSpace(groupKeyButton.SectionButtonKeyName))
                    {
                        var nameKeyPositionRu = czgLoader.ReadElementParameterAsString(sectionETKBLK, indexKeyState, 0, string.Empty);
                        var nameKeyPositionEs = czgLoader.ReadElementParameterAsString(sectionETKBLK, indexKeyState, 1, string.Empty);
                        groupKeyButton.SectionButtonKeyName_Param = new LangStringParameter(nameKeyPositionRu, nameKeyPositionEs, string.Empty);
                    }
                    groupKeyButton.Buttons[0].InpOutPosition = czgLoader.ReadElementParameterAsBool(sectionETKBLK, indexKeyState, 6, false);
                    groupKeyButton.Buttons[0].ColorLEDIndex = czgLoader.ReadElementParameterAsInt(sectionETKBLK, indexKeyState++, 7, 0);
                    indexKeyPosition++;
                }
            }

            // Circuit names come last among the named-resource rows, after all section groups,
            // their buttons and the section-button groups, so this loop must stay after them.
            foreach (var circuit in blockSettings.Circuits)
            {
                czgLoader.ReadElementNamedParameterFromResource(blockSettings.Name, indexParameter++, 0, string.Empty, circuit.Name_Param);
            }
        }

        protected virtual void LoadCzgLcdBlock(IETALReader czgLoader, CzgESwitchKeysBlock block, CzgConfig2 config)
        {
            ElectronicKeyList eKeyLit = config.ElectronicKeysSettings.ElectronicKeyList;
            if ( eKeyLit == null || block == null) return;
            string czgSectionETKBLK = block.Name;
            string sectionETKBLK = string.Format("{0}_STATES", czgSectionETKBLK);
            // indexKeyState starts at 0 because here it indexes the electronic key list, not a
            // reader row.
            int indexKeyPosition = 1, indexKeyState = 0;
            List<ESwitchKeysButtons> ksButtonList = block.GetSections(false);
            // One electronic key is added per section group without a button type, reading its
            // name from column 0, the change flag from column 7 and the initial state from column
            // 10 of successive position rows.
            for (int i = 0; i < block.GetSectionNoTypeButtonCount; i++)
            {
                eKeyLit.Add(new ElectronicKeyESwitchButton(ksButtonList[i]));
                eKeyLit[i].Name = czgLoader.ReadElementParameterAsString(czgSectionETKBLK, indexKeyPosition, 0, string.Empty);
                eKeyLit[i].ChangeState = czgLoader.ReadElementParameterAsInt(czgSectionETKBLK, indexKeyPosition, 7, 0) > 0;
                eKeyLit[i].CreateCzgParamState(czgLoader.ReadElementParameterAsBool(czgSectionETKBLK, indexKeyPosition++, 10, false));
            }

            // Each circuit owns two state rows: even i gives the active description and the key
            // name, and odd i gives the passive description and moves to the next key. For
            // example, rows 1 and 2 fill key 0 and row 3 starts key 1.
            for (int i = 0; i < block.CountAllCircust*2; i++)
            {
                string[] namePos = czgLoader.ReadElementParameterAsString(sectionETKBLK, i + 1, 0, string.Empty).Split('_');
                string[] namePosEs = czgLoader.ReadElementParameterAsString(sectionETKBLK, i + 1, 1, string.Empty).Split('_');

                // Rows without an "_" separator in both languages are skipped.
                if (namePos.Length < 2 || namePosEs.Length < 2)
                    continue;

                if (i%2 == 0)
                {
                    config.ElectronicKeysSettings.ElectronicKeyList[indexKeyState].CreateCzgParamDescActive(new LangStringParameter(namePos[1], namePosEs[1], string.Empty));
                    eKeyLit[indexKeyState].CreateCzgParamName(new LangStringParameter(namePos[0], namePosEs[0], string.Empty));
                }
                else
                {
                    config.ElectronicKeysSettings.ElectronicKeyList[indexKeyState++].CreateCzgParamDescPassive(new LangStringParameter(namePos[1], namePosEs[1], string.Empty));
                }
            }
            // Both counters restart at 1 for a second pass over the same rows, which now fills the
            // block's own buttons.
            int indexKeyStates = 1;
            indexKeyPosition = 1;

            foreach (ESwitchSectionList items in block.Section)
            {
                foreach (var keyButton in items.ESwitchKeysButton)
                {
                    int indexChildButton = 0;
                    // Groups are matched to electronic keys by order: the n-th group takes key n-1
                    // and copies its name.
                    var keyFromEk = config.ElectronicKeysSettings.ElectronicKeyList[indexKeyPosition - 1];
                    keyButton.PositionRadioButton = czgLoader.ReadElementParameterAsInt(czgSectionETKBLK, indexKeyPosition++, 10, 0);
                    keyButton.SectionButtonKeyName_Param = new LangStringParameter(keyFromEk.EKeyName_param.Ru, keyFromEk.EKeyName_param.En, keyFromEk.EKeyName_param.Es);
                    foreach (var child in keyButton.Buttons)
                    {
                        string[] namePos = czgLoader.ReadElementParameterAsString(sectionETKBLK, indexKeyStates, 0, string.Empty).Split('_');
                        string[] namePosEs = czgLoader.ReadElementParameterAsString(sectionETKBLK, indexKeyStates, 1, string.Empty).Split('_');

                        // "name_position" text is split into the full name (part 0) and the
                        // position name (part 1); other shapes leave both unchanged.
                        if (namePos.Length == 2 && namePosEs.Length == 2)
                        {
                            child.NamePositionKey_Param = new LangStringParameter(namePos[1], namePosEs[1], string.Empty);
                            child.FullName_Param = new LangStringParameter(namePos[0], namePosEs[0], string.Empty);
                        }
                        // Presence is read from column 9 of the block section at the state index,
                        // while the colour below comes from column 7 of the "_STATES" section.
                        child.InpOutPosition = czgLoader.ReadElementParameterAsBool(czgSectionETKBLK, indexKeyStates, 9, false);
                        child.ColorLEDIndex = czgLoader.ReadElementParameterAsInt(sectionETKBLK, indexKeyStates++, 7, 0);
                        child.StateFirstTurned = indexChildButton.Equals(keyButton.PositionRadioButton);
                        indexChildButton++;
                    }
                }
                // After the inner loop the counter is one past the section's last group, so the
                // type is read from that last group's row.
                items.SectionTypes = (SectionTypes)czgLoader.ReadElementParameterAsInt(czgSectionETKBLK, indexKeyPosition - 1, 8, 0);
            }
        }

        /// <summary>
        /// Читает ключи которые попали в блок ID 99, но это ключи положения LCD (в процесе правки SYBENOR 2 чтобы не сломалось, были положены в блок LCD)
        /// </summary>
        /// <param name="czgLoader"></param>
        /// <param name="config"></param>
        /// <param name="blockSettings"></param>
        protected virtual void LoadCzgIndBlock(IETALReader czgLoader, CzgConfig2 config, CzgESwitchKeysBlock blockSettings)
        {
            // No reader rows are read; each key group of the block becomes one electronic key
            // appended to the config list.
            foreach (var items in blockSettings.Section)
            {
                foreach (var keyButton in items.ESwitchKeysButton)
                    config.ElectronicKeysSettings.ElectronicKeyList.Add(new ElectronicKeyESwitchButton(keyButton));
            }
        }
    }
}
