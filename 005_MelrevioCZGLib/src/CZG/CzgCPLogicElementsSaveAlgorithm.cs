/*
 * Writes a configuration's logic elements into an ETAL section. It first writes a count part
 * holding the total number of setting rows, then a settings part with one keyed row per setting.
 * SaveComponentData drives the pass: first over the main list's elements that have settings, then
 * over every logic element of every functional block. It threads one running key through
 * SaveSettingParams so row keys stay sequential across both passes. SaveElementData adds the name
 * resource, and only main-list elements get it.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.ETAL;

using System.Globalization;
using System.Linq;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Saves a CzgCPLogicElementsList of CzgLogicElement2 items by overriding the list-component
    /// save hooks.
    /// </summary>
    class CzgCPLogicElementsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgCPLogicElementsList, CzgLogicElement2>
    {
        const string countParamName = "CpLogicElementsCount";
        /// <summary>
        /// Returns without writing anything when the component or its owning config is null. The
        /// count part is opened and filled before the settings part, so the total precedes all
        /// rows.
        /// </summary>
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgCPLogicElementsList component)
        {
            CzgConfig2 config = component?.Owner;
            if (config == null)
                return;

            IETALWriter w = componentWriter.DocumentWriter;
            string secName = componentWriter.SectionName;

            // The total written below is the only value of this part, at index 0.
            w.NewComponentPart(secName, countParamName);

            //подсчитываем количество элементов настройки
            CZG2.FuncBlocks.CzgFunctionalBlockList fbList = config.FunctionalBlocksSL;
            // Settings of block logic elements are summed over every block, and a null block list
            // contributes zero.
            int fbCollectSettings = fbList != null
                ? fbList.SelectMany(fb => fb.LogicElements).Sum(le => le.LogicElement.SettingCount)
                : 0;

            // Main-list elements with no settings are dropped, so they get neither setting rows
            // nor a name resource.
            var _l = component.Where(x => x.SettingCount > 0).ToList();

            // The count adds main-list settings to block-element settings. A main-list pulse
            // generator with two settings counts twice here and writes two rows.
            w.WriteElementParameter(secName, countParamName, 0, _l.Sum(x => x.SettingCount) + fbCollectSettings);

            // Setting rows go in a second part of the same section, after the count.
            w.NewComponentPart(secName, "CpLESettings");
            AlignParameters(w, secName);

            // Row keys start at 1 and are shared across both passes through the ref parameter. For
            // example, two single-setting main elements take keys 1 and 2, so the first block
            // element starts at 3.
            int key = 1;
            foreach (CzgLogicElement2 elementNode in _l)
            {
                SaveSettingParams(componentWriter, elementNode, ref key);
                // The name resource is written under the key from GetElementKey, not under the row
                // key used for the settings.
                SaveElementData(componentWriter.WriteElement(GetElementKey(elementNode)), elementNode);
            }

            // Without a block list, only main-list rows are written.
            if (fbList == null)
                return;

            fbList.ToList().ForEach(fb =>
            {
                fb.LogicElements.ToList().ForEach(le =>
                {
                    // Block elements get fbNum = block Index + 1 and an element number placed
                    // after the whole main list, counted before filtering. With 5 main elements,
                    // the block with Index 0 gives fbNum 1 and number 6 to each of its elements.
                    // Block elements are not filtered by SettingCount here.
                    SaveSettingParams(componentWriter, le.LogicElement, ref key, fb.Index + 1, component.Count + fb.Index + 1);
                });
            });
        }

        /// <summary>
        /// Writes the setting rows for one element, advancing key by one per row. An fbNum of 0
        /// marks a main-list element, and an elementNum of 0 means the number comes from the
        /// element's own Index + 1.
        /// </summary>
        protected virtual void SaveSettingParams(IETALSectionWriter componentWriter, CzgLogicElement2 element, ref int key, int fbNum = 0, int elementNum = 0)
        {
            IETALElementWriter elementWriter = null;
            // The first row key is taken before the type is tested, so every element reaching this
            // method uses at least one key.
            elementWriter = componentWriter.WriteElement((key++).ToString(CultureInfo.InvariantCulture));


            // For example, a main-list element with Index 2 gets number 3.
            int elNum = elementNum == 0 ? (element.Index + 1) : elementNum;

            // Delay, ProgramLining, MonostableConstant, Counter and AnalogConstant each write the
            // same thirteen columns from the single SettingValue_Param. Column 3 is always 2, and
            // column 12 is the block number.
            if (element is Delay)
            {
                elementWriter.WriteParameter(0, element.ElementCode);
                elementWriter.WriteParameter(1, elNum);
                elementWriter.WriteParameter(2, element.SettingCount);
                elementWriter.WriteParameter(3, 2);
                elementWriter.WriteParameter(4, element.Name);
                elementWriter.WriteParameter(5, element.Descriprion_Param.Ru);
                elementWriter.WriteParameter(6, element.Descriprion_Param.En);
                elementWriter.WriteParameter(7, (int)element.Belonging);
                elementWriter.WriteParameter(8, element.SettingChangeable);
                elementWriter.WriteParameter(9, SettingGroupsKeyHelper.GetKeyFromValue<double>(element.SettingValue_Param, 4));
                elementWriter.WriteParameter(10, element.MinSettingValue, 0);
                elementWriter.WriteParameter(11, element.MaxSettingValue, 0);
                elementWriter.WriteParameter(12, fbNum);
            }
            else if (element is ProgramLining)
            {
                elementWriter.WriteParameter(0, element.ElementCode);
                elementWriter.WriteParameter(1, elNum);
                elementWriter.WriteParameter(2, element.SettingCount);
                elementWriter.WriteParameter(3, 2);
                elementWriter.WriteParameter(4, element.Name);
                elementWriter.WriteParameter(5, element.Descriprion_Param.Ru);
                elementWriter.WriteParameter(6, element.Descriprion_Param.En);
                elementWriter.WriteParameter(7, (int)element.Belonging);
                elementWriter.WriteParameter(8, element.SettingChangeable);
                elementWriter.WriteParameter(9, SettingGroupsKeyHelper.GetKeyFromValue<double>(element.SettingValue_Param, 4));
                elementWriter.WriteParameter(10, element.MinSettingValue, 0);
                elementWriter.WriteParameter(11, element.MaxSettingValue, 0);
                elementWriter.WriteParameter(12, fbNum);
            }
            else if (element is MonostableConstant)
            {
                elementWriter.WriteParameter(0, element.ElementCode);
                elementWriter.WriteParameter(1, elNum);
                elementWriter.WriteParameter(2, element.SettingCount);
                elementWriter.WriteParameter(3, 2);
                elementWriter.WriteParameter(4, element.Name);
                elementWriter.WriteParameter(5, element.Descriprion_Param.Ru);
                elementWriter.WriteParameter(6, element.Descriprion_Param.En);
                elementWriter.WriteParameter(7, (int)element.Belonging);
                elementWriter.WriteParameter(8, element.SettingChangeable);
                elementWriter.WriteParameter(9, SettingGroupsKeyHelper.GetKeyFromValue<double>(element.SettingValue_Param, 4));
                elementWriter.WriteParameter(10, element.MinSettingValue, 0);
                elementWriter.WriteParameter(11, element.MaxSettingValue, 0);
                elementWriter.WriteParameter(12, fbNum);
            }
            else if (element is PulseGenerator || element is ChRom)
            {
                // PulseGenerator and ChRom write one row per setting, each taking its own value
                // from SettingValue_Params[i] while the other columns repeat. With key 3 and
                // SettingCount 2, rows 3 and 4 are written and key ends at 5. With SettingCount 0
                // the loop does nothing, and the row opened above gets no parameters.
                for (int i = 0; i < element.SettingCount; i++)
                {
                    // Row 0 reuses the writer opened before the type test, and each later setting
                    // opens a new row.
                    if (i > 0)
                        elementWriter = componentWriter.WriteElement((key++).ToString(CultureInfo.InvariantCulture));

                    elementWriter.WriteParameter(0, element.ElementCode);
                    elementWriter.WriteParameter(1, elNum);
                    elementWriter.WriteParameter(2, element.SettingCount);
                    elementWriter.WriteParameter(3, 2);
                    elementWriter.WriteParameter(4, element.Name);
                    elementWriter.WriteParameter(5, element.Descriprion_Param.Ru);
                    elementWriter.WriteParameter(6, element.Descriprion_Param.En);
                    elementWriter.WriteParameter(7, (int)element.Belonging);
                    elementWriter.WriteParameter(8, element.SettingChangeable);
                    elementWriter.WriteParameter(9, SettingGroupsKeyHelper.GetKeyFromValue<double>(element.SettingValue_Params[i], 4));
                    elementWriter.WriteParameter(10, element.MinSettingValue, 0);
                    elementWriter.WriteParameter(11, element.MaxSettingValue, 0);
                    elementWriter.WriteParameter(12, fbNum);
                }
            }
            else if (element is Counter)
            {
                elementWriter.WriteParameter(0, element.ElementCode);
                elementWriter.WriteParameter(1, elNum);
                elementWriter.WriteParameter(2, element.SettingCount);
                elementWriter.WriteParameter(3, 2);
                elementWriter.WriteParameter(4, element.Name);
                elementWriter.WriteParameter(5, element.Descriprion_Param.Ru);
                elementWriter.WriteParameter(6, element.Descriprion_Param.En);
                elementWriter.WriteParameter(7, (int)element.Belonging);
                elementWriter.WriteParameter(8, element.SettingChangeable);
                elementWriter.WriteParameter(9, SettingGroupsKeyHelper.GetKeyFromValue<double>(element.SettingValue_Param, 4));
                elementWriter.WriteParameter(10, element.MinSettingValue, 0);
                elementWriter.WriteParameter(11, element.MaxSettingValue, 0);
                elementWriter.WriteParameter(12, fbNum);
            }
            else if (element is AnalogConstant)
            {
                elementWriter.WriteParameter(0, element.ElementCode);
                elementWriter.WriteParameter(1, elNum);
                elementWriter.WriteParameter(2, element.SettingCount);
                elementWriter.WriteParameter(3, 2);
                elementWriter.WriteParameter(4, element.Name);
                elementWriter.WriteParameter(5, element.Descriprion_Param.Ru);
                elementWriter.WriteParameter(6, element.Descriprion_Param.En);
                elementWriter.WriteParameter(7, (int)element.Belonging);
                elementWriter.WriteParameter(8, element.SettingChangeable);
                elementWriter.WriteParameter(9, SettingGroupsKeyHelper.GetKeyFromValue<double>(element.SettingValue_Param, 4));
                elementWriter.WriteParameter(10, element.MinSettingValue, 0);
                elementWriter.WriteParameter(11, element.MaxSettingValue, 0);
                elementWriter.WriteParameter(12, fbNum);
            }
        }

        /// <summary>
        /// Writes only the element's name parameter, as a resource under this element's section and
        /// key at the LEName index.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
            IETALWriter w = elementWriter.DocumentWriter;
            w.WriteElementNamedParameterToResource(elementWriter.SectionName, elementWriter.ElementKey, (int)LanguageElementParameterIndex.LEName, element.Name_Param);
        }
    }
}
