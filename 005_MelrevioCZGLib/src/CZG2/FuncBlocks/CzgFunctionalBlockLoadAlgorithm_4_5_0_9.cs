using System.Collections.Generic;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgFunctionalBlockLoadAlgorithm_4_5_0_9 : CzgFunctionalBlockLoadAlgorithm_4_5_0_3
    {
        protected override void LoadLogicElement(List<CzgFunctionalBlockLogicElement> logicElements, int indexLE, IETALElementReader elementReader)
        {
            base.LoadLogicElement(logicElements, indexLE, elementReader);

            if (logicElements[indexLE].LogicElement == null)
                return;
            // Runs after the base has assigned Name_Param.Ru and En, so whatever this call writes
            // into Name_Param comes last.
            elementReader.ReadNamedParameterFromResource(1, string.Empty, logicElements[indexLE].LogicElement.Name_Param);
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgFunctionalBlock element)
        {
            base.LoadElementData(elementReader, element);

            // Same for the block name, after the base has read parameters 6 and 7.
            elementReader.ReadNamedParameterFromResource(6, string.Empty, element.Name_Param);
        }
    }
}
