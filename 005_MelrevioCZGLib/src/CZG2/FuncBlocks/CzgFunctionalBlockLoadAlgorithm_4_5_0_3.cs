/*
 * Extends the base logic-element load by reading the minimum and maximum setting values from
 * parameters 3 and 4 of each FunctionalBlockLE record. The base loader skips those parameters.
 */
using System.Collections.Generic;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Logic;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgFunctionalBlockLoadAlgorithm_4_5_0_3 : CzgFunctionalBlockLoadAlgorithm
    {
        protected override void LoadLogicElement(List<CzgFunctionalBlockLogicElement> logicElements, int indexLE, IETALElementReader elementReader)
        {
            base.LoadLogicElement(logicElements, indexLE, elementReader);

            // Runs after the base load and, like the base, skips a logic element that is null.
            if (logicElements[indexLE].LogicElement == null)
                return;
            // When a parameter can't be read as a double, the logic element's own default minimum
            // or maximum is used.
            logicElements[indexLE].LogicElement.MinSettingValue = elementReader.ParameterAsDouble(3, logicElements[indexLE].LogicElement.MinSettingValueDefault);
            logicElements[indexLE].LogicElement.MaxSettingValue = elementReader.ParameterAsDouble(4, logicElements[indexLE].LogicElement.MaxSettingValueDefault);
        }
    }
}
