using System;

using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgFunctionalBlockSaveAlgorithm_4_5_0_9 : CzgFunctionalBlockSaveAlgorithm_4_5_0_3
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgFunctionalBlock element)
        {
            base.SaveElementData(elementWriter, element);

            // Runs after the base has written Ru and En into parameters 6 and 7.
            elementWriter.WriteNamedParameterToResource(6, element.Name_Param);
        }

        protected override void SaveLogicElementData(IETALElementWriter elementWriter, CzgFunctionalBlockLogicElement element)
        {
            base.SaveLogicElementData(elementWriter, element);

            if (element.Parent != null)
            {
                var czgSaver = elementWriter.DocumentWriter;
                string componentName = SectionFuncBlockLE;
                // Same key formula as the base, so the name goes to the same record.
                int elementKey = element.Parent.BaseLogicElementIndex + element.Index + 1;
                czgSaver.WriteElementNamedParameterToResource(componentName, elementKey, 1, element.LogicElement.Name_Param);
            }
        }
    }
}
