/*
 * Writes each functional block as an element with eight parameters: version, 1-based library and
 * protect-group indexes, three fixed "r" values, then the Russian and English names. While saving
 * a block, it also writes that block's logic elements into the FunctionalBlockLE section. Their
 * keys run 1-based across all blocks, so the loader can match records to logic elements by
 * position. AlignParameters sets column alignment for both sections.
 */
using System;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgFunctionalBlockSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgFunctionalBlockList, CzgFunctionalBlock>
    {
        /// <summary>
        /// Same section name that the load algorithm reads.
        /// </summary>
        protected virtual string SectionFuncBlockLE
        {
            get { return "FunctionalBlockLE"; }
        }
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgFunctionalBlock element)
        {
            var writer = elementWriter.DocumentWriter;
            var section = elementWriter.SectionName;
            var key = elementWriter.ElementKey;
            // Parameters 1 and 2 are written 1-based with 0 for none, which the loader turns back
            // into indexes by subtracting 1.
            writer.WriteElementParameter(section, key, 0, element.Version);
            writer.WriteElementParameter(section, key, 1, element.LzgBlockIndexForSaving);
            writer.WriteElementParameter(section, key, 2, element.ProtectGroupIndexForSaving);
            // Parameters 3 to 5 are the constant "r"; the block loader does not read them.
            writer.WriteElementParameter(section, key, 3, "r");
            writer.WriteElementParameter(section, key, 4, "r");
            writer.WriteElementParameter(section, key, 5, "r");
            writer.WriteElementParameter(section, key, 6, element.Name_Param.Ru);
            writer.WriteElementParameter(section, key, 7, element.Name_Param.En);

            // Logic-element records are written as each block is saved, so the FunctionalBlockLE
            // section fills in block order.
            foreach (CzgFunctionalBlockLogicElement le in element.LogicElements)
                SaveLogicElementData(elementWriter, le);
        }

        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);

            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Right);
            saver.SetElementParameterAlignment(componentName, 2, ETALParameterAlignment.Right);
            saver.SetElementParameterAlignment(componentName, 3, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 4, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 5, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 6, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 7, ETALParameterAlignment.Left);

            AlignParametersLogicElemets(saver, SectionFuncBlockLE);
        }

        #region LogicElements
        protected virtual void SaveLogicElementData(IETALElementWriter elementWriter, CzgFunctionalBlockLogicElement element)
        {
            // A logic element with no parent block writes nothing.
            if (element.Parent != null)
            {
                IETALWriter czgSaver = elementWriter.DocumentWriter;
                string componentName = SectionFuncBlockLE;
                // Gives a key that is global across blocks. E.g. if earlier blocks hold 5 logic
                // elements and this element's Index is 1, the key is 7.
                int elementKey = element.Parent.BaseLogicElementIndex + element.Index + 1;
                czgSaver.WriteElementParameter(componentName, elementKey, 0, element.CzgBlockIndexForSaving);
                czgSaver.WriteElementParameter(componentName, elementKey, 1, element.LogicElement.Name_Param.Ru);
                czgSaver.WriteElementParameter(componentName, elementKey, 2, element.LogicElement.Name_Param.En);
                czgSaver.WriteElementParameter(componentName, elementKey, 3, "r");
                czgSaver.WriteElementParameter(componentName, elementKey, 4, "r");
                czgSaver.WriteElementParameter(componentName, elementKey, 5, "r");
                // The type is written as its integer value, which the loader casts back from
                // parameter 6.
                czgSaver.WriteElementParameter(componentName, elementKey, 6, ((int)element.ElementType));
                czgSaver.WriteElementParameter(componentName, elementKey, 7, element.LogicElement.SettingChangeable);
                // The count comes first and the values follow from parameter 9, the same layout
                // the loader expects.
                czgSaver.WriteElementParameter(componentName, elementKey, 8, element.LogicElement.SettingCount);
                0
                    .UpTo(element.LogicElement.SettingCount - 1)
                    .Each(index => czgSaver.WriteElementParameter(
                        componentName, elementKey, 9 + index, element.LogicElement.GetSetting(index)));
            }
        }
        protected virtual void AlignParametersLogicElemets(IETALWriter saver, string componentName)
        {
            // The base version is called here, because calling the overridden AlignParameters
            // would call this method again and never end.
            base.AlignParameters(saver, componentName);

            saver.SetElementParameterAlignment(SectionFuncBlockLE, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 1, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 2, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 3, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 4, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 5, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 6, ETALParameterAlignment.Left);
            // Only parameters 0 to 8 get an alignment here; setting values from 9 on get none from
            // this method.
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 7, ETALParameterAlignment.Right);
            saver.SetElementParameterAlignment(SectionFuncBlockLE, 8, ETALParameterAlignment.Right);
        }
        #endregion
    }
}
