/*
 * Checks a list of scheme elements by wrapping them in a new LogicalElementSubscheme and running a
 * CPLogicShaper over it, returning its result and message.
 */
using LogicEditor.Graph;
using System.Collections.Generic;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib.CZG2;
namespace LogicEditor.SlowLogic
{
    public class SlowLogicSchemeChecker
    {
        public static bool CheckScheme(CzgConfig2 config, List<LogicSchemeElement> elements, SlowLogicSchemeType sType, out string msg, bool ignoreNotConnectedOuts = false)
        {
            var schemeOwner = new LogicalElementSubscheme();
            schemeOwner.Elements.AddRange(elements);
            // CalculationBlock schemes use CPLogicShaper_1_0_0_2, the only variant that is given
            // the configuration.
            CPLogicShaper_1_0_0_0 slchecker = sType == SlowLogicSchemeType.CalculationBlock ? new CPLogicShaper_1_0_0_2(schemeOwner, config, sType) : new CPLogicShaper_1_0_0_0(schemeOwner, sType);
            return slchecker.PrepareAndCheckScheme(out msg, false);
        }
    }
}
