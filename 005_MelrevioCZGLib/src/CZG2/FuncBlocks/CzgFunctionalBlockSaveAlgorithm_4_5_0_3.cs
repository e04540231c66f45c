using System;

using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgFunctionalBlockSaveAlgorithm_4_5_0_3 : CzgFunctionalBlockSaveAlgorithm
    {
        protected override void SaveLogicElementData(IETALElementWriter elementWriter, CzgFunctionalBlockLogicElement element)
        {
            base.SaveLogicElementData(elementWriter, element);

            if (element.Parent != null)
            {
                var czgSaver = elementWriter.DocumentWriter;
                string componentName = SectionFuncBlockLE;
                // Must match the base key formula so these values land in the same record the base
                // just wrote.
                int elementKey = element.Parent.BaseLogicElementIndex + element.Index + 1;
                czgSaver.WriteElementParameter(componentName, elementKey, 3, element.LogicElement.MinSettingValue);
                czgSaver.WriteElementParameter(componentName, elementKey, 4, element.LogicElement.MaxSettingValue);
            }
        }
    }
}
